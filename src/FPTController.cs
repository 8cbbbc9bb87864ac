using UnityEngine;
using System.Collections;

/// <summary>
/// The player. Walks by the stick and turns by the swipe that FPTouchControllerNGUI hands to
/// FPTouchControllerValue, and shoots, reloads, zooms, jumps and throws for the on-screen buttons
/// (ButtonController). In the tutorial it marks each step the player has done.
/// </summary>
public class FPTController : MonoBehaviour
{
    public Camera playerCamera;

    public float moveSpeed = 5f;
    public float rotationSpeed = 10f; // 스와이프 값 1당 회전 각도
    public float minimumY = -60f;
    public float maximumY = 60f;

    public float jumpSpeed = 6f;
    public float gravity = 20f;

    public float shotRange = 100f;
    public float meleeRange = 3f;
    public float spread = 0.05f; // gunAccuracy에 곱해지는 탄 퍼짐
    public float zoomFieldOfView = 30f;

    //--------Grenade--------
    public float throwDistance = 8f;
    public float grenadeRadius = 5f;
    public GameObject grenadeExplosion;

    //--------Rocket & Laser--------
    public GameObject rocket;
    public GameObject laser;
    public float bulletSpeed = 30f;

    [HideInInspector]
    public bool zooming;

    FPTouchControllerValue touchValue;
    float normalFieldOfView;
    float pitch;
    float groundY;
    float verticalSpeed;
    float nextShotTime;
    float effectTimer;
    Gun effectGun;

    void Start()
    {
        normalFieldOfView = playerCamera.fieldOfView;
        groundY = transform.position.y;
    }

    void Update()
    {
        GameManager gm = GameManager.Instance;

        // The value component is added by FPTouchControllerNGUI in its Start.
        if (touchValue == null)
        {
            touchValue = FindObjectOfType<FPTouchControllerValue>();
        }
        Vector2 stick = touchValue == null ? Vector2.zero : touchValue.JoystickValue;
        Vector2 look = touchValue == null ? Vector2.zero : touchValue.RotationValue;

        // Walk on the ground plane: stick y forward, stick x sideways.
        Vector3 forward = transform.forward;
        forward.y = 0;
        Vector3 right = transform.right;
        right.y = 0;
        transform.position += (forward.normalized * stick.y + right.normalized * stick.x) * moveSpeed * Time.deltaTime;

        // The body turns left and right, the camera up and down.
        transform.Rotate(0, look.x * gm.sensitivityValue * rotationSpeed, 0);
        pitch = Mathf.Clamp(pitch - look.y * gm.sensitivityValue * rotationSpeed, minimumY, maximumY);
        playerCamera.transform.localEulerAngles = new Vector3(pitch, 0, 0);

        // Jump and fall back to the ground.
        if (transform.position.y > groundY || verticalSpeed > 0)
        {
            verticalSpeed -= gravity * Time.deltaTime;
            Vector3 position = transform.position;
            position.y += verticalSpeed * Time.deltaTime;
            if (position.y <= groundY)
            {
                position.y = groundY;
                verticalSpeed = 0;
            }
            transform.position = position;
        }
        gm.checkGround = transform.position.y <= groundY;

        playerCamera.fieldOfView = zooming ? zoomFieldOfView : normalFieldOfView;

        if (effectGun != null && effectTimer > 0)
        {
            effectTimer -= Time.deltaTime;
            if (effectTimer <= 0)
            {
                StopEffects(effectGun);
            }
        }

        // Auto fire shoots whenever the aim meets a zombie.
        if (gm.autoFire)
        {
            RaycastHit hit;
            if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out hit, shotRange))
            {
                if (hit.collider.tag == "Enemy" || hit.collider.tag == "EnemyHead")
                {
                    Shoot();
                }
            }
        }

        if (gm.tutorialMode)
        {
            CheckTutorial(gm, stick, look);
        }
    }

    void CheckTutorial(GameManager gm, Vector2 stick, Vector2 look)
    {
        // 1. 좌우 이동
        if (stick.x < -0.5f) gm.leftCheck = true;
        if (stick.x > 0.5f) gm.rightCheck = true;
        if (gm.leftCheck && gm.rightCheck) gm.firstTutorialDone = true;

        // 2. 앞으로 이동
        if (gm.firstTutorialDone && stick.y > 0.5f)
        {
            gm.moving1Check = true;
            gm.second1TutorialDone = true;
        }

        // 3. 화면 회전
        if (gm.second1TutorialDone && look != Vector2.zero)
        {
            gm.moving2Check = true;
            gm.second2TutorialDone = true;
        }

        // 6. 좀비 처치 (GameManager가 waveCount로 센다)
        if (gm.fourthTutorialStart && gm.waveCount > 0)
        {
            gm.fourthTutorialDone = true;
        }
    }

    /// <summary>
    /// 4. The tutorial's pickups are named after their flags. Each shows the part of the HUD that
    /// uses it, a weapon is taken in hand, and all five finish the step.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        GameManager gm = GameManager.Instance;
        if (!gm.tutorialMode)
        {
            return;
        }

        switch (other.name)
        {
            case "Bullet":
                gm.getBullet = true;
                gm.bulletUI.SetActive(true);
                gm.reloadUI.SetActive(true);
                break;
            case "MainGun":
                gm.getMainGun = true;
                gm.fireUI.SetActive(true);
                gm.zoomUI.SetActive(true);
                gm.itemSelectUI.SetActive(true);
                gm.FirstWeapon();
                break;
            case "SecondaryGun":
                gm.getSecondaryGun = true;
                gm.itemSelectUI.SetActive(true);
                gm.SecondWeapon();
                break;
            case "MeleeWeapon":
                gm.getMeleeWeapon = true;
                gm.itemSelectUI.SetActive(true);
                gm.ThirdWeapon();
                break;
            case "Grenade":
                gm.getGrenade = true;
                gm.grenadeUI.SetActive(true);
                break;
            default:
                return;
        }
        Destroy(other.gameObject);

        if (gm.getBullet && gm.getMainGun && gm.getSecondaryGun && gm.getMeleeWeapon && gm.getGrenade)
        {
            gm.third1TutorialDone = true;
        }
    }

    public void Shoot()
    {
        GunHandler handler = GameManager.Instance.gunHandler;
        Gun gun = handler.GetCurrentWeapon();
        // 손에 든 무기가 없거나 수류탄을 던지는 중이거나 아직 쏠 수 없을 때
        if (gun == null || handler.wType == WEAPON_TYPE.BOMB_WEAPON || Time.time < nextShotTime)
        {
            return;
        }

        Transform cam = playerCamera.transform;

        if (handler.wType == WEAPON_TYPE.MELEE_WEAPON)
        {
            nextShotTime = Time.time + gun.timeBetweenBullets;
            RaycastHit hit;
            if (Physics.Raycast(cam.position, cam.forward, out hit, meleeRange))
            {
                Hit(hit, gun, cam.forward);
            }
            return;
        }

        if (gun.bulletCount <= 0)
        {
            Reload();
            return;
        }

        gun.bulletCount--;
        nextShotTime = Time.time + gun.timeBetweenBullets;

        if (handler.wType == WEAPON_TYPE.PRIMARY_WEAPON && handler.weapon.GetSelectedWeapon()[0].name.Equals("W1_6"))
        {
            Fire(rocket);
        }
        else
        {
            // The shot spreads around the aim by the gun's accuracy.
            Vector3 direction = cam.forward + (cam.right * Random.Range(-1f, 1f) + cam.up * Random.Range(-1f, 1f)) * gun.gunAccuracy * spread;
            RaycastHit hit;
            if (Physics.Raycast(cam.position, direction, out hit, shotRange))
            {
                Hit(hit, gun, direction.normalized);
            }
        }

        ShowEffects(gun);

        if (gun.bulletCount <= 0)
        {
            Reload();
        }
    }

    void Hit(RaycastHit hit, Gun gun, Vector3 direction)
    {
        string type;
        if (hit.collider.tag == "Enemy")
        {
            type = "body";
        }
        else if (hit.collider.tag == "EnemyHead")
        {
            type = "head";
        }
        else
        {
            return;
        }

        DamagePackage pack;
        pack.Damage = gun.damagePerShot;
        pack.Normal = hit.normal;
        pack.Direction = direction;
        pack.Position = hit.point;
        pack.type = type;
        hit.collider.SendMessage("OnHit", pack, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Rocket and laser bolt fly from in front of the camera; they read their damage from the
    /// weapon in hand when they are made.
    /// </summary>
    void Fire(GameObject prefab)
    {
        Transform cam = playerCamera.transform;
        GameObject shot = Instantiate(prefab, cam.position + cam.forward, cam.rotation);
        shot.GetComponent<Rigidbody>().velocity = cam.forward * bulletSpeed;
    }

    void ShowEffects(Gun gun)
    {
        gun.EnableEffects();
        if (gun.gunParticles != null)
        {
            gun.gunParticles.Stop();
            gun.gunParticles.Play();
        }
        if (PlayerPrefs.GetInt("GameEFFECT") == 0 && gun.gunAudio != null)
        {
            gun.gunAudio.Play();
        }
        effectGun = gun;
        effectTimer = gun.effectDisplayTime;
    }

    void StopEffects(Gun gun)
    {
        gun.DisableEffects();
        if (gun.gunParticles != null)
        {
            gun.gunParticles.Stop();
        }
        if (gun.gunAudio != null)
        {
            gun.gunAudio.Stop();
        }
        effectTimer = 0;
    }

    public void UnShoot()
    {
        Gun gun = GameManager.Instance.gunHandler.GetCurrentWeapon();
        if (gun != null)
        {
            StopEffects(gun);
        }
    }

    /// <summary>
    /// Fills the magazine up to clipCount from the reserve. In the tutorial the first reload
    /// after the pickups finishes that step.
    /// </summary>
    public void Reload()
    {
        GameManager gm = GameManager.Instance;
        Gun gun = gm.gunHandler.GetCurrentWeapon();
        if (gun == null)
        {
            return;
        }

        if (gm.tutorialMode && gm.third1TutorialDone && !gm.firstReload)
        {
            gm.firstReload = true;
            gm.third2TutorialDone = true;
        }

        if (gm.gunHandler.wType == WEAPON_TYPE.MELEE_WEAPON || gm.gunHandler.wType == WEAPON_TYPE.BOMB_WEAPON)
        {
            return;
        }

        int fill = Mathf.Min(gun.clipCount - gun.bulletCount, gun.allBulletCount);
        if (fill <= 0)
        {
            return;
        }
        gun.bulletCount += fill;
        gun.allBulletCount -= fill;
    }

    public void Zoom()
    {
        Gun gun = GameManager.Instance.gunHandler.GetCurrentWeapon();
        if (gun == null || !gun.zoom)
        {
            return;
        }
        zooming = !zooming;
    }

    public void Jump()
    {
        // Only from the ground.
        if (transform.position.y <= groundY)
        {
            verticalSpeed = jumpSpeed;
        }
    }

    public void ThrowGrenade()
    {
        if (GameManager.Instance.throwGrenade)
        {
            return;
        }
        StartCoroutine(Throw(GameManager.Instance.gunHandler.wType));
    }

    /// <summary>
    /// Takes the grenade in hand and uses one bomb: the grenade explodes grenadeTime later where it
    /// landed in front of the player, or the laser gun fires its bolt. Then the previous weapon is
    /// back in hand.
    /// </summary>
    IEnumerator Throw(WEAPON_TYPE previous)
    {
        GameManager gm = GameManager.Instance;
        GunHandler handler = gm.gunHandler;
        gm.throwGrenade = true;
        zooming = false;
        handler.wType = WEAPON_TYPE.BOMB_WEAPON;
        handler.SelectGrenade();

        // The grenade's Gun loads its stats in Start, before the next frame's Update.
        yield return null;

        Gun bomb = handler.GetCurrentWeapon();
        if (bomb.bulletCount > 0)
        {
            bomb.bulletCount--;
            if (handler.weapon.GetSelectedWeapon()[3].name.Equals("W4_1"))
            {
                Fire(laser);
            }
            else
            {
                Vector3 forward = transform.forward;
                forward.y = 0;
                Vector3 landing = transform.position + forward.normalized * throwDistance;

                yield return new WaitForSeconds(gm.grenadeTime);

                Explode(landing, bomb);
            }
        }

        handler.wType = previous;
        switch (previous)
        {
            case WEAPON_TYPE.PRIMARY_WEAPON:
                handler.SelectMainWeapon();
                break;
            case WEAPON_TYPE.SECONDARY_WEAPON:
                handler.SelectSecondaryWeapon();
                break;
            case WEAPON_TYPE.MELEE_WEAPON:
                handler.SelectThirdWeapon();
                break;
            default:
                handler.NoGunsOnHands();
                break;
        }
        gm.throwGrenade = false;
    }

    void Explode(Vector3 position, Gun bomb)
    {
        if (grenadeExplosion != null)
        {
            Instantiate(grenadeExplosion, position, Quaternion.identity);
        }
        if (PlayerPrefs.GetInt("GameEFFECT") == 0 && bomb.gunAudio != null)
        {
            bomb.gunAudio.Play();
        }

        Collider[] cols = Physics.OverlapSphere(position, grenadeRadius);
        foreach (Collider col in cols)
        {
            if (col.tag == "Enemy")
            {
                col.SendMessage("OnGrenadeHit", (float)bomb.damagePerShot, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
