// Stand-in for the 2D Toolkit (tk2d): not the toolkit, only the members that the game's scripts
// call, with the toolkit's meaning; the art is a blank placeholder.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1);
	public bool flippedX;

	public void FlipX()
	{
		flippedX = !flippedX;
	}
}

/// <summary>
/// Plays a clip once, at 10 frames a second, over the placeholder art's frames
/// </summary>
public class tk2dAnimatedSprite : tk2dSprite
{
	public string clip;
	public int frames = 1;
	public int frame;
	public bool isPlaying;
	private float clipTime;

	public void Play()
	{
		Play(clip);
	}

	public void Play(string name)
	{
		clip = name;
		frame = 0;
		clipTime = 0f;
		isPlaying = true;
	}

	public void Stop()
	{
		isPlaying = false;
	}

	public void SetFrame(int n)
	{
		frame = n;
		clipTime = n / 10f;
	}

	private void Update()
	{
		if(!isPlaying)
		{
			return;
		}
		clipTime += Time.deltaTime;
		if(clipTime >= frames / 10f)
		{
			isPlaying = false;
		}
		else
		{
			frame = Mathf.FloorToInt(clipTime * 10f);
		}
	}
}

/// <summary>
/// Text, shown only once committed
/// </summary>
public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;
	public string shownText = string.Empty;

	public void Commit()
	{
		shownText = text;
	}
}

public class tk2dButton : MonoBehaviour
{
	public GameObject targetObject;
	public string messageName;

	/// <summary>
	/// A press sends the message only while the button is enabled and its object active
	/// </summary>
	public void Press()
	{
		if(isLive)
		{
			targetObject.SendMessage(messageName);
		}
	}
}

public class tk2dCamera : MonoBehaviour
{
	public Vector2 ScaledResolution;
}

public class tk2dCameraAnchor : MonoBehaviour
{
}
