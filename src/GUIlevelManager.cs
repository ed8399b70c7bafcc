using UnityEngine;
using UnityEngine.UI;

public class GUIlevelManager : MonoBehaviour
{

    public GameObject[] levelButtons; //<<--the array of menu level buttons
    public Sprite[] unlocked; //<<--the array of UNLOCKED level buttons
    public Sprite[] current; //<<--the array of current level buttons
    public static GUIlevelManager instance; //<<--the level manager instance
    private AsyncOperation level;
    public Slider levelSlider;
    /// <summary>
    /// Level numbers start at 1 while the arrays start at 0, so index + levelOffset maps level 1 to
    /// element 0.
    /// </summary>
    private int levelOffset = -1;

    [HideInInspector]
    public int selectedLevelIndex = -1; //<<--keep an initial value to know if we have anything seleccted

    private int unlockedLevels = -1;


    void Start()
    {
        instance = this;

        //........... i am getting the value of current unlocked level from player prefs.


        if (PlayerPrefs.HasKey("currentLevel"))
        {
            // One more than the saved value is unlocked, up to the last level button, so a saved 3
            // unlocks levels 1 to 4; with no key only level 1 is.
            unlockedLevels = Mathf.Min(PlayerPrefs.GetInt("currentLevel") + 1, levelButtons.Length);
        }
        else
        {
            unlockedLevels = 1;
        }


        for (int i = 1; i <= unlockedLevels; i++)
            unLockLevel(i);
        // Select the highest unlocked level; selectedLevelIndex is still -1 here, so the first
        // branch runs.
        selectLevel(unlockedLevels);

        AdsManager.Instance.ShowUnityADS();

    }

    void Update()
    {
        if (level != null)
        {
            levelSlider.value = level.progress;
        }
    }

    void unLockLevel(int index)
    {
        levelButtons[index + levelOffset].GetComponent<Image>().sprite = unlocked[index + levelOffset];
    }

    public void selectLevel(int index)
    {
        if (index > unlockedLevels)
            return; //<<--trying to select a level that is not unlocked yet
        if (selectedLevelIndex == -1)
        { //<<--trying to select when we have no selcted levels.. like first time
            selectedLevelIndex = index;
            levelButtons[index + levelOffset].GetComponent<Image>().sprite = current[index + levelOffset];
        }
        else
        {  //<<--we selected one then we just changed our target.. restore old and continue
            // Put the previous selection back to its unlocked sprite before highlighting the new
            // one.
            levelButtons[selectedLevelIndex + levelOffset].GetComponent<Image>().sprite = unlocked[selectedLevelIndex + levelOffset];
            selectedLevelIndex = index;
            levelButtons[index + levelOffset].GetComponent<Image>().sprite = current[index + levelOffset];
        }
    }

    public AsyncOperation loadSelectedLevel()
    {
        // Scene index is level number + 1, so level 1 loads build scene 2.
        return Application.LoadLevelAsync(selectedLevelIndex + 1);
    }


}
