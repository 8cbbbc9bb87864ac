using UnityEngine;

/// <summary>
/// One hit, passed to HitMark.OnHit: type is "body", "head" or "npc".
/// </summary>
public struct DamagePackage
{
    public float Damage;
    public Vector3 Normal;
    public Vector3 Direction;
    public Vector3 Position;
    public string type;
}
