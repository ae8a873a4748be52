using UnityEngine;

/// <summary>
/// A full-screen black sprite over the scene, faded on screen transitions
/// 
/// The scene starts black, so the first screen fades it in
/// </summary>
public class ScreenFader : MonoBehaviour
{
	private static ScreenFader instance;
	private tk2dSprite sprite;
	private float fromAlpha;
	private float toAlpha;
	private float startTime;
	private float duration;
	
	/// <summary>
	/// Whether the fader is still moving
	/// </summary>
	public static bool IsFading { get; private set; }
	
	private void OnEnable()
	{
		instance = this;
		sprite = GetComponent<tk2dSprite>();
		IsFading = false;
	}
	
	/// <summary>
	/// Clears the screen over that many seconds (0: at once)
	/// </summary>
	public static void FadeIn(float seconds)
	{
		instance.Fade(0.0f, seconds);
	}
	
	/// <summary>
	/// Blacks the screen out over that many seconds (0: at once)
	/// </summary>
	public static void FadeOut(float seconds)
	{
		instance.Fade(1.0f, seconds);
	}
	
	private void Fade(float alpha, float seconds)
	{
		fromAlpha = sprite.color.a;
		toAlpha = alpha;
		// Real time, so a fade still ends while the game is paused
		startTime = Time.realtimeSinceStartup;
		duration = seconds;
		IsFading = true;
		Update();
	}
	
	private void Update()
	{
		if(!IsFading)
		{
			return;
		}
		float progress = duration > 0.0f ? (Time.realtimeSinceStartup - startTime) / duration : 1.0f;
		Color color = sprite.color;
		color.a = Mathf.Lerp(fromAlpha, toAlpha, progress);
		sprite.color = color;
		IsFading = progress < 1.0f;
	}
}
