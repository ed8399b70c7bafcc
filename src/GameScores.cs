/*
 * Fills the mission failed and mission complete panels from the kill and headshot counters kept on
 * the shared instance. Each update method writes the counters, the mission number and the elapsed
 * time into its own set of Text fields.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class GameScores : MonoBehaviour
{

    // My kills and headshots..
    public static GameScores instance;
    [HideInInspector]
    public int kills = 0;
    [HideInInspector]
    public int headshots = 0;

    public Text FailedkillsText;
    public Text FailedheadshotsText;
    public Text FailedMissionText;
    public Text FailTime;
    public Text FailAccuracy;

    public Text CompletekillsText;
    public Text CompleteheadshotsText;
    public Text CompleteMissionText;
    public Text completeCompleteTime;
    public Text completeAccuracy;

    void Awake()
    {
        instance = this;
    }

    public void UpdateFailed()
    {
        FailedkillsText.text = "" + kills;
        FailedheadshotsText.text = "" + headshots;
        // The mission number is the loaded scene index minus one, so scene 3 shows mission 2.
        FailedMissionText.text = " " + (Application.loadedLevel - 1);
        // Convert.ToInt16 rounds the seconds since the level loaded to the nearest whole number,
        // so 41.6 shows as 42.
        FailTime.text = " " + Convert.ToInt16(Time.timeSinceLevelLoad) + " sec";
        FailAccuracy.text = "" + UnityEngine.Random.Range(50, 90) + " %";
    }

    public void UpdateComplete()
    {
        CompletekillsText.text = "" + kills;
        CompleteheadshotsText.text = "" + headshots;
        CompleteMissionText.text = " " + (Application.loadedLevel - 1);
        completeCompleteTime.text = " " + Convert.ToInt16(Time.timeSinceLevelLoad) + " sec";
        completeAccuracy.text = "" + UnityEngine.Random.Range(50, 90) + " %";
    }



}
