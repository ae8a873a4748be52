using UnityEngine;

/// <summary>
/// A class encapsulating all Hud operations
/// </summary>
public class Hud : MonoBehaviour {
	
	//public animation to play when player collects coin
	public tk2dAnimatedSprite coin1;
	public tk2dAnimatedSprite coin2;
	public tk2dAnimatedSprite coin3;
	//reference for prefab ammo, to be changd when player fires throws
	public tk2dCameraAnchor ammoAnchor;
	public tk2dSprite ammoCheesePrefab;
	//animation for bouncecounter when cheese is fired
	public tk2dTextMesh bounceCounterText;
	public tk2dAnimatedSprite bounceCounterSprite;
	
	//helpers
	int coinIndex;
	int ammoIndex;
	
	public void Reset( Main parentGame ) {
		coinIndex = 0;
		ammoIndex = parentGame.shooter.totalAmmo;
		
		bounceCounterText.animation.Stop();
		bounceCounterSprite.Stop();
		bounceCounterSprite.SetFrame( 0 );
		bounceCounterText.text = string.Empty;
		bounceCounterText.Commit();
		
		coin1.Stop();
		coin1.SetFrame( 0 );
		coin2.Stop();
		coin2.SetFrame( 0 );
		coin3.Stop();
		coin3.SetFrame( 0 );
		
		int i = 0;
		foreach( Transform child in ammoAnchor.transform ) {
			// Icons whose child index is below the starting ammo count stay visible; the rest are
			// hidden.
			if( i < ammoIndex ) {
				child.renderer.enabled = true;
			}
			else {
				child.renderer.enabled = false;
			}
			i++;
		}
	}
	
	public void OnInitialLevelLoad( Main parentGame ) {
		//+++++event handlers+++++++++++++++++++++++++++++++++++++++++
		
		//coin collected event
		parentGame.OnCoinCollected += (object sender, System.EventArgs e) => {
			if( coinIndex == 0 ) {
				coin1.Play();
			}
			else if( coinIndex == 1 ) {
				coin2.Play();
			}
			else if( coinIndex == 2 ) {
				coin3.Play();
			}
			
			// The index keeps counting past 2, so any coin after the third plays no animation.
			coinIndex++;
		};
		//cheese has been destroyed event
		parentGame.shooter.OnCheeseDestroyed += (object sender, System.EventArgs e) => {
			bounceCounterSprite.Stop();
			bounceCounterSprite.SetFrame( 0 );
			bounceCounterText.text = string.Empty;
			bounceCounterText.Commit();
		};
		//shot has been fired event
		parentGame.shooter.OnShoot += (object sender, System.EventArgs e) => {
			// Decrement first, because ammoIndex holds the remaining shots, so the icon hidden is
			// the last one still shown.
			ammoIndex--;
			ammoAnchor.transform.GetChild( ammoIndex ).gameObject.renderer.enabled = false;
		};
		//shot has been bounced event
		parentGame.shooter.OnCheeseBounce += (object sender, System.EventArgs e ) => {
			// This check keeps the division below from dividing by zero after the last bounce.
			if( parentGame.shooter.GetCurrentCheese().GetRemainingBounces() > 0 ) {
				if( bounceCounterText.animation != null ) {
					bounceCounterText.animation.Play();
				}
				// The gauge frame is total bounces over remaining bounces, floored, times 7; for
				// example 6 bounces with 3 remaining gives frame 14.
				bounceCounterSprite.SetFrame( Mathf.FloorToInt( parentGame.shooter.cheeseBounces / parentGame.shooter.GetCurrentCheese().GetRemainingBounces() ) * 7 );
				// Pad to two digits, so 5 shows as "05".
				bounceCounterText.text = parentGame.shooter.GetCurrentCheese().GetRemainingBounces().ToString().PadLeft( 2, '0' );
				bounceCounterText.Commit();
			}
		};
		//shooter in aim mode event
		parentGame.shooter.OnAim += (object sender, System.EventArgs e) => {
			bounceCounterSprite.Play( "bouncecounter-reverse" );
			bounceCounterText.animation.Play();
			bounceCounterText.text = parentGame.shooter.cheeseBounces.ToString().PadLeft(2, '0');
			bounceCounterText.Commit();
		};
		
		// This runs after the handlers are attached, so the first level starts with cleared coins,
		// full ammo and an empty counter.
		Reset( parentGame );
	}
}
