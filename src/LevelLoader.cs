/// <summary>
/// Keeps the level being played and loads the next one
/// </summary>
public static class LevelLoader
{
	public const int BookCount = 3;
	public const int LevelsPerBook = 12;
	
	/// <summary>
	/// The current book and level, from 0, set by the level selection screen
	/// </summary>
	public static int currentBook;
	public static int currentLevel;
	
	/// <summary>
	/// Whether the current level is not the last of its book
	/// </summary>
	public static bool CanLoadNextLevel()
	{
		return currentLevel < LevelsPerBook - 1;
	}
	
	public static void LoadNextLevel()
	{
		currentLevel++;
	}
}
