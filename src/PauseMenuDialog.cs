using UnityEngine;

/// <summary>
/// Pause Menu Dialog
/// 
/// Displayed when the player presses the pause button during gameplay
/// </summary>
public class PauseMenuDialog : MonoBehaviour
{
	/*
	 * Sprite Components
	 */
	public tk2dButton resumeButton;
	public tk2dButton retryButton;
	public tk2dButton nextLevelButton;
	public tk2dButton levelSelectionButton;
	
	/*
	 * References
	 */
	public Main parentGame;

	/// <summary>
	/// OnEnable() event
	/// Determines whether the level is completed and shows/hides the proper buttons accordingly
	/// </summary>
	private void OnEnable()
	{
		// Determine whether or not the next level button should be enabled/disabled.
		if(!LevelLoader.CanLoadNextLevel())
		{
			DisableNextLevelButton();
		}
		else
		{
			nextLevelButton.enabled = true;
			nextLevelButton.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
		}
		
		// Begin fade-in effect
		ScreenFader.FadeIn(0.0f);		
	}
	
	/// <summary>
	/// Hides and disables all buttons
	/// </summary>
	public void HideAndDisableButtons()
	{
		// resumeButton is the only button checked for null, so the dialog may be set up without
		// it; the other three must always be assigned.
		if(resumeButton != null)
		{
			resumeButton.gameObject.active = false;
		}
		retryButton.gameObject.active = false;
		nextLevelButton.gameObject.active = false;
		levelSelectionButton.gameObject.active = false;		
	}
	
	/// <summary>
	/// Shows and enables all buttons
	/// </summary>
	public void ShowAndEnableButtons()
	{
		if(resumeButton != null)
		{
			resumeButton.gameObject.active = true;
		}
		retryButton.gameObject.active = true;
		nextLevelButton.gameObject.active = true;
		levelSelectionButton.gameObject.active = true;		
		
		// Determine whether or not the next level button should be enabled/disabled.
		if(!LevelLoader.CanLoadNextLevel())
		{
			// Re-applied after showing because the block above reactivates the next level button
			// along with the others.
			DisableNextLevelButton();
		}	
	}

	/// <summary>
	/// "Resume" button pressed handler
	/// </summary>
	protected void OnResumeButtonPressed()
	{
		parentGame.ResumeGame();
		// Deactivating the dialog last means the retry, next level and level selection handlers
		// run their parentGame call after the dialog is already hidden and the game resumed.
		gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// "Retry" button pressed handler
	/// </summary>
	protected void OnRetryGameButtonPressed()
	{
		// Close the dialog
		OnResumeButtonPressed();
		// Retry the game
		parentGame.RetryGame();
	}

	/// <summary>
	/// "Next Level" button pressed handler
	/// </summary>
	protected void OnNextLevelButtonPressed()
	{
		// Close the dialog
		OnResumeButtonPressed();
		// Go to the next level
		parentGame.GoToNextLevel();
	}

	/// <summary>
	/// "Level Selection" button pressed handler
	/// </summary>
	protected void OnLevelSelectionScreenButtonPressed()
	{
		// Close the dialog
		OnResumeButtonPressed();
		// Go to the level selection screen
		parentGame.GoToLevelSelectionScreen();
	}

	/// <summary>
	/// Disables the NextLevelButton button
	/// 
	/// Call this method when the player completed the last level of a boook
	/// </summary>
	protected void DisableNextLevelButton()
	{
		// Disabling the tk2dButton component stops presses while the button stays visible, dimmed
		// to half alpha as a cue. OnEnable turns it back on when the dialog opens on a level that
		// has a next one.
		nextLevelButton.enabled = false;
		nextLevelButton.gameObject.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
		{
			// Escape and the Android menu key both leave to level selection, not resume.
			OnLevelSelectionScreenButtonPressed();
		}
	}
}
