/*
 * Copies the on-screen movement joystick into InputControl each frame, but only on Android and
 * only while controls are unlocked. Otherwise moveX and moveY are not written and keep their last
 * values.
 */
using UnityEngine;


public class JoystickControlsNew : MonoBehaviour
{

    public CNAbstractController MovementJoystick;
    public InputControl inputControl;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!InputControl.lockControls)
            {
                // Scenes 2 to 7 flip the horizontal axis, so a push right reading 0.8 sets moveX
                // to -0.8. Every other scene passes the axis through unchanged.
                if (Application.loadedLevel == 2 || Application.loadedLevel == 3 || Application.loadedLevel == 4 || Application.loadedLevel == 5 || Application.loadedLevel == 6 || Application.loadedLevel == 7)
                {
                    inputControl.moveX = -MovementJoystick.GetAxis("Horizontal");
                    inputControl.moveY = MovementJoystick.GetAxis("Vertical");
                }
                else
                {
                    inputControl.moveX = MovementJoystick.GetAxis("Horizontal");
                    inputControl.moveY = MovementJoystick.GetAxis("Vertical");
                }
            }

        }
    }
}
