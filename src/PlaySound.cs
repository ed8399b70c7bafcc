using UnityEngine;

/// <summary>
/// The scene's button click and background music. Click is the instance of the current scene.
/// </summary>
public class PlaySound : MonoBehaviour
{
    public AudioSource click;
    public AudioSource music;
    public static PlaySound Click;

    void Awake()
    {
        Click = this;
    }

    void Start()
    {
        BgMusicCheck();
    }

    public void PlayButtonSound()
    {
        if (MyAudioSettings.soundEffects == 1)
            click.Play();
    }

    // Plays the music when it is on, without restarting it, and pauses it when it is off.
    public static void BgMusicCheck()
    {
        if (MyAudioSettings.background != 1)
            PauseBgMusic();
        else if (!Click.music.isPlaying)
            Click.music.Play();
    }

    public static void PauseBgMusic()
    {
        Click.music.Pause();
    }
}
