/*
 * When enabled, it locks input, resets the game status, and starts a coroutine that raises
 * startValue by speed every 0.01 seconds, showing it as MHz text and as a slider fraction; at the
 * end it updates the ground instruction queue and hides the parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwitchFrequency : MonoBehaviour
{
    public Text txt;
    public Slider loading;

    public float startValue, finalValue;
    public float speed;

    public static SwitchFrequency instance;

    private void OnEnable()
    {
        txt = GetComponent<Text>();
        instance = this;
        InputControl.lockControls = true;
        LevelControl.Instance.GameStatusChange(GameStatus.defaultStatus);
        StartCoroutine("UpdateFrequency");
    }

    IEnumerator UpdateFrequency()
    {
        // The last step can overshoot: start 0, final 10 and speed 3 give 3, 6, 9, 12.
        while (startValue < finalValue)
        {
            startValue = startValue + speed;
            txt.text = "" + startValue + ".00 MHz";
            loading.value = startValue / finalValue;
            yield return new WaitForSeconds(0.01f);
        }
        GHQCommunication.instance.UpdateGroundInstructionQueue();
        gameObject.transform.parent.gameObject.SetActive(false);
    }
}
