using UnityEngine;

/// <summary>
/// Exit confirmation dialog, shown by the main menu's quit button
/// </summary>
public class QuitConfirmationDialogScreen : MonoBehaviour
{
	public PlayButtonScreen playButtonScreen;
	
	/// <summary>
	/// "Yes" button pressed handler
	/// </summary>
	private void OnYesButtonPressed()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// "No" button pressed handler
	/// </summary>
	private void OnNoButtonPressed()
	{
		gameObject.SetActiveRecursively(false);
		playButtonScreen.OnExitConfirmationCanceled();
	}
}
