/*
 * Turns a monster into a delayed explosion: ExplodeBegan raises a flag and Update starts the
 * Explode coroutine from it. One second later the monster's physics, collider, health bar and mesh
 * are switched off, the effect is shown and nearby colliders are checked for the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MonsterExplode : MonoBehaviour {

    bool explode = false;
    public GameObject monsterBody;
    public GameObject monsterMesh;
    public GameObject explodeEffect;

    public Canvas energyBar;
    private float explosionRadius = 5;
    private float explosionTime = 1;
    private float explosionDamage = 2;

    Transform explosionTransform;
    public AudioClip explosionSound;
    GameObject player;
    PlayerHealth playerHealth;

    int hitCount = 0;

    void Awake() {
        player = GameObject.FindGameObjectWithTag("Player");
        playerHealth = player.GetComponent<PlayerHealth>();
    }
   
    void Start() {
        explosionTransform = transform;
    }

    /// <summary>
    /// Repeated calls before Update runs have no extra effect; because Explode clears the flag, a
    /// later call can start another explosion.
    /// </summary>
    public void ExplodeBegan() {
        if (explode) {
            return;
        }
        else {
            explode = true;
        }
    }

    void Update() {
        if (explode) {

            StartCoroutine(Explode());

        }
    }

    IEnumerator Explode() {
        // Cleared before the wait so the next Update does not start a second coroutine.
        explode = false;
        yield return new WaitForSeconds(explosionTime);

        monsterBody.transform.GetComponent<Rigidbody>().Sleep();
        monsterBody.transform.GetComponent<Rigidbody>().useGravity = false;
        monsterBody.transform.GetComponent<Collider>().enabled = false;
        energyBar.gameObject.SetActive(false);

        explodeEffect.SetActive(true);
        

        SkinnedMeshRenderer mesh = monsterMesh.GetComponent<SkinnedMeshRenderer>();
        mesh.enabled = false;


        if (PlayerPrefs.GetInt("effectoff") == 0) {
          GetComponent<AudioSource>().PlayOneShot(explosionSound);
        }
        Collider[] colliders = Physics.OverlapSphere(explosionTransform.position, explosionRadius);
        foreach (Collider other in colliders) {

            Vector3 closestPoint = other.ClosestPointOnBounds(explosionTransform.position);
            float distance = Vector3.Distance(closestPoint, explosionTransform.position);
            // Falls off linearly with distance to the collider's nearest bounds point: at 2.5
            // units of a 5 radius, hitPoints is 0.5 * 2 = 1, giving a force of 30 and an upward
            // modifier of 10.
            float hitPoints = 1.0f - Mathf.Clamp01(distance / explosionRadius);


            hitPoints *= explosionDamage;
            // hitCount lets only the first player collider be hit. The damage sent is the flat
            // (int)explosionDamage of 2, not the scaled hitPoints, and the object is destroyed two
            // seconds later.
            if (other.transform.tag== "PlayerHitted" && hitCount < 1) {
                hitCount++;
                other.GetComponent<Rigidbody>().AddExplosionForce(hitPoints * 30, explosionTransform.position, explosionRadius, hitPoints * 10);
                GameManager.Instance.damagePos = explosionTransform.position;
                playerHealth.SendMessage("TakeDamage", (int)explosionDamage, SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds(2);
                Destroy(gameObject);
            }
        }
    }

    void OnCollisionEnter(Collision col) {
    }

}
