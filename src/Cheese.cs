using UnityEngine;

/// <summary>
/// The shot cheese: bounces until none are left, and collects the coins it enters
/// </summary>
public class Cheese : MonoBehaviour
{
	public Main parentGame;
	private int remainingBounces;
	
	public int GetRemainingBounces()
	{
		return remainingBounces;
	}
	
	public void Shoot(int bounces)
	{
		remainingBounces = bounces;
		gameObject.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Each collision is a bounce; after the last one the cheese is destroyed
	/// </summary>
	private void OnCollisionEnter()
	{
		remainingBounces--;
		parentGame.shooter.CheeseBounced();
		if(remainingBounces == 0)
		{
			gameObject.SetActiveRecursively(false);
			parentGame.shooter.CheeseDestroyed();
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		parentGame.CollectCoin(other.gameObject);
	}
}
