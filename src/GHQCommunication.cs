using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GHQCommunication : MonoBehaviour
{

    public Instruction[] ground_instructions;
    public Instruction[] heli_instructions;
    public GameObject SkipDemo;
    public GameObject Controls;
    public static GHQCommunication sarge;
    public static bool isNotSkip = false;

    public static GHQCommunication instance
    {
        get;
        private set;
    }


    void Awake()
    {
        instance = this;
        isNotSkip = false;
    }

    void Update()
    {
        // isNotSkip is set once the sniper show ends, so from then on the skip button is hidden
        // every frame in this level.
        if (isNotSkip)
            SkipDemo.SetActive(false);
    }

    public void UpdateGroundInstructionQueue()
    {
        foreach (Instruction i in ground_instructions)
        {
            transform.parent.SendMessageUpwards("ShowInstruction", i.instructionID, SendMessageOptions.DontRequireReceiver);
        }

        // Controls stay locked until UnLockControls runs, either from Skip or from GameStartManger
        // when the sniper show animation ends.
        InputControl.lockControls = true;

        SkipDemo.SetActive(true);
        // The animation starts 27 seconds from now unless Skip comes first, while the sniper camera
        // is enabled straight away on the next line.
        Invoke("SniperCamera", 27);
        BeforeSniperCamera();

    }

    public void UpdateHeliInstructionQueue()
    {
        foreach (Instruction i in heli_instructions)
        {
            transform.parent.SendMessageUpwards("ShowInstruction", i.instructionID, SendMessageOptions.DontRequireReceiver);
        }


    }

    IEnumerator Delay(float d)
    {
        yield return new WaitForSeconds(d);
    }

    void SniperCamera()
    {
        // FindGameObjectWithTag returns null when nothing carries the tag, so the next line throws
        // without a "SniperCamera" object.
        GameObject camera = GameObject.FindGameObjectWithTag("SniperCamera");
        camera.GetComponent<Animator>().SetBool("sniperShow", true);


    }

    void BeforeSniperCamera()
    {
        GameObject camera = GameObject.FindGameObjectWithTag("SniperCamera");
        camera.GetComponent<Camera>().enabled = true;
    }

    public void UnLockControls()
    {
        InputControl.lockControls = false;
    }

    public void PauseGHQ(bool pause)
    {
        transform.parent.SendMessage("GamePaused", pause, SendMessageOptions.DontRequireReceiver);
    }


    /// <summary>
    /// Undoes what the demo set up: animation flag and camera off, pending show cancelled,
    /// instructions stopped, controls unlocked, game resumed.
    /// </summary>
    public void Skip()
    {

        GameObject camera = GameObject.FindGameObjectWithTag("SniperCamera");
        camera.GetComponent<Animator>().SetBool("sniperShow", false);
        camera.GetComponent<Camera>().enabled = false;
        CancelInvoke("SniperCamera");
        transform.parent.SendMessage("StopInstructions", SendMessageOptions.DontRequireReceiver);
        instance.UnLockControls();
        LevelControl.Instance.GameStatusChange(GameStatus.Resume);

        SkipDemo.SetActive(false);

    }

}
