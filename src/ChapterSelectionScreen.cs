using UnityEngine;

/// <summary>
/// Chapter Selection screen
/// 
/// Opened by the play button
/// </summary>
public class ChapterSelectionScreen : MonoBehaviour
{
	/// <summary>
	/// Which screen the player is transitioning from, set before this screen is activated
	/// </summary>
	public static GameScreen transitioningFromScreen;
	
	private void OnEnable()
	{
		if(transitioningFromScreen == GameScreen.PlayButton)
		{
			// The play button faded the screen out before opening this one
			ScreenFader.FadeIn(0.1f);
		}
	}
}
