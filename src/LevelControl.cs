/*
 * Drives a level's play state and HUD, and every transition goes through GameStatusChange. It
 * records the new status, starts or pauses background music, shows the matching dialogs through
 * ChangeDialogStatus and then saves progress through UpdatePrefs. ChangeDialogStatus also freezes
 * or restores Time.timeScale and requests an ad for that status. Escape, the map button and the
 * menu buttons all feed requests into this path. LevelLoader starts an asynchronous scene load,
 * and Update copies its progress to the loading slider.
 */
using UnityEngine;

/// <summary>
/// Runs the level's state machine. GameStatusChange is the one entry point and ignores a repeat of
/// the current status, any change while a scene load is pending, any change while locked is set,
/// and a pause once the level is failed or cleared.
/// </summary>
public class LevelControl : MonoBehaviour
{

	public GameStatus gameStatus;
	public GameObject playDialog;
	public GameObject joystick;
	public GameObject pauseDialog;
	public GameObject clearDialog;
	public GameObject failedDialog;
	public GameObject levelLoadingObj;
	public GameObject Radar;
	public GameObject Map;
	/// <summary>
	/// Time scale saved by PauseTimeScaleToggle when it freezes the game, and put back when it
	/// unfreezes.
	/// </summary>
	private float pausedTime;
	
	/// <summary>
	/// Non-null from the moment LevelLoader starts a load. After that GameStatusChange rejects
	/// every request, so the status stays fixed until the scene changes.
	/// </summary>
	AsyncOperation level = null;
	private static LevelControl _instance;
	public bool locked;
	
	public static LevelControl Instance
	{
		get
		{
			// Unity's overloaded null check treats a destroyed instance as null, so after a scene
			// change the next access searches again.
			if(_instance == null)
			{
				_instance = FindObjectOfType<LevelControl>();
			}
			return _instance;
		}
	}
	
	void Awake()
	{
		print("Hiding Banner at Game Play......");
	}
	
	void Start()
	{
		pausedTime = Time.timeScale;
		// The postfix increment passes the status set in the Inspector but first moves the field
		// to the next enum member. That way the repeat check in GameStatusChange does not reject
		// the call, and that status's branch runs.
		GameStatusChange(gameStatus++);
	}
	
	void Update()
	{
		if(gameStatus == GameStatus.Playing || gameStatus == GameStatus.Resume || gameStatus == GameStatus.Pause)
		{
			if(!pauseDialog.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))
			{
				GameStatusChange(GameStatus.Pause);
			}
			else if(pauseDialog.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))	
			{
				GameStatusChange(GameStatus.Resume);
			}
		}
		// While the map is open the status is defaultStatus, so the Escape block above does
		// nothing. A click or Escape here closes the map and resumes.
		if(IndicatorDistance.isShowingMap)
		{
			if(Input.GetKeyDown(KeyCode.Mouse0)||Input.GetKeyDown(KeyCode.Escape))
			{
				IndicatorDistance.isShowingMap=false;
				MapButton_Click(false);
			}
		}

		if(level!=null)
		{
			levelLoadingObj.GetComponentInChildren<UnityEngine.UI.Slider>().value = level.progress;
		}
	}
	
	string GetTimeString(float levelTimer)
	{
		if(levelTimer <= 0)
		{
			return "00:00";
		}
		// For 125.7 seconds this gives minutes 2 and seconds 5, which returns "02:05"; 100 minutes
		// or more gives three minute digits.
		float minutes = Mathf.Floor(levelTimer / 60);
		float seconds = Mathf.Floor(levelTimer % 60);
		return "" + (minutes < 10? "0" : "") + minutes + ":" + (seconds < 10? "0" : "") + seconds;
	}
	
	public void MapButton_Click(bool show)
	{
		if(show)
		{
			Map.SetActive(true);
			InputControl.lockControls = true;
			GameStatusChange(GameStatus.defaultStatus);
		}
		else
		{
			Map.SetActive(false);
			InputControl.lockControls = false;
			GameStatusChange(GameStatus.Resume);
		}
	}
	
	public void MenuButton_Click(bool level)
	{
		// Requested here so the dialogs close at once. LevelLoader repeats the same request, and
		// the repeat check then ignores it.
		GameStatusChange(GameStatus.defaultStatus);
		if(level)
		{
			PlayerPrefs.SetString("MenuWindow", "Level");
		}
		else
		{
			PlayerPrefs.SetString("MenuWindow", "Home");
		}
		GameObject env = GameObject.Find("Env");
		if(env){
			Destroy(env);
		}
		// Loads build index 1. MenuGUIManager.Start reads the MenuWindow key set above.
		LevelLoader(1);
	}
	
	public void GameStatusChange(GameStatus gs)
	{
		
		if(gs == gameStatus || level != null || locked)
		{
			return;
		}
		
		switch(gs)
		{
		case GameStatus.defaultStatus:
			gameStatus = GameStatus.defaultStatus;
			PlaySound.BgMusicCheck();
			ChangeDialogStatus();
			break;
		case GameStatus.Resume:
			gameStatus = GameStatus.Resume;
			PlaySound.BgMusicCheck();
			ChangeDialogStatus();
			break;
		case GameStatus.Playing:
			gameStatus = GameStatus.Playing;
			PlaySound.BgMusicCheck();
			ChangeDialogStatus();
			break;
		case GameStatus.Pause:
			// A failed or cleared level waits for its result dialog, which a resume would replace.
			if(gameStatus == GameStatus.Failed || gameStatus == GameStatus.Clear)
			{
				return;
			}
			gameStatus = GameStatus.Pause;
			PlaySound.PauseBgMusic();
			ChangeDialogStatus();
			break;
		case GameStatus.Restart:
			gameStatus = GameStatus.Restart;
			PlaySound.PauseBgMusic();
			// LevelLoader sets gameStatus to defaultStatus before it stores level. The
			// ChangeDialogStatus call after it therefore takes the defaultStatus branch.
			LevelLoader(Application.loadedLevel);
			ChangeDialogStatus();
			break;
		case GameStatus.Failed:
			gameStatus = GameStatus.Failed;
			PlaySound.PauseBgMusic();
			GameScores.instance.UpdateFailed();
			// Invoke runs on scaled time, so the result dialog appears 3.1 game seconds later.
			// Until then Update's Escape toggle is off, because the status is not Playing, Resume
			// or Pause.
			Invoke("ChangeDialogStatus", 3.1f);
			break;
		case GameStatus.Clear:
			gameStatus = GameStatus.Clear;
			PlaySound.PauseBgMusic();
			GameScores.instance.UpdateComplete();
			Invoke("ChangeDialogStatus", 3.1f);
			break;
		default:
			print("Nothing Changed in GameStatus");
			break;
		}
		UpdatePrefs();
	}
	
	void UpdateScoreOnGUI()
	{
		switch(gameStatus)
		{
		case GameStatus.Clear:
			break;
		case GameStatus.Failed:
			break;
		default:
			print("Nothing Changed in scores");
			break;
		}
	}
	
	void UpdatePrefs()
	{
		switch(gameStatus)
		{
		case GameStatus.Clear:
			// This int shadows the AsyncOperation field of the same name. Clearing scene index 5
			// gives 4, which is stored only when no value exists or the stored one is lower.
			int level = Application.loadedLevel-1;
			
			if(!PlayerPrefs.HasKey("currentLevel"))	
			{
				PlayerPrefs.SetInt("currentLevel", level);
			}
			else
			{
				if(level > PlayerPrefs.GetInt("currentLevel"))
				{				
					PlayerPrefs.SetInt("currentLevel", level);
				}
			}
					
			break;
		case GameStatus.Failed:
				break;
		default:
			break;
		}
	}
	
	void LevelLoader(int levelIndex)
	{ 
		// Must come before level is assigned, because GameStatusChange ignores every request once
		// level is non-null.
		GameStatusChange(GameStatus.defaultStatus);
		levelLoadingObj.SetActive(true);
		level = Application.LoadLevelAsync(levelIndex);
		// Time.timeScale is global and outlives the scene, so a pause or result screen that set it
		// to zero would carry into the loaded scene.
		if (Time.timeScale <1)
		{
			Time.timeScale=1;
		}
	}
	
	void PlayerIsDead()
	{
		// The new parent takes the rig's world pose, and the reparenting below keeps that pose.
		// The rig then sits at zero local offset, so its Animator plays from where the camera
		// stood.
		GameObject cam = Camera.main.transform.parent.gameObject;
		GameObject camParent = new GameObject("Camera Parent");
		camParent.transform.parent=cam.transform.parent;
		cam.transform.parent=null;
		camParent.transform.position=cam.transform.position;
		camParent.transform.rotation=cam.transform.rotation;
		cam.transform.parent=camParent.transform;
		cam.GetComponent<Animator>().enabled=true;
		cam.transform.GetChild(0).gameObject.GetComponent<MotionBlur>().enabled=true;
	}
	
	void UpdateAdsStatus()
	{
		// Called after every dialog change. Pause requests one ad call, while Failed and the other
		// listed statuses request another.
		switch(gameStatus)
		{
		case GameStatus.Playing:
		case GameStatus.defaultStatus:
		case GameStatus.Resume:
		case GameStatus.Clear:
			print("clear....");
			AdsManager.Instance.showUnityAdmob();	
			break;
		case GameStatus.Failed:
			print("Showing Admob Interstitial at Level Clear.......");
			AdsManager.Instance.showUnityAdmob();
			break;
		case GameStatus.Pause:
			print("Showing Unity Ad at Game Pause......");
			AdsManager.Instance.showUnityHeyzap();
			break;
		default:
			print("Tha Fi Khalfshaar Hondri");
			break;
		}
	}
	
	
	void ChangeDialogStatus()
	{

		// Each branch sets every dialog's visibility, so the result does not depend on the
		// previous state. Restart and defaultStatus leave the time scale untouched.
		switch(gameStatus)
		{
		case GameStatus.defaultStatus:
			clearDialog.SetActive(false);
			playDialog.SetActive(false);
			joystick.SetActive(false);
			pauseDialog.SetActive(false);
			failedDialog.SetActive(false);
			break;
		case GameStatus.Playing:
			playDialog.SetActive(true);
			joystick.SetActive(true);
			pauseDialog.SetActive(false);
			clearDialog.SetActive(false);
			failedDialog.SetActive(false);
			PauseTimeScaleToggle(false);
			break;
		case GameStatus.Pause:
			pauseDialog.SetActive(true);
			joystick.SetActive(false);
			clearDialog.SetActive(false);
			failedDialog.SetActive(false);
			playDialog.SetActive(false);
			PauseTimeScaleToggle(true);
			break;
		case GameStatus.Resume:
			playDialog.SetActive(true);
			joystick.SetActive(true);
			pauseDialog.SetActive(false);
			clearDialog.SetActive(false);
			failedDialog.SetActive(false);
			PauseTimeScaleToggle(false);
			break;
		case GameStatus.Restart:
			pauseDialog.SetActive(false);
			joystick.SetActive(false);
			clearDialog.SetActive(false);
			failedDialog.SetActive(false);
			playDialog.SetActive(false);
			break;
		case GameStatus.Clear:
			clearDialog.SetActive(true);
			joystick.SetActive(false);
			pauseDialog.SetActive(false);
			failedDialog.SetActive(false);
			playDialog.SetActive(false);
			PauseTimeScaleToggle(true);
			break;
		case GameStatus.Failed:
			failedDialog.SetActive(true);
			joystick.SetActive(false);
			pauseDialog.SetActive(false);
			clearDialog.SetActive(false);
			playDialog.SetActive(false);
			PauseTimeScaleToggle(true);
			break;
		default:
			print("Nothing Changed in Dialog");
			break;
		}
		UpdateAdsStatus();
	}
	
	void PauseTimeScaleToggle(bool pause)
	{
		GHQCommunication.instance.PauseGHQ(pause);
		
		// Only a running game is frozen, which keeps the saved scale nonzero; every other call
		// restores the saved scale.
		if(Time.timeScale > 0 && pause)
		{
			pausedTime = Time.timeScale;
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = pausedTime;
		}
	}
}
