using UnityEngine;

public class CameraClimber : MonoBehaviour
{
    // Raised by the climb button.
    public static bool climbNow = false;
}
