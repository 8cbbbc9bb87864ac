/*
 * Builds the tutorial on top of GameParts, which supplies the manager, UI and player. The
 * manager's step fields are filled with labels from parts.Mark, with the check and arrow sprites
 * placed under them. The objects are laid out along z. The first gate is at 4. The five pickups
 * are at 6, 8, 10, 12 and 14. The second gate is at 17, and the zombie is at 22, past the second
 * gate.
 */
using UnityEngine;
using static Build;

/// <summary>
/// The tutorial: the Game scene's parts in tutorial mode, with the player named TutorialPlayer, the
/// step labels and check boxes, two gates, the five pickups behind the first gate and a zombie
/// behind the second.
/// </summary>
public static class TutorialScene
{
    public static void Build()
    {
        GameParts parts = new GameParts("TutorialPlayer", false);
        GameManager m = parts.Manager;

        // A null parent passed to Mark gives a top-level label. Third2Label and AutoTargetLabel
        // are placed under other labels instead.
        m.firstLabel = parts.Mark(null, "FirstLabel", "Move left and right", false);
        m.checkLeft = Sprite(m.firstLabel, "CheckLeft", "check").gameObject;
        m.checkRight = Sprite(m.firstLabel, "CheckRight", "check").gameObject;
        m.second1Label = parts.Mark(null, "Second1Label", "Move forward", false);
        m.second1CheckBox = Sprite(m.second1Label, "Second1CheckBox", "check").gameObject;
        m.second2Label = parts.Mark(null, "Second2Label", "Swipe to look around", false);
        m.second2CheckBox = Sprite(m.second2Label, "Second2CheckBox", "check").gameObject;
        m.sensitivityWarningLabel = parts.Mark(null, "SensitivityWarning", "Sensitivity can be changed in the settings", true);
        m.thirdLabel = parts.Mark(null, "ThirdLabel", "Walk through the gate", false);
        m.third2Label = parts.Mark(m.thirdLabel, "Third2Label", "Pick up the weapons and the bullets", true);
        m.third2_1Sprite = Sprite(m.thirdLabel, "Third2_1Sprite", "arrow").gameObject;
        m.third2_2Sprite = Sprite(m.thirdLabel, "Third2_2Sprite", "arrow").gameObject;
        m.third3Label = parts.Mark(null, "Third3Label", "Reload", false);
        // This arrow sits under parts.UI and starts inactive, unlike the other arrows, which sit
        // under their labels.
        m.third3_1Sprite = Inactive(Sprite(parts.UI, "Third3_1Sprite", "arrow").gameObject);
        m.fourthLabel = parts.Mark(null, "FourthLabel", "Kill the zombie", false);
        m.autoTargetLabel = parts.Mark(m.fourthLabel, "AutoTargetLabel", "Aim and fire", true);
        m.autoTargetArrow = Sprite(m.fourthLabel, "AutoTargetArrow", "arrow").gameObject;
        m.getGemLabel = parts.Mark(null, "GetGemLabel", "Well done! +20 gems", false);

        m.gate1 = Gate("Gate1", 4);
        m.gate2 = Gate("Gate2", 17);

        string[] pickups = { "Bullet", "MainGun", "SecondaryGun", "MeleeWeapon", "Grenade" };
        for (int i = 0; i < pickups.Length; i++)
        {
            GameObject pickup = Obj(pickups[i]);
            // Pickup i is at z = 6 + 2i: Bullet at 6, up to Grenade at 14.
            pickup.transform.position = new Vector3(0, 0, 6 + 2 * i);
            // A trigger box raised by half a unit, so the pickup is detected on overlap without
            // blocking movement.
            Add<BoxCollider>(pickup, c => { c.isTrigger = true; c.center = new Vector3(0, 0.5f, 0); });
        }

        parts.Zombie("TutorialZombie", MonsterTYPE.MELLE, new Vector3(0, 0, 22));
    }

    /// <summary>
    /// A gate is an empty object at the given z with an Animation component that has no clip
    /// assigned here.
    /// </summary>
    static GameObject Gate(string name, float z)
    {
        GameObject gate = Obj(name);
        gate.transform.position = new Vector3(0, 0, z);
        Add<Animation>(gate);
        return gate;
    }
}
