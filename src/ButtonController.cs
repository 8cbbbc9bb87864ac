/*
 * Turns touches on one named on-screen button into actions on the player controller. Nothing
 * happens unless isTouching is set, and StateMode picks between the bTouch state queries and the
 * plain ones. Shoot and Jump act on a touch, while Grenade, Reload and Zoom use the TouchUp
 * queries.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour
{
    public string buttonkey;
    public bool isTouching;
    public bool StateMode;
    public FPTController fptController;
    // Use this for initialization
    void Start()
    {
        // Falls back to the object named TutorialPlayer only when no controller was assigned in
        // the inspector.
        if(!fptController)fptController = GameObject.Find("TutorialPlayer").GetComponent<FPTController>(); 
    }
    // Update is called once per frame
    void Update()
    {
        if (isTouching)
        {
            if (buttonkey.Equals("Button_Shoot"))
            {
                // When the button is not touched, UnShoot is called only if the saved MiniGun flag
                // is 1.
                if (StateMode ? bTouch.GetTouchState(buttonkey) : bTouch.GetTouch(buttonkey))
                    fptController.Shoot();
                else if (PlayerPrefs.GetInt("MiniGun") == 1)
                    fptController.UnShoot();
            }
            if (buttonkey.Equals("Button_Jump"))
                if (StateMode ? bTouch.GetTouchState(buttonkey) : bTouch.GetTouch(buttonkey))
                    fptController.Jump();
            if (buttonkey.Equals("Button_Grenade"))
                if (StateMode ? bTouch.GetTouchUpState(buttonkey) : bTouch.GetTouchUp(buttonkey))
                    fptController.ThrowGrenade();
            if (buttonkey.Equals("Button_Reload"))
                if (StateMode ? bTouch.GetTouchUpState(buttonkey) : bTouch.GetTouchUp(buttonkey))
                    fptController.Reload();
            if (buttonkey.Equals("Button_Zoom"))
                if (StateMode ? bTouch.GetTouchUpState(buttonkey) : bTouch.GetTouchUp(buttonkey))
                    fptController.Zoom();
        }
    }
}
