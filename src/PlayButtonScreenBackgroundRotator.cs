using UnityEngine;

/// <summary>
/// Changes background of childrens each specified amount of
/// seconds and fades transition between the two.
/// 
/// Each child must have a tk2dSprite
/// </summary>
public class PlayButtonScreenBackgroundRotator : MonoBehaviour
{
	/// <summary>
	/// Each X seconds change background
	/// </summary>
	public float rotateEachSeconds = 3f;
	
	/// <summary>
	/// Amount of time in <p />
	/// Seconds that is elapsed since last switch
	/// </summary>
	private float timer;
	
	/// <summary>
	/// Change this value to apply a more aggsively change.
	/// 
	/// For example set 10 to have a faster transition,
	/// 1 for a slower one and so forth.
	/// </summary>
	public float transitionSpeed = 5f;
	
	/// <summary>
	/// How many childs does this object have?
	/// </summary>
	private int bgCount;
	
	/// <summary>
	/// The fade in color
	/// </summary>
	private Color fadeInColor = new Color(1,1,1,0);
	
	/// <summary>
	/// The fade out color
	/// </summary>
	private Color fadeOutColor = new Color(1,1,1);
	
	/// <summary>
	/// The current fade out index
	/// </summary>
	private int fadeOutIndex;
	
	/// <summary>
	/// The current fade in index
	/// </summary>
	private int fadeInIndex;
	
	/// <summary>
	/// A reference to a list of childs tk2dSprites
	/// </summary>
	private tk2dSprite[] backgrounds;
    
	/// <summary>
	/// Method Start.
	/// Fetches all gameobject children sprite components
	/// </summary>
	void Start()
    {
		// Children are assumed to start with the first one opaque and the second one transparent,
		// because fadeOutIndex 0 and fadeInIndex 1 begin from alpha 1 and 0 in the colour fields.
		// At least two children are needed, or index 1 is out of range.
		bgCount		= transform.GetChildCount();
        backgrounds = new tk2dSprite[bgCount];
		fadeOutIndex = 0;
		fadeInIndex  = 1;
		
		int i = 0;
		// Every child must have a tk2dSprite, otherwise the array holds null and Update throws
		// when it sets its colour.
		foreach(Transform child in transform)
		{
			backgrounds[i] = child.gameObject.GetComponent<tk2dSprite>();
			i++;
		}
    }
    
	/// <summary>
	/// Method Update.
	/// Let's fade in and out childs and rotate widget
	/// </summary>
	void Update()
    {
		timer += Time.deltaTime;
		
		if(timer >= rotateEachSeconds)
		{
			/*
			 * Fade out sprite with fadeOutIndex to 0.0f
			 */
			fadeOutColor.a = iTween.FloatUpdate(fadeOutColor.a, 0.0f, transitionSpeed);
			backgrounds[fadeOutIndex].color = fadeOutColor;
			
			/*
			 * Fade in sprite with fadeInIndex to 1.0f
			 */
			fadeInColor.a = iTween.FloatUpdate(fadeInColor.a, 1.0f, transitionSpeed);
			backgrounds[fadeInIndex].color = fadeInColor;
			
			/*
			 * Cheat the value to be actually 1f since iTween experience lag on this kind of special effect.
			 */
			if(fadeInColor.a >= 0.99f)
			{
				fadeInColor.a = 1.0f;
				backgrounds[fadeInIndex].color = fadeInColor;
			}
			
			if(fadeOutColor.a <= 0.01f)
			{
				fadeOutColor.a = 0.00f;
				backgrounds[fadeOutIndex].color = fadeOutColor;				
			}
			
			// Rotate sprites index if the transition is completed
			if(fadeInColor.a == 1.0f && fadeOutColor.a == 0.0f)
			{
				// Reset timer
				timer = 0.0f;
				// Reset fade in sprite color 
				fadeInColor.a = 0.0f;				
				// Reset fade out sprite color				
				fadeOutColor.a = 1.0f;
				
				/*
				 * The next fade out index is the current fade in index
				 */
				fadeOutIndex = fadeInIndex;
				
				/*
				 * If next index is the last one, the next fade in index must be 0
				 */
				if(fadeInIndex+1 == bgCount)
				{
					fadeInIndex = 0;
				}
				else
				{
					fadeInIndex++;
				}
			}
		}
    }
}
