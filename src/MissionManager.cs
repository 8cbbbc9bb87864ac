using UnityEngine;

/// <summary>
/// The kill target and the reward of each stage at each difficulty, indexed by stage number.
/// </summary>
public class MissionManager : MonoBehaviour
{
    public Stage_Mission[] missionManager;

    [System.Serializable]
    public class Stage_Mission
    {
        public string stageName;
        public Mission easy;
        public Mission noraml;
        public Mission hard;
    }

    [System.Serializable]
    public class Mission
    {
        public int mission;
        public int reward;
    }
}
