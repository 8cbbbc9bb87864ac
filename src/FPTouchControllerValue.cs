using UnityEngine;

/// <summary>
/// Added by FPTouchControllerNGUI, which hands it the stick and the swipe each frame; the player
/// controller reads them.
/// </summary>
public class FPTouchControllerValue : MonoBehaviour
{
    public Vector2 JoystickValue;
    public Vector2 RotationValue;

    public void SetJoystickValue(Vector2 value)
    {
        JoystickValue = value;
    }

    public void SetRotationValue(Vector2 value)
    {
        RotationValue = value;
    }
}
