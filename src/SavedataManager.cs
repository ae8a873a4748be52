using UnityEngine;

/// <summary>
/// Keeps the player's save
/// </summary>
public static class SavedataManager
{
	/// <summary>
	/// The player's save, read through PlayerPrefs
	/// </summary>
	public static class Savedata
	{
		/// <summary>
		/// Whether every level of every book is completed
		/// </summary>
		public static bool IsGameComplete()
		{
			return PlayerPrefs.GetInt("levelsCompleted", 0) >= LevelLoader.BookCount * LevelLoader.LevelsPerBook;
		}
	}
}
