/*
 * Holds one player weapon's combat stats and fills them in Start, either with fixed values in test
 * or tutorial mode or from the WeaponData object's per-slot arrays otherwise. Outside those modes,
 * the reserve ammo is scaled by a stage-dependent clip count. The slot it fills for is read from
 * the GunPosition object's GunHandler, which instantiates these weapons. EnableEffects,
 * DisableEffects and SetActive only flip the light and the object's active state.
 */
using UnityEngine;
using JsonFx.Json;
using UnityEngine.UI;

public class Gun : MonoBehaviour {
    public WEAPON_TYPE wType;    //무기 타입
    public int damagePerShot;    //공격력
    public int clipCount;    //탄창용량
    public float timeBetweenBullets;    //공격 속도
    /// <summary>
    /// Reserve total, set in Start to clipCount times clips for guns and to the raw count for the
    /// bomb slot.
    /// </summary>
    public int allBulletCount;   //총 탄수
    public int bulletCount; //현재 탄수
    /// <summary>
    /// Outside test and tutorial mode Start overwrites this by stage; in those modes the inspector
    /// value is used as is.
    /// </summary>
    public int clips;  //현재 장수
    public float gunAccuracy;   //명중률
    public float accuracyPoint; //정확도

    private float timer;
    public ParticleSystem gunParticles;                   // Reference to the particle system.
    public AudioSource gunAudio;
    Light gunLight;                                       // Reference to the light component.
    public float effectDisplayTime;

    /// <summary>
    /// In test or tutorial mode Start forces this to 0; otherwise it and secondWeaponType are
    /// copied from index 3 of the slot data arrays.
    /// </summary>
    public int mainWeaponType; // 0 : 일반  1 : 유탄   2 : 저격   3 : 샷건 
    public int secondWeaponType; // 0 : 일반  1 : 유탄   2 : 저격   3 : 샷건 

    public  bool Active = true;

    public bool zoom;
    GunHandler gunHandler;
    public Animator gunAnimator;
    void Awake() {
        GameObject gunPosition = GameObject.Find("GunPosition");
        gunHandler = gunPosition.GetComponent<GunHandler>();
        gunParticles = GetComponentInChildren<ParticleSystem>();
        gunAudio = GetComponentInChildren<AudioSource>();
        gunLight = GetComponentInChildren<Light>();
        // Uses the inspector value of timeBetweenBullets, because Start, which assigns the slot's
        // fire interval, runs after Awake.
        effectDisplayTime = timeBetweenBullets+0.05f;

    }
    void Start() {
        // Unity calls Start once, before the first frame this object is active, so the type
        // captured here is whichever slot the handler had selected at that moment.
        wType = gunHandler.wType;

        GameObject weaponData = GameObject.Find("WeaponData");
        Data_Get_Ingame weaponData_gun = weaponData.GetComponent<Data_Get_Ingame>();
   
        if (GameManager.Instance.testMode|| GameManager.Instance.tutorialMode) {
            if (wType == WEAPON_TYPE.PRIMARY_WEAPON) {
                // Forced to 0, so only the first case of the switch below runs in these modes.
                mainWeaponType = 0;

                switch (mainWeaponType) {
                    case 0: //일반
                        damagePerShot = 20;
                        timeBetweenBullets = 0.15f;
                        clipCount = 30;
                        bulletCount = clipCount;
                        // clips is not assigned on this branch, so the inspector value is used:
                        // with clips at 3 this gives 30 * 3 = 90.
                        allBulletCount = bulletCount * clips;
                        zoom = false;
                        gunAccuracy = 0.25f;
                        accuracyPoint = 5;
                        break;
                    case 1: //유탄
                        damagePerShot = 10;
                        timeBetweenBullets = 1.5f;
                        clipCount = 8;
                        bulletCount = clipCount;
                        allBulletCount = bulletCount * clips;
                        zoom = false;
                        break;
                    case 2: // 저격
                        damagePerShot = 50;
                        timeBetweenBullets = 2f;
                        clipCount = 3;
                        bulletCount = clipCount;
                        allBulletCount = bulletCount * clips;
                        zoom = true;
                        break;
                    case 3: // 샷건
                        damagePerShot = 20;
                        timeBetweenBullets = 3f;
                        clipCount = 5;
                        bulletCount = clipCount;
                        allBulletCount = bulletCount * clips;
                        zoom = true;
                        break;
                }
            }
            else if (wType == WEAPON_TYPE.SECONDARY_WEAPON) {
                damagePerShot = 12;
                timeBetweenBullets = 1f;
                clipCount = 17;
                bulletCount = clipCount;
                allBulletCount = bulletCount * clips;
                gunAccuracy = 0.25f;
                accuracyPoint = 5;
          
            }
            else if (wType == WEAPON_TYPE.MELEE_WEAPON) {
                damagePerShot = 15;
                timeBetweenBullets = 0.5f;
                clipCount = 0;
                bulletCount = clipCount;
                allBulletCount = bulletCount * clips;
            }
            else if (wType == WEAPON_TYPE.BOMB_WEAPON) {
                damagePerShot = 15;
                timeBetweenBullets = 1;
                clipCount = 1;
                // Five in hand, and the reserve equals that count rather than a multiple of clips.
                bulletCount = 5;
                allBulletCount = bulletCount; 
            }
        }
        else { 
                // stageLevel values other than 0 to 3 leave clips at its inspector value.
                switch (GameManager.Instance.stageLevel) {
                case 0:
                    clips = 5;
                    break;
                case 1:
                    clips = 4;
                    break;
                case 2:
                    clips = 3;
                    break;
                case 3:
                    clips = 3;
                    break;
                }

            // Stage number 5 overrides the level-based count.
            if (GameManager.Instance.stageNumber == 5) {
                clips = 5;
            }

            mainWeaponType = (int) weaponData_gun.Weapon1_GetData[3];        
            secondWeaponType = (int) weaponData_gun.Weapon2_GetData[3];        


            // Index 0 feeds damage, 1 the fire interval, 2 the clip size, 6 accuracy and 7 the
            // accuracy point, and the int casts drop any fraction. Example: clip size 30 at
            // stageLevel 1 gives clips 4 and allBulletCount 120.
            if (wType == WEAPON_TYPE.PRIMARY_WEAPON) {
           
                damagePerShot = (int)weaponData_gun.Weapon1_GetData[0];
                timeBetweenBullets = weaponData_gun.Weapon1_GetData[1];
                clipCount = (int)weaponData_gun.Weapon1_GetData[2];
                bulletCount = clipCount;
                allBulletCount = ((int)weaponData_gun.Weapon1_GetData[2]) * clips;
                gunAccuracy = weaponData_gun.Weapon1_GetData[6];
                accuracyPoint = weaponData_gun.Weapon1_GetData[7];
            }
            else if (wType == WEAPON_TYPE.SECONDARY_WEAPON) {
                damagePerShot = (int)weaponData_gun.Weapon2_GetData[0];
                timeBetweenBullets = weaponData_gun.Weapon2_GetData[1];
                clipCount = (int)weaponData_gun.Weapon2_GetData[2];
                bulletCount = clipCount;
                allBulletCount = ((int)weaponData_gun.Weapon2_GetData[2]) * clips;
                gunAccuracy = weaponData_gun.Weapon2_GetData[6];
                accuracyPoint = weaponData_gun.Weapon2_GetData[7];
            }
            else if (wType == WEAPON_TYPE.MELEE_WEAPON) {
                // No ammo for melee; clipCount keeps its inspector value on this branch.
                damagePerShot = (int)weaponData_gun.Weapon3_GetData[0];
                timeBetweenBullets = weaponData_gun.Weapon3_GetData[1];
                bulletCount = 0;
                allBulletCount = 0;
            }
            else if (wType == WEAPON_TYPE.BOMB_WEAPON) {
                damagePerShot = (int)weaponData_gun.Weapon4_GetData[0];
                timeBetweenBullets = weaponData_gun.Weapon4_GetData[1];
                // Pinned to 1 so the reserve equals the count read from index 2.
                clips = 1;
                bulletCount = (int)weaponData_gun.Weapon4_GetData[2];
                allBulletCount = bulletCount; // 꺼낼 순간마다 1개씩만 사용하기 때문에.
            }
        }
      }
    

    /// <summary>
    /// Only the light is toggled; particles and audio are not touched here.
    /// </summary>
    public void EnableEffects() {
        gunLight.enabled = true;
    }

    public void DisableEffects() {
        gunLight.enabled = false;
    }

    /// <summary>
    /// Keeps the Active flag in step with the GameObject's own active state.
    /// </summary>
    public void SetActive(bool active) {
        Active = active;
        this.gameObject.SetActive(active);
    }
}
