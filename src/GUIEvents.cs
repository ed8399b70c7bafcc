/*
 * Handlers for UI buttons in gameplay and in the menu. Most play the click sound first and then
 * pass the request to a singleton: game status, map and menu buttons go to LevelControl.Instance,
 * and menu navigation and settings go to MenuGUIManager.instance. That singleton must exist before
 * its handlers run. A few handlers act directly instead, opening a store page, sharing a link,
 * quitting or setting a static flag.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GUIEvents : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Pause, Resume and Restart differ only in the GameStatus value handed to LevelControl.
    /// </summary>
    public void Pause()
    {
        PlaySound.Click.PlayButtonSound();
        LevelControl.Instance.GameStatusChange(GameStatus.Pause);

    }

    public void Resume()
    {
        PlaySound.Click.PlayButtonSound();
        LevelControl.Instance.GameStatusChange(GameStatus.Resume);
    }

    public void Restart()
    {
        PlaySound.Click.PlayButtonSound();
        LevelControl.Instance.GameStatusChange(GameStatus.Restart);
    }

    public void GotoMenu(bool menu)
    {
        PlaySound.Click.PlayButtonSound();
        LevelControl.Instance.MenuButton_Click(menu);
    }

    public void ShowMap(bool show)
    {
        PlaySound.Click.PlayButtonSound();
        // The static flag is set before LevelControl handles the click, so anything
        // MapButton_Click triggers already sees the new map state.
        IndicatorDistance.isShowingMap = show;
        LevelControl.Instance.MapButton_Click(show);
    }

    /// <summary>
    /// Plays no click sound and only raises a static flag that CameraClimber acts on.
    /// </summary>
    public void ClimbNow()
    {
        CameraClimber.climbNow = true;
    }

    public void More_Click()
    {
        PlaySound.Click.PlayButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void Share_Click()
    {
        PlaySound.Click.PlayButtonSound();
        SocialNetworks.ShareURL("Commando Strike Jungle Shooting War", "https://play.google.com/store/apps/details?id=com.example.commando.strike.jungle.shooting.war");
    }

    // For Menu ................

    public void MenuStartButton_Click()
    {
        MenuGUIManager.instance.MenuStartButton_Click();
    }

    public void MenuBackButton_Click()
    {
        PlaySound.Click.PlayButtonSound();
        MenuGUIManager.instance.MenuBackButton_Click();
    }

    public void MapPlay_click()
    {
        PlaySound.Click.PlayButtonSound();
        MenuGUIManager.instance.MapLoadLevel();
    }

    public void MenuQuitYes_click()
    {
        PlaySound.Click.PlayButtonSound();
        Application.Quit();
    }

    /// <summary>
    /// Declining the quit prompt goes back through the same path as the menu Back button.
    /// </summary>
    public void MenuQuitNo_click()
    {
        PlaySound.Click.PlayButtonSound();
        MenuGUIManager.instance.MenuBackButton_Click();

    }

    /// <summary>
    /// Any index other than 1 or 2 does nothing, and this handler plays no click sound.
    /// </summary>
    public void MenuQuit_TryMe(int index)
    {
        if (index == 1)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.otherapp");
        }
        if (index == 2)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.otherapp");
        }
    }

    public void MenuSettings_click()
    {
        PlaySound.Click.PlayButtonSound();
        MenuGUIManager.instance.MenuSettingsButton_Click();
    }

    public void MenuSound_click(bool status)
    {
        PlaySound.Click.PlayButtonSound();
        MenuGUIManager.instance.MenuSound_click(status);
    }


    public void MenuMusic_click(bool status)
    {
        PlaySound.Click.PlayButtonSound();
        MenuGUIManager.instance.MenuMusic_click(status);

    }
}
