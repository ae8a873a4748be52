/*
 * Flies the sprite back and forth across the camera view, pausing between trips. Update alternates
 * an idle phase, counting up to flyEverySeconds, with a flying phase. Each flight ends 300 units
 * past the far edge, where the sprite is flipped, moved to a new random height off screen and made
 * idle again.
 */
using UnityEngine;

/// <summary>
/// Periodically flies a bugfly accros the screen
/// </summary>
public class PlayButtonScreenBadfly : MonoBehaviour {
	
	private float animationTimer;
	public tk2dCamera viewCamera;
	private bool flyingToTheRight = true;
	private bool flyingToTheLeft;
	private bool flying;
	public float flyEverySeconds = 7f;
	private tk2dAnimatedSprite sprite;
	
	/// <summary>
	/// Method Start.
	/// </summary>
	void Start ()
	{
		// Starts just left of the view at a random height; subtracting 300 keeps the start point
		// at least 300 units below the top of the scaled resolution.
		gameObject.transform.position = new Vector3(-100, UnityEngine.Random.Range(0, GetCameraHeight()-300), gameObject.transform.position.z);	
		flyingToTheLeft = false;
		flyingToTheRight = true;
		flying = false;
		animationTimer = 0f;	
		sprite = GetComponent<tk2dAnimatedSprite>();		
	}
	
	private float GetCameraWidth()
	{		
		return viewCamera.ScaledResolution.x;
	}
	
	private float GetCameraHeight()
	{		
		return viewCamera.ScaledResolution.y;
	}
	
	/// <summary>
	/// Method Update.
	/// </summary>
	void Update ()
	{
		if(flying)
		{
			if(flyingToTheRight)
			{
				// Moves 200 units per second; the vertical term wobbles by at most half a unit per
				// frame and is not scaled by frame time.
				transform.Translate(200 * Time.deltaTime , Mathf.Sin(Time.realtimeSinceStartup) * 0.5f  , 0);
				if(gameObject.transform.position.x > (GetCameraWidth() + 300f))
				{
					flyingToTheLeft = true;
					sprite.FlipX();
					flyingToTheRight = false;
					flying = false;
					gameObject.transform.position = new Vector3((GetCameraWidth() + 300f), UnityEngine.Random.Range(0, GetCameraHeight()-300), gameObject.transform.position.z);
				}
			}			
			else if(flyingToTheLeft)
			{
				transform.Translate(-200 * Time.deltaTime , Mathf.Sin(Time.realtimeSinceStartup) * 0.5f  , 0);
				if(gameObject.transform.position.x < (-300f))
				{
					sprite.FlipX();	
					flyingToTheLeft = false;
					flyingToTheRight = true;
					gameObject.transform.position = new Vector3(-100, UnityEngine.Random.Range(0, GetCameraHeight()-300), gameObject.transform.position.z);
					flying = false;
				}				
			}
		}
		else
		{
			animationTimer += Time.deltaTime;
			if(animationTimer >= flyEverySeconds)
			{
				flying = true;
				animationTimer = 0f;
			}
		}
	}
}
