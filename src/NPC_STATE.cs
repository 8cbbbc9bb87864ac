/// <summary>
/// An NPC's four states, matching the values of MonsterSTATE.
/// </summary>
public enum NPC_STATE
{
    IDLE,
    MOVE,
    ATTACK,
    DIE
}
