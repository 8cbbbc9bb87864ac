using UnityEngine;

/// <summary>
/// Sits on a hittable collider and relays hits to the owning monster.
/// </summary>
public class HitMark : MonoBehaviour {
	
	public GameObject HitFX;
	
	public Monster monster;
	
	// This function should be called
	// whenever a bullet hits an object in game
	public void OnHit(DamagePackage pack)
	{		
		// Instantiate the particle gameobject
		ParticleFX(pack.Position, pack.Normal);
		
		// Only these package types forward damage; any other type still spawns the hit effect but
		// deals nothing.
		if(pack.type == "body" || pack.type == "head" || pack.type == "npc")
		{
			// With DontRequireReceiver, a monster without a TakeDamage handler ignores the message
			// silently.
			monster.SendMessage("TakeDamage", pack, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void ParticleFX(Vector3 position, Vector3 normal)
	{
		// Check if HitFX actually exists
		if(HitFX)
		{
			// Instantiate bulletholes
			GameObject hole = (GameObject) Instantiate(HitFX, position, Quaternion.identity);
			// Set the bulletholes' orientation to the normal of the hit object
			hole.transform.forward = normal;
			// Destroy the gameobject after 2 seconds
			Destroy(hole, 2f);
		}
	}
	
	/// <summary>
	/// Grenade, rocket and laser hits spawn no particle effect and pass the raw damage value on.
	/// </summary>
	public void OnGrenadeHit(float damage){
		monster.SendMessage("TakeGrenadeDamage", damage, SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnBazookaHit(float damage){
		monster.SendMessage("TakeBazookaDamage", damage, SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnLaserHit(float damage){
		monster.SendMessage("TakeLaserDamage", damage, SendMessageOptions.DontRequireReceiver);
	}
}
