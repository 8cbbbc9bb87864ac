/*
 * Destroys the projectile when it enters any collider except the magnet, enemies, enemy heads,
 * NPCs or enemy bullets.
 */
using UnityEngine;
 
public class MonsterBullet : MonoBehaviour {

	public int damage { get; set; }

	void OnTriggerEnter (Collider col) {
		// The magnet is matched by object name; every other exclusion is matched by tag.
		if(col.gameObject.name != "Magnet" && col.gameObject.tag != "EnemyHead" && col.gameObject.tag != "Enemy" && col.gameObject.tag != "NPC" && col.gameObject.tag != "EnemyBullet"){
			Destroy (gameObject);
		}
	}

}
