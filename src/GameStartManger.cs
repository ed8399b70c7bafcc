using UnityEngine;

public class GameStartManger : MonoBehaviour
{
    public Animator anim;
    public GameObject menu;
    public GameObject gamePlay;

    void Awake()
    {

        // The start sound plays only when the SFX preference is exactly 1; a missing key reads as
        // 0.
        if (audio && PlayerPrefs.GetInt("SFX") == 1)
        {
            audio.Play();
        }
    }

    void Update()
    {

    }

    public void eyeSimulationEnded()
    {
        // Hands over from this object's animator to the one in anim.
        GetComponent<Animator>().enabled = false;
        anim.enabled = true;
    }

    public void standupEnded()
    {
        gamePlay.SetActive(true);
        LevelControl.Instance.GameStatusChange(GameStatus.Playing);

        //Destroy the parent (Which is menu state)
        Destroy(menu);
        Destroy(gameObject);
    }

    public void sniperShowEnded()
    {

        GHQCommunication.instance.UnLockControls();
        LevelControl.Instance.GameStatusChange(GameStatus.Resume);
        // Keeps the skip button hidden for the rest of the level, through GHQCommunication.Update.
        GHQCommunication.isNotSkip = true;
        Destroy(gameObject);

    }



}
