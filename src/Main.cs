using UnityEngine;

/// <summary>
/// Gameplay screen
/// 
/// Plays the level that LevelLoader holds
/// </summary>
public class Main : MonoBehaviour
{
	public Shooter shooter;
	public Hud hud;
	public PauseMenuDialog pauseMenuDialog;
	
	/// <summary>
	/// The level's objects; its children are the coins
	/// </summary>
	public GameObject level;
	public tk2dCamera levelSelectionCamera;
	
	public event System.EventHandler OnCoinCollected;
	
	private void Start()
	{
		hud.OnInitialLevelLoad(this);
	}
	
	/// <summary>
	/// Takes a coin out of the level
	/// </summary>
	public void CollectCoin(GameObject coin)
	{
		coin.SetActiveRecursively(false);
		OnCoinCollected?.Invoke(this, System.EventArgs.Empty);
	}
	
	/// <summary>
	/// "Pause" button pressed handler
	/// </summary>
	private void OnPauseButtonPressed()
	{
		Time.timeScale = 0.0f;
		pauseMenuDialog.gameObject.SetActiveRecursively(true);
	}
	
	public void ResumeGame()
	{
		Time.timeScale = 1.0f;
	}
	
	/// <summary>
	/// Starts the level again: its coins back, the ammo full and the Hud reset
	/// </summary>
	public void RetryGame()
	{
		foreach(Transform coin in level.transform)
		{
			coin.gameObject.SetActiveRecursively(true);
		}
		shooter.Reload();
		hud.Reset(this);
	}
	
	public void GoToNextLevel()
	{
		LevelLoader.LoadNextLevel();
		// The loaded level starts as a retried one does
		RetryGame();
	}
	
	public void GoToLevelSelectionScreen()
	{
		gameObject.SetActiveRecursively(false);
		levelSelectionCamera.gameObject.SetActiveRecursively(true);
	}
}
