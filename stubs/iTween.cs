// Stand-in for iTween: only FloatUpdate, the one member that the game's scripts call.
using UnityEngine;

public class iTween
{
	/// <summary>
	/// Eases current toward target by (target - current) * speed * Time.deltaTime
	/// </summary>
	public static float FloatUpdate(float current, float target, float speed)
	{
		return current + (target - current) * speed * Time.deltaTime;
	}
}
