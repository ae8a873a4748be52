using UnityEngine;

/// <summary>
/// Shoots the cheese: the mouse button down aims, releasing it shoots
/// </summary>
public class Shooter : MonoBehaviour
{
	public int totalAmmo = 3;
	public int cheeseBounces = 6;
	public Cheese cheese;
	private int ammo;
	private bool aiming;
	
	public event System.EventHandler OnAim;
	public event System.EventHandler OnShoot;
	public event System.EventHandler OnCheeseBounce;
	public event System.EventHandler OnCheeseDestroyed;
	
	private void Start()
	{
		Reload();
	}
	
	/// <summary>
	/// Fills the ammo and takes the cheese out
	/// </summary>
	public void Reload()
	{
		ammo = totalAmmo;
		aiming = false;
		cheese.gameObject.SetActiveRecursively(false);
	}
	
	public Cheese GetCurrentCheese()
	{
		return cheese;
	}
	
	/// <summary>
	/// Called by the cheese after each bounce
	/// </summary>
	public void CheeseBounced()
	{
		OnCheeseBounce?.Invoke(this, System.EventArgs.Empty);
	}
	
	/// <summary>
	/// Called by the cheese once it is destroyed
	/// </summary>
	public void CheeseDestroyed()
	{
		OnCheeseDestroyed?.Invoke(this, System.EventArgs.Empty);
	}
	
	private void Update()
	{
		if(Input.GetMouseButtonDown(0) && ammo > 0 && !cheese.gameObject.active)
		{
			aiming = true;
			OnAim?.Invoke(this, System.EventArgs.Empty);
		}
		else if(aiming && Input.GetMouseButtonUp(0))
		{
			aiming = false;
			ammo--;
			cheese.Shoot(cheeseBounces);
			OnShoot?.Invoke(this, System.EventArgs.Empty);
		}
	}
}
