/*
 * Builds the player's weapon set at startup and switches which one is visible. Start instantiates
 * each prefab returned by weapon.GetSelectedWeapon(), offsets some of them by prefab name, stage
 * and mode, parents them under this object and records them in weaponList by slot, while setting
 * the matching HUD sprite name. The Select methods then set wType and call SwitchWeapon, which
 * activates one slot and deactivates the rest. GetCurrentWeapon uses wType and currentWeapon to
 * find the active Gun component.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GunHandler : MonoBehaviour {
    public Camera playerCam;
    
    public WEAPON_TYPE wType = WEAPON_TYPE.NONE;

    [SerializeField]
    public List<GameObject> weaponList = new List<GameObject>();

    public UIButton[] weaponButtons;
    /// <summary>
    /// Indexed by slot in Start, so it needs at least as many entries as GetSelectedWeapon returns.
    /// </summary>
    public UISprite[] weaponImages;

    public Weapon weapon;

    /// <summary>
    /// Updated only on the normal path of SwitchWeapon; selecting the grenade or hiding everything
    /// leaves it unchanged.
    /// </summary>
    public int weaponIdx;
    /// <summary>
    /// The instance GetCurrentWeapon searches; it keeps its previous value when SwitchWeapon hides
    /// everything.
    /// </summary>
    public GameObject currentWeapon;
    private GameObject tmpWeapon;

    void Start() {

        // The loop index is the slot: 0 primary, 1 secondary, 2 melee, 3 grenade. weaponList ends up in the
        // same order, and SwitchWeapon and the Select methods depend on it.
        for (int i = 0; i < weapon.GetSelectedWeapon().Length; i++) {
            switch (i) {
                case 0:
                    if (weapon.GetSelectedWeapon()[i].gameObject.name.Equals("W1_6"))
                    { // 일반무기중에 로켓인 경우. 탱크는 위치가 기수가 아니구 뒤쪽에 있기 때문에 다음과 같이 설정
                        // This prefab is spawned lower and slightly back from the handler position
                        // instead of at it.
                        tmpWeapon = Instantiate(weapon.GetSelectedWeapon()[i], new Vector3(transform.position.x, transform.position.y - 0.16f, transform.position.z - 0.03f), transform.rotation) as GameObject;
                        weaponImages[i].spriteName = weapon.GetSelectedWeapon()[i].gameObject.name;
                    }
                    else if (weapon.GetSelectedWeapon()[i].gameObject.name.Equals("W1_10")) // marine castle
                    {
                        tmpWeapon = Instantiate(weapon.GetSelectedWeapon()[i], new Vector3(transform.position.x-0.09f, transform.position.y - 0.52f, transform.position.z -0.09f), transform.rotation) as GameObject;
                        weaponImages[i].spriteName = weapon.GetSelectedWeapon()[i].gameObject.name;
                    }
                    else
                    { //일반 무기
                        tmpWeapon = Instantiate(weapon.GetSelectedWeapon()[i], transform.position, transform.rotation) as GameObject;
                        weaponImages[i].spriteName = weapon.GetSelectedWeapon()[i].gameObject.name;
                    }
                    break;
                case 1:
                    if (weapon.GetSelectedWeapon()[i].gameObject.name.Equals("W2_7")) { // 섹컨무기가 박스(박격포)파일인경우
                        // The same prefab gets a different offset in defence mode than otherwise.
                        if (GameManager.Instance.defenceMode) {
                            tmpWeapon = Instantiate(weapon.GetSelectedWeapon()[i], new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z - 0.2f), transform.rotation) as GameObject;
                        } else {
                            tmpWeapon = Instantiate(weapon.GetSelectedWeapon()[i], new Vector3(transform.position.x - 0.09f, transform.position.y, transform.position.z + 0.19f), transform.rotation) as GameObject;
                        }
                        weaponImages[i].spriteName = weapon.GetSelectedWeapon()[i].gameObject.name;
                    }else { //일반 무기
                        tmpWeapon = Instantiate(weapon.GetSelectedWeapon()[i], transform.position, transform.rotation) as GameObject;
                        weaponImages[i].spriteName = weapon.GetSelectedWeapon()[i].gameObject.name;
                    }
                    break;
                case 2:
                    if ( weapon.GetSelectedWeapon()[i].gameObject.name.Equals("W3_0")) { // 근접-단검류
                        // Offsets are picked by the S_STAGE preference, and a stage not listed
                        // leaves all three at 0. They are applied as x + first, y - second and z -
                        // third, so for S_STAGE 1 the dagger lands at x + 0.15, y - 0.1 and z +
                        // 0.05.
                        float first=0, second=0, third=0;
                        if (PlayerPrefs.GetInt("S_STAGE") == 0) {
                            first = 0.1f;
                            second = 0.1f;
                            third = 0.11f;
                        } else if (PlayerPrefs.GetInt("S_STAGE") == 1) {
                            first = 0.15f;
                            second = 0.1f;
                            third = -0.05f;
                        } else if (PlayerPrefs.GetInt("S_STAGE") == 2) {
                            first = -0.15f;
                            second = 0.1f;
                            third = 0.05f;
                        } else if (PlayerPrefs.GetInt("S_STAGE") == 3) {
                            first = -0.1f;
                            second = 0.1f;
                            third = -0.1f;
                        }else if(PlayerPrefs.GetInt("S_STAGE") == 4) {
                            first = 0.1f;
                            second = 0.1f;
                            third = -0.05f;
                        }
                        // Tutorial mode overrides whatever the stage chose, for this prefab only.
                        if (GameManager.Instance.tutorialMode) {
                            first = -0.15f;
                            second = 0.1f;
                            third = 0.05f;
                        }
                        tmpWeapon = Instantiate(weapon.GetSelectedWeapon()[i], new Vector3(transform.position.x + first, transform.position.y - second, transform.position.z - third), transform.rotation) as GameObject;
                        weaponImages[i].spriteName = weapon.GetSelectedWeapon()[i].gameObject.name;
                    } else if (weapon.GetSelectedWeapon()[i].gameObject.name.Equals("W3_4")) {// 근접-해머
                        float first = 0, second = 0, third = 0;
                        if (PlayerPrefs.GetInt("S_STAGE") == 0) {
                            first = 0;
                            second = 0.05f;
                            third = 0.2f;
                        }else if (PlayerPrefs.GetInt("S_STAGE") == 1) {
                            first = 0.1f;
                            second = 0.1f;
                            third = -0.1f;
                        } else if (PlayerPrefs.GetInt("S_STAGE") == 2) {
                            first = -0.1f;
                            second = 0.1f;
                            third = 0.11f;
                        } else if (PlayerPrefs.GetInt("S_STAGE") == 3) {
                            first = -0.1f;
                            second = 0.1f;
                            third = -0.1f;
                        } else if (PlayerPrefs.GetInt("S_STAGE") == 4) {
                            first = 0.1f;
                            second = 0.1f;
                            third = -0.11f;
                        }
                        tmpWeapon = Instantiate(weapon.GetSelectedWeapon()[i], new Vector3(transform.position.x + first, transform.position.y - second, transform.position.z - third), transform.rotation) as GameObject;
                        weaponImages[i].spriteName = weapon.GetSelectedWeapon()[i].gameObject.name;
                    } else { //일반 무기
                        float first = 0, second = 0, third = 0;
                        // Stages 5 to 7 reuse the stage 0 offsets; this melee branch is the only
                        // one listing them.
                        if (PlayerPrefs.GetInt("S_STAGE") == 0) {
                            first = 0.1f;
                            second = 0.1f;
                            third = 0.07f;
                        } else if (PlayerPrefs.GetInt("S_STAGE") == 1) {
                            first = 0.1f;
                            second = 0.1f;
                            third = -0.1f;
                        } else if (PlayerPrefs.GetInt("S_STAGE") == 2) {
                            first = -0.1f;
                            second = 0.1f;
                            third = 0.1f;
                        } else if (PlayerPrefs.GetInt("S_STAGE") == 3) {
                            first = -0.1f;
                            second = 0.1f;
                            third = -0.11f;
                        } else if (PlayerPrefs.GetInt("S_STAGE") == 4) {
                            first = 0.1f;
                            second = 0.1f;
                            third = -0.11f;
                            }
                            else if (PlayerPrefs.GetInt("S_STAGE") == 5) {
                            first = 0.1f;
                            second = 0.1f;
                            third = 0.07f;
                        } else if (PlayerPrefs.GetInt("S_STAGE") == 6) {
                            first = 0.1f;
                            second = 0.1f;
                            third = 0.07f;
                        }
                        else if (PlayerPrefs.GetInt("S_STAGE") == 7) {
                            first = 0.1f;
                            second = 0.1f;
                            third = 0.07f;
                        }

                        tmpWeapon = Instantiate(weapon.GetSelectedWeapon()[i], new Vector3(transform.position.x + first, transform.position.y - second, transform.position.z - third), transform.rotation) as GameObject;
                        weaponImages[i].spriteName = weapon.GetSelectedWeapon()[i].gameObject.name;
                    }
                    break;
                case 3: // 수류탄
                    // The grenade slot spawns at the handler position with no offset.
                    tmpWeapon = Instantiate(weapon.GetSelectedWeapon()[i], transform.position, transform.rotation) as GameObject;
                    weaponImages[i].spriteName = weapon.GetSelectedWeapon()[i].gameObject.name;
                    break;
            }
            // Parenting makes every weapon follow the handler; assigning parent keeps the world
            // position just computed.
            tmpWeapon.transform.parent = transform;
            // Add order follows the loop index, which is what makes list index equal slot.
            weaponList.Add(tmpWeapon);
        }
        // Outside the tutorial the primary slot starts visible. In the tutorial everything starts
        // hidden and wType is NONE, so GetCurrentWeapon returns null until a Select method runs.
        if (!GameManager.Instance.tutorialMode) {
            SwitchWeapon(0);
            wType = WEAPON_TYPE.PRIMARY_WEAPON;
        }else {
            SwitchWeapon(4);
            wType = WEAPON_TYPE.NONE;
        }

    }

    /// <summary>
    /// Index 3 shows the grenade, an index within the list shows that slot, and any other index
    /// hides everything. Each path deactivates the other entries, so at most one weapon stays
    /// active.
    /// </summary>
    void SwitchWeapon(int index) {

        // With four slots, index 4 first activates every entry. It then falls through to the else
        // branch, which deactivates them all again and fails the range check, so nothing is left
        // showing.
        if (index == 4) {
            for(int i=0; i < weaponList.Count;i++) {
                Hide(weaponList[i], true);
            }
        }
        // Assumes the grenade is the last entry: the loop stops before Count - 1, so it does not
        // deactivate the grenade just shown.
        if(index == 3) { // 수류탄
            currentWeapon = weaponList[index];
            currentWeapon.SetActive(true);
            for (int i = 0; i < weaponList.Count-1; i++) {
                Hide(weaponList[i], false);
                weaponList[i].SetActive(false);
            }
        }
        else { 
            for (int i = 0; i < weaponList.Count; i++) {
                Hide(weaponList[i], false);
                weaponList[i].SetActive(false);
            }
            // An out-of-range index leaves all weapons hidden and keeps the previous currentWeapon
            // and weaponIdx.
            if (weaponList.Count > 0 && index < weaponList.Count && index >= 0) {
                weaponIdx = index;
                currentWeapon = weaponList[weaponIdx];
                Hide(weaponList[weaponIdx], true);
                weaponList[weaponIdx].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Only forwards to SetActive, so show true activates the object and false deactivates it.
    /// </summary>
    void Hide(GameObject gameobject, bool show) {
        gameobject.SetActive(show);
    }
    public void SelectMainWeapon() {
        wType = WEAPON_TYPE.PRIMARY_WEAPON;
        SwitchWeapon(0);
    }
    public void SelectSecondaryWeapon() {
        wType = WEAPON_TYPE.SECONDARY_WEAPON;
        SwitchWeapon(1);
    }
    public void SelectThirdWeapon() {
        wType = WEAPON_TYPE.MELEE_WEAPON;
        SwitchWeapon(2);
        
    }
    /// <summary>
    /// wType is left as it was, so GetCurrentWeapon still looks up the Gun using the previously
    /// selected slot's rule.
    /// </summary>
    public void SelectGrenade() {
        SwitchWeapon(3);
    }
    /// <summary>
    /// Hides every weapon without changing wType or currentWeapon.
    /// </summary>
    public void NoGunsOnHands() {
        SwitchWeapon(4);
    }

    /// <summary>
    /// Primary and secondary weapons are searched in children, since their Gun may sit below the
    /// instance root; melee and bomb expect it on the root itself. Any other wType, including NONE,
    /// returns null.
    /// </summary>
    public Gun GetCurrentWeapon() {
        if(wType == WEAPON_TYPE.PRIMARY_WEAPON || wType == WEAPON_TYPE.SECONDARY_WEAPON) {
            return currentWeapon.GetComponentInChildren<Gun>();
        }
        else if(wType == WEAPON_TYPE.MELEE_WEAPON) {
            return currentWeapon.GetComponent<Gun>();
        }else if(wType == WEAPON_TYPE.BOMB_WEAPON) {
            return currentWeapon.GetComponent<Gun>();
        }
        return null;
    }
}
