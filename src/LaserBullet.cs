/*
 * Projectile that damages enemies on contact, then shows its explosion and removes itself. It
 * takes its damage source from the handler's current weapon when spawned.
 */
using UnityEngine;
using System.Collections;

public class LaserBullet : MonoBehaviour {
    Gun currentGun;


    public GameObject explosion;

    void Awake() {
         // weaponController Manager에서 총을 선택하는 스크립트가 따로 있는데 그 곳에 정보를 세팅해줌..
        GameObject gunPosition = GameObject.Find("GunPosition");
        GunHandler gunHandler = gunPosition.GetComponent<GunHandler>();
        currentGun = gunHandler.GetCurrentWeapon();
    }




    /// <summary>
    /// Enemy hits deal damagePerShot and EnemyHead hits double it, so 20 becomes 40. Any collision
    /// freezes the body and schedules destruction 0.2 seconds later.
    /// </summary>
    void OnCollisionEnter(Collision col) {


        if (col.collider.tag == "Enemy") {
            col.collider.SendMessage("OnLaserHit", currentGun.damagePerShot, SendMessageOptions.DontRequireReceiver);
         }else if (col.collider.tag == "EnemyHead") {
            col.collider.SendMessage("OnLaserHit", currentGun.damagePerShot*2, SendMessageOptions.DontRequireReceiver);
        }

        GetComponent<Rigidbody>().isKinematic = true;

        explosion.SetActive(true);
        StartCoroutine(deleteExplosion());

    }

    IEnumerator deleteExplosion() {
        yield return new WaitForSeconds(0.2f);
        Destroy(gameObject);
    }

}
