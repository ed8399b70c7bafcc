/*
 * Builds each scene's objects in code and wires their fields. All holds one builder per build
 * index, and Program puts them into SceneManager.builders. Engine.Load runs a builder with
 * building set, so no Awake or OnEnable runs until every object exists and every reference is
 * assigned. Level builds the same layout for all four levels; n reaches only the mission handler.
 * The host finds objects by these names and prints by them, so renaming one changes the commands
 * and the output.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes as the scene files hold them, wired as the inspector would: 0 splash, 1 menu,
/// 2 to 5 levels 1 to 4. Art is left out; sprites are blank and named.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The array position is the build index: Level(n) sits at index n + 1, so Level(1) is scene 2.
	/// </summary>
	public static readonly Action[] All = { Splash, Menu, () => Level(1), () => Level(2), () => Level(3), () => Level(4) };

	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		// A null parent leaves the object at the root. Load wakes only root objects and destroys
		// only root objects that are not kept.
		o.transform.parent = parent?.transform;
		// An object built inactive is skipped when the scene wakes. Its scripts get Awake and
		// OnEnable only when it is later activated with all its parents.
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Each component gets its own new object, so it carries its own name for commands and output.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static Sprite[] Sprites(string name)
	{
		// Four blank sprites named after the prefix: "unlocked" gives "unlocked1" to "unlocked4",
		// one for each level button.
		return Enumerable.Range(1, 4).Select(i => new Sprite { name = name + i }).ToArray();
	}

	static void Splash()
	{
		var splash = Add<SplashManager>("Splash");
		splash.loadingSlider = Add<Slider>("SplashSlider", splash.gameObject);
	}

	static PlaySound Audio()
	{
		var sound = Add<PlaySound>("Audio");
		sound.click = Add<AudioSource>("Click", sound.gameObject);
		sound.music = Add<AudioSource>("Music", sound.gameObject);
		return sound;
	}

	static void Menu()
	{
		Audio();
		var canvas = Obj("Canvas");
		canvas.AddComponent<GUIEvents>();
		var menu = canvas.AddComponent<MenuGUIManager>();
		menu.LiveView = Obj("LiveView", canvas);
		menu.MapView = Obj("MapView", canvas, false);
		var map = menu.MapView.AddComponent<GUIlevelManager>();
		var locked = new Sprite { name = "locked" };
		// Four buttons, "Level1" to "Level4", under the hidden MapView. Each Image starts with the
		// shared "locked" sprite.
		map.levelButtons = Enumerable.Range(1, 4).Select(i => Obj("Level" + i, menu.MapView)).ToArray();
		foreach (GameObject button in map.levelButtons)
			button.AddComponent<Image>().sprite = locked;
		map.unlocked = Sprites("unlocked");
		map.current = Sprites("current");
		menu.SettingsPanel = Obj("SettingsPanel", canvas, false);
		menu.soundOn = Obj("SoundOn", menu.SettingsPanel);
		menu.soundOff = Obj("SoundOff", menu.SettingsPanel);
		menu.musicOn = Obj("MusicOn", menu.SettingsPanel);
		menu.musicOff = Obj("MusicOff", menu.SettingsPanel);
		menu.QuitPanel = Obj("QuitPanel", canvas, false);
		menu.help = Obj("Help", canvas, false);
		// One slider serves both the menu and the map. It sits under the inactive "Loading"
		// object, so it stays hidden until that object is shown.
		menu.LevelLoader = map.levelSlider = Add<Slider>("LevelLoader", Obj("Loading", canvas, false));
	}

	static Text[] Texts(GameObject dialog, string prefix)
	{
		// The order is fixed: t[0] kills, t[1] headshots, t[2] mission, t[3] time, t[4] accuracy.
		// The tuple assignments below rely on it.
		return new[] { "Kills", "Headshots", "Mission", "Time", "Accuracy" }.Select(n => Add<Text>(prefix + n, dialog)).ToArray();
	}

	static void Level(int n)
	{
		Audio();
		var canvas = Obj("Canvas");
		canvas.AddComponent<GUIEvents>();
		var scores = canvas.AddComponent<GameScores>();
		var control = Add<LevelControl>("LevelControl");
		control.gameStatus = GameStatus.defaultStatus;
		control.playDialog = Obj("PlayDialog", canvas);
		control.pauseDialog = Obj("PauseDialog", canvas, false);
		var shop = Add<ShopLockManager>("Shop", control.pauseDialog);
		// Five locks, "Lock1" to "Lock5", under the shop inside the hidden pause dialog.
		shop.locks = Enumerable.Range(1, 5).Select(i => Obj("Lock" + i, shop.gameObject)).ToArray();
		shop.sb = Add<Scrollbar>("ShopScrollbar", shop.gameObject);
		control.clearDialog = Obj("ClearDialog", canvas, false);
		var t = Texts(control.clearDialog, "Complete");
		(scores.CompletekillsText, scores.CompleteheadshotsText, scores.CompleteMissionText, scores.completeCompleteTime, scores.completeAccuracy) = (t[0], t[1], t[2], t[3], t[4]);
		control.failedDialog = Obj("FailedDialog", canvas, false);
		t = Texts(control.failedDialog, "Failed");
		(scores.FailedkillsText, scores.FailedheadshotsText, scores.FailedMissionText, scores.FailTime, scores.FailAccuracy) = (t[0], t[1], t[2], t[3], t[4]);
		var joystick = Add<JoystickControlsNew>("Joystick", canvas);
		// The stick lives on the Joystick object. The host's "stick" command finds the first
		// active CNAbstractController, which in a level is this one.
		joystick.MovementJoystick = joystick.gameObject.AddComponent<CNAbstractController>();
		control.joystick = joystick.gameObject;
		control.levelLoadingObj = Obj("Loading", canvas, false);
		Add<Slider>("LoadingSlider", control.levelLoadingObj);
		control.Radar = Obj("Radar", canvas);
		control.Map = Obj("Map", canvas, false);
		// The skip button starts hidden; only GHQ holds a reference to it.
		var skip = Obj("SkipButton", canvas, false);
		var controls = Obj("Controls", canvas);

		var menuState = Obj("MenuState");
		var intro = Add<GameStartManger>("Intro", menuState);
		intro.gameObject.AddComponent<Animator>();
		intro.gameObject.AddComponent<AudioSource>();
		// StandUp is a separate, disabled Animator. Intro's own Animator and AudioSource are on
		// the Intro object.
		intro.anim = Add<Animator>("StandUp", menuState);
		intro.anim.enabled = false;
		intro.menu = menuState;
		// Gameplay is a root object built inactive, so the radio's scripts stay asleep until it is
		// activated.
		intro.gamePlay = Obj("Gameplay", null, false);
		var radio = Add<SwitchFrequency>("Frequency", Obj("Radio", intro.gamePlay));
		radio.gameObject.AddComponent<Text>();
		// The slider is a sibling of Frequency under Radio, reached through the parent.
		radio.loading = Add<Slider>("FrequencySlider", radio.transform.parent.gameObject);
		(radio.startValue, radio.finalValue, radio.speed) = (90, 108, 1);

		var hq = Add<GHQCommunication>("GHQ", Obj("HQ"));
		hq.ground_instructions = new[] { new Instruction { instructionID = "ground_1", delay = 2 }, new Instruction { instructionID = "ground_2", delay = 2 } };
		hq.heli_instructions = new[] { new Instruction { instructionID = "heli_1", delay = 2 } };
		hq.SkipDemo = skip;
		hq.Controls = controls;
		// Tagged "SniperCamera". Its Camera starts disabled, so Camera.main does not return it,
		// and it carries a second GameStartManger.
		var sniper = Obj("SniperCamera", null, true, "SniperCamera");
		sniper.AddComponent<Camera>().enabled = false;
		sniper.AddComponent<Animator>();
		sniper.AddComponent<GameStartManger>();

		// Tagged "Player" and given a Collider, so a command argument naming "Player" gives this
		// Collider.
		var player = Obj("Player", null, true, "Player");
		player.AddComponent<Collider>();
		joystick.inputControl = player.AddComponent<InputControl>();
		player.AddComponent<Animator>().enabled = false;
		// A child of Player tagged "MainCamera". Camera.main returns it while it is enabled.
		var cam = Obj("MainCamera", player, true, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<MotionBlur>().enabled = false;
		var weapons = Add<PlayerWeapons>("Weapons", cam);
		cam.AddComponent<CameraKick>().weaponObj = weapons.gameObject;
		// Eight weapons, "Weapon0" to "Weapon7". Only Weapon0, Weapon1 and Weapon4 start with
		// haveWeapon set.
		weapons.weaponOrder = Enumerable.Range(0, 8).Select(i => Obj("Weapon" + i, weapons.gameObject)).ToArray();
		foreach (GameObject w in weapons.weaponOrder)
			w.AddComponent<WeaponBehavior>().haveWeapon = w.name == "Weapon0" || w.name == "Weapon1" || w.name == "Weapon4";

		var mission = Add<MissionCompletionHandler>("Mission");
		mission.inst = new Instruction { instructionID = "mission_complete", delay = 2 };
		// Two root enemy objects that the mission handler holds.
		mission.Enemies = new[] { Obj("Enemy1"), Obj("Enemy2") };
		mission.trigger = true;
		// The level number is the only value that differs between the four levels.
		mission.levelCounter = n;
		Add<missioninstruction>("MissionInstruction").inst = new Instruction { instructionID = "mission_1" };
	}
}
