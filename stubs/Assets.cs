// Stand-ins for the store assets that the scripts use: the on-screen joystick (CNAbstractController),
// the first-person controller (InputControl, PlayerWeapons, WeaponBehavior, CameraKick) and the
// MotionBlur image effect. They hold the values the scripts read and write, and draw nothing.
using UnityEngine;

public class CNAbstractController : MonoBehaviour
{
	// Set by the host from a touch on the stick.
	public float horizontal, vertical;

	public float GetAxis(string axisName)
	{
		return axisName == "Horizontal" ? horizontal : vertical;
	}
}

public class InputControl : MonoBehaviour
{
	public float moveX, moveY;
	public static bool lockControls;
}

public class PlayerWeapons : MonoBehaviour
{
	public GameObject[] weaponOrder;
}

public class WeaponBehavior : MonoBehaviour
{
	public bool haveWeapon;
}

public class CameraKick : MonoBehaviour
{
	public GameObject weaponObj;
}

public class MotionBlur : MonoBehaviour
{
}
