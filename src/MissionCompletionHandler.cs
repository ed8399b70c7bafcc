/*
 * Detects the end of a level's mission and reports it. Start runs the coroutine named Mission_
 * plus levelCounter, so levelCounter 4 runs Mission_4. Missions 1 and 4 wait until all Enemies are
 * gone, and MissionComplete is also reached when the player enters the trigger while trigger is
 * set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionCompletionHandler : MonoBehaviour {

	public Instruction inst;
	public GameObject[] Enemies;
	public bool trigger;
	public int levelCounter = 1;
	// Use this for initialization
	void Start ()
	{
		StartCoroutine("Mission_"+levelCounter);
	}
	
	public IEnumerator Mission_1()
	{
		bool keepRunning = true;
		while (keepRunning)
		{
			int count = 0;
			foreach(GameObject enemy in Enemies)
				if(enemy)
					count++;
			
			
			// Destroyed entries test as null, so count reaches zero once every enemy is gone. An
			// empty array ends the loop after one 0.1 s wait.
			if(count <= 0)
			{
				keepRunning = false;
			}
			yield return new WaitForSeconds(0.1f);
		}
		MissionComplete();
	}
	
	public IEnumerator Mission_2()
	{
		yield return new WaitForSeconds(0.1f);
	}
	
	public IEnumerator Mission_3()
	{
		yield return new WaitForSeconds(0.1f);
	}
	
	public IEnumerator Mission_4()
	{
		bool keepRunning = true;
		while (keepRunning)
		{
			int count = 0;
			foreach(GameObject enemy in Enemies)
				if(enemy)
					count++;
			
			
			if(count <= 0)
			{
				keepRunning = false;
			}
			yield return new WaitForSeconds(0.1f);
		}
		MissionComplete();
	}
	
	public void MissionComplete()
	{
		GHQCommunication.instance.transform.parent.SendMessageUpwards("ShowInstruction",inst.instructionID, SendMessageOptions.DontRequireReceiver);
		// Passing through defaultStatus first hides every dialog and lets a repeated completion
		// pass the repeat check.
		LevelControl.Instance.GameStatusChange(GameStatus.defaultStatus);
		LevelControl.Instance.GameStatusChange(GameStatus.Clear);
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player" && trigger)
		{
			MissionComplete();
		}
	}
}
