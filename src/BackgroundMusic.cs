using UnityEngine;

/// <summary>
/// The looping background music, played on its object's AudioSource
/// </summary>
public class BackgroundMusic : MonoBehaviour
{
	private static BackgroundMusic instance;
	
	/// <summary>
	/// Music on or off
	/// </summary>
	public static bool Enabled = true;
	
	private void OnEnable()
	{
		instance = this;
	}
	
	/// <summary>
	/// Starts with the scene
	/// </summary>
	private void Start()
	{
		Play();
	}
	
	/// <summary>
	/// Plays only while the music is enabled
	/// </summary>
	public static void Play()
	{
		if(Enabled)
		{
			instance.audio.Play();
		}
	}
	
	public static void Stop()
	{
		instance.audio.Stop();
	}
	
	public static void Toggle()
	{
		Enabled = !Enabled;
	}
}
