/// <summary>
/// GameManager's state. READY holds until the start message has been shown.
/// </summary>
public enum GAME_STATE
{
    READY,
    PLAY,
    PAUSE,
    OVER,
    MISSIONCLEAR
}
