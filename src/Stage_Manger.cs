/*
 * Holds per-map data set in the inspector: a display name and five material numbers, which the
 * map-select screen turns into drop sprite names.
 */
using UnityEngine;

public class Stage_Manger : MonoBehaviour
{
    public SurvivalMap_Information[] S_Information;

    [System.Serializable]
    public class SurvivalMap_Information
    {
        public string Map_Name;
        public int Item1;
        public int Item2;
        public int Item3;
        public int Item4;
        public int Item5;
    }
}
