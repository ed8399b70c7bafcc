using UnityEngine;

/// <summary>
/// Sound effects and music settings, 1 for on and any other value for off. Both are read from and
/// written to PlayerPrefs, and are on when nothing is saved.
/// </summary>
public class MyAudioSettings
{
    public static int soundEffects
    {
        get { return PlayerPrefs.GetInt("SFX", 1); }
        set { PlayerPrefs.SetInt("SFX", value); }
    }

    public static int background
    {
        get { return PlayerPrefs.GetInt("Music", 1); }
        set { PlayerPrefs.SetInt("Music", value); }
    }

    public static int ToggleSaveSoundEffectsSettings()
    {
        return soundEffects = soundEffects == 1 ? 0 : 1;
    }

    public static int ToggleSaveBackgroundSoundSettings()
    {
        return background = background == 1 ? 0 : 1;
    }
}
