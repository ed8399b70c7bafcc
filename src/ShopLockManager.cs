/*
 * Shows the pause-menu weapon locks and scrolls the shop list. While the level is paused, each
 * lock shows when its weapon is not owned; locks 0 to 4 match weaponOrder entries 1, 7, 4, 6 and
 * 5.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShopLockManager : MonoBehaviour {

	public GameObject[] locks;
	public PlayerWeapons pw;
	public Scrollbar sb;
	// Use this for initialization
	void Start () {
		if(pw == null) pw = Camera.main.transform.GetComponent<CameraKick>().weaponObj.GetComponent<PlayerWeapons>();
	}
	
	// Update is called once per frame
	void Update () {
		if(LevelControl.Instance.gameStatus == GameStatus.Pause)
		{
			locks[0].SetActive(!pw.weaponOrder[1].GetComponent<WeaponBehavior>().haveWeapon);
			locks[1].SetActive(!pw.weaponOrder[7].GetComponent<WeaponBehavior>().haveWeapon);
			locks[2].SetActive(!pw.weaponOrder[4].GetComponent<WeaponBehavior>().haveWeapon);
			locks[3].SetActive(!pw.weaponOrder[6].GetComponent<WeaponBehavior>().haveWeapon);
			locks[4].SetActive(!pw.weaponOrder[5].GetComponent<WeaponBehavior>().haveWeapon);
		}
	}
	
	public void Scroll(bool up)
	{
		StartCoroutine("scrollSlow", up);
	}
	
	IEnumerator scrollSlow(bool up)
	{
		float step = 0;
		while(step <= 100)
		{
			if(up) sb.value += 0.01f;
			else sb.value -=0.01f;
			step++;
			// Uses real time because a pause sets the time scale to zero. 101 steps of 0.01 move
			// the bar about one full length over roughly two seconds.
			yield return new WaitForSecondsRealtime(0.02f);
		}
	}
}
