/// <summary>
/// The kinds a monster can be, with NONE naming no kind.
/// </summary>
public enum MonsterTYPE
{
    NONE,
    RANGE,
    MELLE,
    MELLE_BOMB,
    BOSS,
    BOSS_RANGE
}
