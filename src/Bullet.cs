/*
 * Projectile that, on any collision, deals its gun's damage to tagged enemies through an
 * OnBazookaHit message, then stops, shows its explosion and removes itself two seconds later.
 */
using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour {

	public GameObject explosion;

	private Gun currentGun;
	
	void Awake() {
		
		GameObject obj = GameObject.Find("GunPosition");
		
		GunHandler handler = obj.GetComponent<GunHandler>();
		
		// Read once at spawn, so switching guns afterwards does not change this bullet's damage.
		currentGun = handler.GetCurrentWeapon();
	}
	
	void OnCollisionEnter(Collision col){
		
		if(col.collider.tag =="Enemy"){
			
			col.collider.SendMessage("OnBazookaHit", currentGun.damagePerShot, SendMessageOptions.DontRequireReceiver);
			
		}else if(col.collider.tag =="EnemyHead"){
			
			col.collider.SendMessage("OnBazookaHit", currentGun.damagePerShot*2, SendMessageOptions.DontRequireReceiver);
		}
		
		GetComponent<Rigidbody>().isKinematic = true;
		
		explosion.SetActive(true);
		
		StartCoroutine(deleteExplosion());
		
	}
	
	
	
	IEnumerator deleteExplosion() {
		
		yield return new WaitForSeconds(2);
		
		Destroy(this.gameObject);
		
	}
}
