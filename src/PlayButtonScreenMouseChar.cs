/*
 * Animates the main-menu mouse character: it blinks at random intervals and, every
 * playAnimationEverySeconds, peeks in from a random screen edge. Between peeks it sits far off
 * screen at x = -5000, and PlayButtonScreen calls Reset on each enable to move it back there.
 */
using UnityEngine;

/// <summary>
/// Plays a random mouse animation every X seconds
/// </summary>
public class PlayButtonScreenMouseChar : MonoBehaviour {

	public tk2dCamera viewCamera;
	private float blinkTimer;	
	public float playAnimationEverySeconds = 10f;
	private float animationTimer;
	private tk2dAnimatedSprite sprite;

	// Use this for initialization
	void Start () {
		sprite = GetComponentInChildren<tk2dAnimatedSprite>();
		gameObject.transform.position = new Vector3(-5000, 0, gameObject.transform.position.z);
	}
	
	public void Reset()
	{
		gameObject.transform.position = new Vector3(-5000, 0, gameObject.transform.position.z);	
	}
	
	// Update is called once per frame
	void Update () {
		// blinkTimer starts at zero, so the first blink happens on the first frame; the integer
		// Range below then waits 2 to 9 whole seconds.
		blinkTimer -= Time.deltaTime;
		if(blinkTimer <= 0)
		{
			/*
			 * Blink
			 */
			sprite.Play();
			/*
			 * Random value for blink period between 2 and 10 seconds
			 */
			blinkTimer = Random.Range(2,10);
		}
		
		/*
		 * Play animation
		 */
		animationTimer += Time.deltaTime;
		if(animationTimer >= playAnimationEverySeconds)
		{
			animationTimer = 0f;
			PlayRandomAnimation();
		}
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
	/// Each case turns and places the object at one screen edge before playing one of two clips on
	/// the object's Animation component.
	/// </summary>
	private void PlayAnimation(MouseCharAnimation animationType)
	{
		switch(animationType)
		{
		case MouseCharAnimation.PeekFromRight:
			transform.rotation = Quaternion.Euler(0,0,0);
			transform.position = new Vector3(GetCameraWidth(), 0f, transform.position.z);
			animation.Play("MainMenuMouse1");			
			break;
		case MouseCharAnimation.PeekFromLeft:
			// A -180 degree turn about Y mirrors the character so it faces in from the left edge.
			transform.rotation = Quaternion.Euler(0,-180,0);
			transform.position = new Vector3(0f, 0, transform.position.z);			
			animation.Play("MainMenuMouse1");			
			break;
		case MouseCharAnimation.PeekFromTop:
			transform.rotation = Quaternion.Euler(-180,0,0);
			// Sits one sprite height above the top edge, 100 units plus one sprite width in from
			// the right; width 1024 and a 200 by 150 sprite give x 724 and y = height + 150.
			transform.position = new Vector3(GetCameraWidth()-100-sprite.renderer.bounds.size.x, GetCameraHeight()+sprite.renderer.bounds.size.y, transform.position.z);			
			animation.Play("MainMenuMouse2");
			break;
		case MouseCharAnimation.PeekFromBottom:
			transform.rotation = Quaternion.Euler(0,0,0);
			transform.position = new Vector3(sprite.renderer.bounds.size.x-100, -sprite.renderer.bounds.size.y, transform.position.z);
			animation.Play("MainMenuMouse2");
			break;					
		}
		
	}
	
	private void PlayRandomAnimation()
	{
		// Integer arguments give 0 to 3 inclusive, so each branch below is picked with equal
		// chance.
		int random = UnityEngine.Random.Range(0, 4);
		if(random == 0 )
		{
			PlayAnimation(MouseCharAnimation.PeekFromBottom);
		}	
		else if(random == 1)
		{
			PlayAnimation(MouseCharAnimation.PeekFromTop);
		}
		else if(random == 2)
		{
			PlayAnimation(MouseCharAnimation.PeekFromRight);
		}
		else if(random == 3)
		{
			PlayAnimation(MouseCharAnimation.PeekFromLeft);	
		}
	}
}
