/*
 * Player hit-box: a trigger entry by an EnemyBullet removes that bullet, records its position on
 * the GameManager and applies its damage to playerHealth.
 */
using UnityEngine;

public class GetDamaged : MonoBehaviour
{

	public PlayerHealth playerHealth;
	
	public GetDamaged() {}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "EnemyBullet"){

			MonsterBullet mbullet = col.gameObject.GetComponent<MonsterBullet>();
			Destroy(col.gameObject);

			GameManager.Instance.damagePos = col.transform.position;
			playerHealth.TakeDamage(mbullet.damage);
		}
	}
}
