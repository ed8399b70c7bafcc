/*
 * Runs the main menu's views (home, level map, help, settings and quit panel) by switching them on
 * and off from button handlers and Escape, and requests an ad on most switches. Start sets the
 * sound and music icons from MyAudioSettings. When LevelControl left a MenuWindow value, Start may
 * open the level map at once. MapLoadLevel takes an AsyncOperation from GUIlevelManager; while it
 * is set, Update feeds its progress to the loading slider and ignores Escape.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuGUIManager : MonoBehaviour {
    public GameObject LiveView;
    public GameObject MapView;
    public GameObject SettingsPanel;
    public GameObject QuitPanel;
    public GameObject musicOn;
    public GameObject musicOff;
    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject help;
    AsyncOperation Level = null;
    public Slider LevelLoader;
    /// <summary>
    /// Assigned in Start rather than looked up, so it stays null until a menu has started.
    /// </summary>
    public static MenuGUIManager instance;

    void Start() {
        print("Main");
        instance = this;
        // A setting of 1 means on, and any other value shows the off icon.
        bool sound = MyAudioSettings.soundEffects == 1;
        soundOff.SetActive(!sound);
        soundOn.SetActive(sound);
        sound = MyAudioSettings.background == 1;
        musicOff.SetActive(!sound);
        musicOn.SetActive(sound);
        // LevelControl sets "Level" before it returns here, and that value opens the level map.
        // The key is removed so that a later menu start skips this step.
        if (PlayerPrefs.HasKey("MenuWindow")) {
            if (PlayerPrefs.GetString("MenuWindow") == "Level") {
                MenuStartButton_Click();
            }
            PlayerPrefs.DeleteKey("MenuWindow");
        }
        else {
            print("Showing startapp, Banner and interstitial ad at main menu on Start function......");
        }
        // Runs on every start, including the one that has just opened the level map.
        AdsManager.Instance.ShowInterstitail();
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && Level == null) {
            // Escape on the home view opens the quit panel. Escape on another panel goes back.
            // The settings panel opens over the home view, so Escape on it goes back.
            if (LiveView.activeInHierarchy && !SettingsPanel.activeInHierarchy) {
                MenuQuitButton_Click();
            }
            else if (MapView.activeInHierarchy || SettingsPanel.activeInHierarchy || QuitPanel.activeInHierarchy) {
                MenuBackButton_Click();
            }
        }
        if (Level != null) {
            LevelLoader.value = Level.progress;
        }
    }

    public void MenuStartButton_Click() {

        print("Showing hayzap ad at levels menu.....");
        LiveView.SetActive(false);
        MapView.SetActive(true);
        AdsManager.Instance.showUnityAdmob();
    }

    public void back() {

        MapView.SetActive(false);
        LiveView.SetActive(true);
        AdsManager.Instance.ShowInterstitail();
    }

    /// <summary>
    /// Help replaces the home view here, and neither mapback nor showmap touches MapView.
    /// </summary>
    public void mapback() {

        LiveView.SetActive(true);
        help.SetActive(false);
        AdsManager.Instance.ShowInterstitail();
    }

    public void showmap() {
        LiveView.SetActive(false);
        help.SetActive(true);
        AdsManager.Instance.ShowInterstitail();
    }
    /// <summary>
    /// Every branch leaves only the home view showing, and the branches differ only in the ad they
    /// request. With none of the three panels open, only the music check and the log line run.
    /// </summary>
    public void MenuBackButton_Click() {
        PlaySound.BgMusicCheck();

        if (MapView.activeInHierarchy) {
            LiveView.SetActive(true);
            MapView.SetActive(false);
            SettingsPanel.SetActive(false);
            QuitPanel.SetActive(false);
        }
        else if (SettingsPanel.activeInHierarchy) {
            LiveView.SetActive(true);
            MapView.SetActive(false);
            SettingsPanel.SetActive(false);
            QuitPanel.SetActive(false);
            AdsManager.Instance.showUnityAdmob();

        }
        else if (QuitPanel.activeInHierarchy) {
            LiveView.SetActive(true);
            MapView.SetActive(false);
            SettingsPanel.SetActive(false);
            QuitPanel.SetActive(false);
            AdsManager.Instance.ShowInterstitail();

        }
        print("Showing Banner and interstitial ad at main menu......");

    }

    public void MenuQuitButton_Click() {
        PlaySound.PauseBgMusic();
        QuitPanel.SetActive(true);
        LiveView.SetActive(false);
        MapView.SetActive(false);
        SettingsPanel.SetActive(false);
        AdsManager.Instance.showHeyzapUnity();

    }

    public void MenuSettingsButton_Click() {
        SettingsPanel.SetActive(true);
        QuitPanel.SetActive(false);
        LiveView.SetActive(true);
        MapView.SetActive(false);
        AdsManager.Instance.ShowInterstitail();

    }

    public void MapLoadLevel() {
        Level = GUIlevelManager.instance.loadSelectedLevel();
        // The slider's parent is the loading screen. Setting Level also stops Update from handling
        // Escape.
        LevelLoader.transform.parent.gameObject.SetActive(true);
    }

    public void MenuSound_click(bool status) {
        soundOff.SetActive(!status);
        soundOn.SetActive(status);
        // The field is set to the opposite of the requested state before the toggle call, and the
        // call's return value becomes the stored setting.
        if (status) {
            MyAudioSettings.soundEffects = 0;
            MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
        }
        else {
            MyAudioSettings.soundEffects = 1;
            MyAudioSettings.soundEffects = MyAudioSettings.ToggleSaveSoundEffectsSettings();
        }
        print(status + "" + MyAudioSettings.soundEffects);
    }

    public void MenuMusic_click(bool status) {
        musicOff.SetActive(!status);
        musicOn.SetActive(status);
        if (status) {
            MyAudioSettings.background = 0;
            MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
        }
        else {
            MyAudioSettings.background = 1;
            MyAudioSettings.background = MyAudioSettings.ToggleSaveBackgroundSoundSettings();
        }
        print(status + "" + MyAudioSettings.background);
        // Unlike the sound handler, this one rechecks background music after saving the setting.
        PlaySound.BgMusicCheck();
    }
}
