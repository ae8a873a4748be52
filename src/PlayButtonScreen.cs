using UnityEngine;

/// <summary>
/// Play Button (Main Menu) screen
/// 
/// Shows when the game loads
/// </summary>
public class PlayButtonScreen : MonoBehaviour
{
	/*
	 * References to other screens
	 */
	public QuitConfirmationDialogScreen exitConfirmationScreen;
	
	/*
	 * Sprite components
	 */
	public tk2dButton playButton;
	public tk2dButton infoButton;
	public tk2dButton quitButton;
	private bool isExiting;
	
	public tk2dCamera chapterSelectionCamera;
	public tk2dCamera gameCompleteScreenCamera;
	public tk2dCamera creditsCamera;
	
	public tk2dAnimatedSprite soundButton;
	
	/*
	 * Keeps which screen the player is transitioning from to set to this screen.
	 *
	 * This is a trick to add effects on screen transition (on a state machine pattern kind of way)
	 */
	public static GameScreen transitioningFromScreen;
	public tk2dButton gameCompleteButton;
	private bool isGameComplete;
	public tk2dCamera background;
	
	public PlayButtonScreenBadfly badfly;
	
	public PlayButtonScreenMouseChar mouseChar;
	
	private void Start()
	{
		isGameComplete = SavedataManager.Savedata.IsGameComplete();
		
		if(isGameComplete)
		{
			gameCompleteButton.renderer.enabled = true;
			gameCompleteButton.enabled = true;
		}
		else
		{
			gameCompleteButton.renderer.enabled = false;
			gameCompleteButton.enabled = false;			
		}
		
		
		if(Sound.Enabled)
		{
			soundButton.Play("soundbutton-on");
		}
		else
		{
			soundButton.Play("soundbutton-off");	
		}
	}
	
	/// <summary>
	/// OnEnable() event
	/// 
	/// Fades the scene after 0.5f second for a better experience
	/// </summary>
	private void OnEnable()
	{
		isExiting = false;
		playButton.enabled = true;		
		soundButton.enabled = true;				
		infoButton.enabled = true;				
		quitButton.enabled = true;
		
		if(background != null)
		{
			background.gameObject.SetActiveRecursively(true);
		}
		
		// transitioningFromScreen is static, so whichever screen set it before this screen was
		// activated decides the fade: None gives the slow intro fade, About gives no fade at all.
		if(transitioningFromScreen == GameScreen.None)
		{
			/*
			 * Initial intro effect
			 */
			ScreenFader.FadeIn(0.5f);
		}
		else if(transitioningFromScreen == GameScreen.GameComplete)
		{
			/*
			 * Fade in and play background music
			 */
			ScreenFader.FadeIn(0.1f);
			// The game complete handler stops the music before leaving, so it is restarted only on
			// the way back from that screen.
			BackgroundMusic.Play();
		}
		else if(transitioningFromScreen == GameScreen.About)
		{
			/*
			 * No fading
			 */
		}
		else
		{
			/* 
			 * Fade in quickly, that is it is the science lab special effect currently.
			 */
			ScreenFader.FadeIn(0.1f);			
		}
			
		// Moves the mouse character off-screen so a peek animation left mid-way does not show when
		// the screen reappears.
		mouseChar.Reset();
	}
	
	private void OnDisable()
	{
		if(background != null)
		{
			background.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// On "Play" button pressed 
	/// 
	/// Fades out the screen, and loads the Level Selection Screen
	/// </summary>
	private void OnPlayButtonPressed()
	{
		// Ignoring presses during a fade keeps a second press from queuing another delayed screen
		// load.
		if(ScreenFader.IsFading)
		{
			return;
		}
		
		ScreenFader.FadeOut(0.1f);
		// The delay matches the 0.1 s fade-out so the switch happens once the screen is dark.
		Invoke("LoadChapterSelectionScreen", 0.1f);
	}

	/// <summary>
	/// Called when the user pressed "No" on the confirmation for exiting
	/// </summary>
	public void OnExitConfirmationCanceled()
	{
		isExiting = false;
		playButton.gameObject.SetActiveRecursively(true);
		soundButton.gameObject.SetActiveRecursively(true);
		infoButton.gameObject.SetActiveRecursively(true);
		quitButton.gameObject.SetActiveRecursively(true);
		gameCompleteButton.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Loads the chapter selection screen.
	/// </summary>
	private void LoadChapterSelectionScreen()
	{
		this.gameObject.SetActiveRecursively(false);
		// Set before activating the camera so the chapter selection screen's OnEnable already sees
		// where it came from.
		ChapterSelectionScreen.transitioningFromScreen = GameScreen.PlayButton;
		chapterSelectionCamera.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// On the game complete button pressed handler
	/// </summary>
	private void OnGameCompleteButtonPressed()
	{
		if(ScreenFader.IsFading)
		{
			return;
		}
		
		// Music is stopped here and restarted by OnEnable when returning with GameComplete.
		BackgroundMusic.Stop();
		
		ScreenFader.FadeOut(0.1f);
		Invoke("LoadGameCompleteScreen", 0.1f);		
	}
	
	/// <summary>
	/// Loads the game complete screen.
	/// </summary>
	private void LoadGameCompleteScreen()
	{
		this.gameObject.SetActiveRecursively(false);
		gameCompleteScreenCamera.gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// On "Info" button pressed 
	/// </summary>
	private void OnAboutButtonPressed()
	{
		this.gameObject.SetActiveRecursively(false);
		creditsCamera.gameObject.SetActiveRecursively(true);
	}

	private void ToggleSound()
	{
		if(ScreenFader.IsFading)
		{
			return;
		}
		
		Sound.Toggle();
		// Both toggles flip together, so sound effects and music are expected to stay in the same
		// on/off state.
		BackgroundMusic.Toggle();
		
		if(Sound.Enabled)
		{
			soundButton.Play("soundbutton-on");
		}
		else
		{
			soundButton.Play("soundbutton-off");	
		}
		
		if(BackgroundMusic.Enabled)
		{
			BackgroundMusic.Play();
		}
		else
		{
			BackgroundMusic.Stop();
		}
	}
	
	/// <summary>
	/// On "Exit" button pressed 
	/// 
	/// Shows an exit confirmation dialog
	/// </summary>
	private void OnExitButtonPressed()
	{
		// Blocks Update from reopening the dialog while it is already shown;
		// OnExitConfirmationCanceled clears it.
		isExiting = true;
		
		playButton.gameObject.SetActiveRecursively(false);
		soundButton.gameObject.SetActiveRecursively(false);
		infoButton.gameObject.SetActiveRecursively(false);
		quitButton.gameObject.SetActiveRecursively(false);
		gameCompleteButton.gameObject.SetActiveRecursively(false);
		exitConfirmationScreen.gameObject.SetActiveRecursively(true);		
	}

	private void Update()
	{
		// Only Escape is checked here, while the pause dialog also reacts to the menu key.
		if(!isExiting && Input.GetKeyDown(KeyCode.Escape))
		{
			OnExitButtonPressed();
		}
	}
}
