/*
 * On start, turns the loaded scene index into a mission instruction ID, sets a two-second delay
 * and sends the ID upward from GHQCommunication's parent object.
 */
using UnityEngine;

public class missioninstruction : MonoBehaviour {
	[HideInInspector] public Instruction inst;
	void Start () {
		Debug.Log(Application.loadedLevel - 1);
		// Scene index 4 gives case 3, "mission_3"; case 1 and unlisted values keep the existing
		// ID.
		switch (Application.loadedLevel - 1) {
		case 1: 
			break;
		case 2:
			inst.instructionID = "mission_2";
			break;
		case 3:
			inst.instructionID = "mission_3";
			break;
		case 4:
			inst.instructionID = "mission_4";
			break;
		case 5:
			inst.instructionID = "mission_5";
			break;
		case 6:
			inst.instructionID = "mission_6";
			break;
		case 7:
			inst.instructionID = "mission_7";
			break;
		case 8:
			inst.instructionID = "mission_8";
			break;
		case 9:
			inst.instructionID = "mission_9";
			break;
		case 10:
			inst.instructionID = "mission_10";
			break;
		case 11:
			inst.instructionID = "mission_11";
			break;
		}
		inst.delay = 2f;

		// DontRequireReceiver avoids an error when no ancestor handles ShowInstruction.
		GHQCommunication.instance.transform.parent.SendMessageUpwards ("ShowInstruction",inst.instructionID, SendMessageOptions.DontRequireReceiver);
	}

}
