/// <summary>
/// The slot a weapon fills: GunHandler keeps the type of the one in hand, and each Gun copies it
/// when it first starts.
/// </summary>
public enum WEAPON_TYPE
{
    NONE,
    PRIMARY_WEAPON,
    SECONDARY_WEAPON,
    MELEE_WEAPON,
    BOMB_WEAPON
}
