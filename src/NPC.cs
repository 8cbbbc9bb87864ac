/*
 * Drives a gunner whose agent speed is zeroed at Start. Each frame while alive it turns toward
 * colliders tagged Enemy within radius and, when its timer allows, raycasts from rayPosition. An
 * Enemy or EnemyHead hit gets OnHit with a DamagePackage of type npc. EnemyBullet triggers lower
 * NPCHealth, and at zero or below it dies.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class NPC : MonoBehaviour
{
	public NPC_STATE nState;

	public int NPCHealth;
	
	public float radius = 40f;
	public float accuracy = 0.02f;

	public NPCGun gun;

	public GameObject rayPosition;
	public GameObject mgPosition;

	private Ray ray;
	private RaycastHit hit;

	float timer;

	// Animator
	Animator anim;

	NavMeshAgent agent;

	public bool isDead;
	
	void Awake ()
	{
		// Set up the references.
		anim = GetComponent <Animator> ();
		agent = GetComponent<NavMeshAgent> ();
	}
	
	void Start(){
		isDead = false;

		agent.speed = 0f;
	}

	void Update(){
		timer += Time.deltaTime;
		
		// A dead NPC neither turns nor fires while its death animation plays.
		if(!isDead){
			Attack();
		}
	}

	void Attack(){
		Collider[] cols = Physics.OverlapSphere (transform.position, radius);
		foreach (Collider col in cols) {
			if(col && col.tag == "Enemy"){

				rayPosition.transform.LookAt(new Vector3(col.gameObject.transform.position.x, col.gameObject.transform.position.y, col.gameObject.transform.position.z), Vector3.up);
				ray = new Ray(
					new Vector3(rayPosition.transform.position.x, rayPosition.transform.position.y-0.5f, rayPosition.transform.position.z), 
					rayPosition.transform.forward             
					);

				
				// Keeping the NPC's own height makes the body turn only around the vertical axis;
				// with several enemies in range it ends facing the last one in the array.
				Vector3 wantedPos = new Vector3(col.gameObject.transform.position.x, transform.transform.position.y, col.gameObject.transform.position.z);
				
				transform.LookAt(wantedPos);



				
				if(timer >= gun.timeBetweenBullets && Time.timeScale != 0 && gun.bulletCount > 0) {

					if(Physics.Raycast(ray.origin, ray.direction, out hit)) {

						if(hit.transform != null) {
							if(hit.collider.tag == "Enemy" || hit.collider.tag == "EnemyHead"){
								DamagePackage pack;
								pack.Damage = gun.damagePerShot;
								pack.Normal = hit.normal;
								pack.Direction = ray.direction;
								pack.Position = hit.point;
								pack.type = "npc";
								hit.collider.SendMessage("OnHit", pack, SendMessageOptions.DontRequireReceiver);
							}
						}
					}
					
					// Reset after any shot, hit or miss, so while timeBetweenBullets is above zero
					// other enemies in the same frame wait for the next interval.
					timer = 0f;
					
					// PlayerPrefs returns 0 for a missing key, so sound plays unless GameEFFECT
					// holds another value.
					if(PlayerPrefs.GetInt("GameEFFECT") == 0){
						gun.gunAudio.Play();
					}
					
					for(int i = 0; i < gun.gunParticles.Length; ++i)
					{
						gun.gunParticles[i].Stop();
						gun.gunParticles[i].Play();
					}
				}

			}
		}
	}

	IEnumerator GunLight() {
		yield return new WaitForSeconds (.05f);	
		gun.DisableEffects (); 
	}

	public void TakeDamage (int amount)
	{
		NPCHealth -= amount;

		if(NPCHealth <= 0 && !isDead)
		{
			// ... the enemy is dead.
			anim.SetTrigger("death");

			StartCoroutine(Death());
		}
	}

	IEnumerator Death(){
		// Set before the wait, so Update stops attacking during the death animation.
		isDead = true;
		yield return new WaitForSeconds(2f);

		Destroy (this.gameObject);
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "EnemyBullet"){
			
			MonsterBullet mbullet = col.gameObject.GetComponent<MonsterBullet>();
			Destroy(col.gameObject);

			TakeDamage(mbullet.damage);
		}
	}

	/// <summary>
	/// Returns forward, normalized and scaled to length 10, plus a random perpendicular offset of
	/// at most accuracy/5, 0.004 by default, tilting the direction by a small angle.
	/// </summary>
	Vector3 RandomAccuracy(Vector3 forward) {
		Vector3 orthonormal1 = UnityEngine.Random.onUnitSphere;
		Vector3.OrthoNormalize(ref forward, ref orthonormal1);
		forward *= 10;
		orthonormal1 *= UnityEngine.Random.Range(-accuracy / 5, accuracy / 5);

		return orthonormal1 + forward;
	}
}
