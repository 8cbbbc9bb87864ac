using UnityEngine;

/// <summary>
/// One entry of a monster's drop list: the item and its chance in percent.
/// </summary>
[System.Serializable]
public class DropBlockInfo
{
    public int chance;
    public GameObject itemObject;
}
