/*
 * Drives each job through the Play helpers: Boot writes the given key=value lines as saved prefs,
 * resets the static flags and starts the game, then Do runs text commands in order and returns the
 * console lines they printed. Assertions then check that text, the loaded scene index, which
 * objects are active, Time.timeScale, PlayerPrefs and a few static flags. In these tests scene 1
 * is the menu and scene 2 a level. Level and Briefing walk the menu and intro to reach a level
 * state, so they need a Boot first.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of shared/jobs.md, played as a player would.
public class Jobs : Play
{
	[Fact]
	public void Splash_loads_the_menu_and_removes_itself()
	{
		string splash = Boot();
		Assert.Contains("SplashSlider 0.9", splash);
		Assert.Contains("Ad: showBanner", splash);
		// Time scale is forced to 0 before the wait. The wait still reaches the menu, and the
		// check below shows that leaving the splash sets the scale back to 1.
		Time.timeScale = 0;
		Do("wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Null(Obj("Splash"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Menu_start_shows_the_settings_and_opens_the_level_map_left_by_a_level()
	{
		// MenuWindow=Level makes the menu open on the map. The last assert shows the key is
		// removed once it is read, so a later boot opens the home view. Music has no saved key and
		// still shows as on.
		Boot("MenuWindow=Level", "SFX=0");
		Do("wait 1");
		Assert.True(Shown("MapView"));
		Assert.False(Shown("LiveView"));
		Assert.True(Obj("SoundOff").activeSelf && !Obj("SoundOn").activeSelf);
		Assert.True(Obj("MusicOn").activeSelf && !Obj("MusicOff").activeSelf);
		Assert.False(PlayerPrefs.HasKey("MenuWindow"));
	}

	[Fact]
	public void Menu_panels_open_and_go_back()
	{
		Boot();
		Do("wait 1", "Canvas MenuStartButton_Click");
		Assert.True(Shown("MapView") && !Shown("LiveView"));
		// Escape from the map returns to the home view, the same as the back button below.
		Do("key Escape");
		Assert.True(Shown("LiveView") && !Shown("MapView"));
		Do("Canvas MenuStartButton_Click", "Canvas back");
		Assert.True(Shown("LiveView") && !Shown("MapView"));
		Do("Canvas showmap");
		Assert.True(Shown("Help") && !Shown("LiveView"));
		Do("Canvas mapback", "Canvas MenuSettings_click");
		Assert.True(Shown("SettingsPanel"));
		Do("Canvas MenuBackButton_Click");
		Assert.False(Shown("SettingsPanel"));
		// Escape from settings also returns home. A second Escape from home opens the quit panel
		// and pauses the music.
		Do("Canvas MenuSettings_click", "key Escape");
		Assert.True(Shown("LiveView") && !Shown("SettingsPanel") && !Shown("QuitPanel"));
		Assert.Contains("Music paused", Do("key Escape"));
		Assert.True(Shown("QuitPanel") && !Shown("LiveView"));
		Do("Canvas MenuQuitNo_click");
		Assert.True(Shown("LiveView") && !Shown("QuitPanel"));
		Do("Canvas MenuQuitYes_click");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Sound_and_music_settings_are_saved_and_followed()
	{
		Boot();
		Do("wait 1");
		// With sound on, a button click prints "Click plays". Once SFX is saved as 0, the same
		// click prints nothing.
		Assert.Contains("Click plays", Do("Canvas More_Click"));
		Do("Canvas MenuSettings_click", "Canvas MenuSound_click false");
		Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
		Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
		Assert.DoesNotContain("Click plays", Do("Canvas More_Click"));
		Assert.Contains("Music paused", Do("Canvas MenuMusic_click false"));
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Contains("Music plays", Do("Canvas MenuMusic_click true"));
		// Leaving settings does not restart music that was switched off.
		Assert.DoesNotContain("Music plays", Do("Canvas MenuBackButton_Click"));
		// SFX is 0 here, so the intro stays silent, unlike the SFX=1 boot in the intro test.
		Assert.DoesNotContain("Intro plays", Level(1));
	}

	static string[] Buttons()
	{
		// Sprite names of the map buttons Level1 to Level4, in that order, so one array compares
		// every button's state.
		return Enumerable.Range(1, 4).Select(i => Get<Image>("Level" + i).sprite.name).ToArray();
	}

	[Fact]
	public void Level_map_unlocks_selects_and_plays()
	{
		// currentLevel=2 counts cleared levels: buttons 1 and 2 show unlocked, 3 is current and 4
		// is locked.
		Boot("currentLevel=2");
		Do("wait 1", "Canvas MenuStartButton_Click");
		Assert.Equal(new[] { "unlocked1", "unlocked2", "current3", "locked" }, Buttons());
		// Selecting locked level 4 changes nothing. Selecting 1 makes it current and turns 3 back
		// to unlocked.
		Do("MapView selectLevel 4", "MapView selectLevel 1");
		Assert.Equal(new[] { "current1", "unlocked2", "unlocked3", "locked" }, Buttons());
		Assert.Contains("+Loading", Do("Canvas MapPlay_click"));
		Do("wait 1");
		Assert.Equal(2, Application.loadedLevel);
		// With currentLevel=4 no button is locked and the last one is current.
		Boot("currentLevel=4");
		Do("wait 1", "Canvas MenuStartButton_Click");
		Assert.Equal(new[] { "unlocked1", "unlocked2", "unlocked3", "current4" }, Buttons());
	}

	[Fact]
	public void Links_open_the_store_and_share()
	{
		Boot();
		string links = Do("wait 1", "Canvas More_Click", "Canvas MenuQuit_TryMe 1", "Canvas MenuQuit_TryMe 2", "Canvas Share_Click");
		Assert.Contains("Open URL https://play.google.com/store/apps/developer?id=Example+Studio", links);
		// The two TryMe commands each print an open-URL line containing otherapp, so the count is
		// 2.
		Assert.Equal(2, Regex.Matches(links, "Open URL .*otherapp").Count);
		Assert.Contains("Share: Commando Strike Jungle Shooting War https://play.google.com/store/apps/details?id=com.example.commando", links);
	}

	[Fact]
	public void Level_intro_plays_and_hands_over_to_the_gameplay()
	{
		Boot("SFX=1");
		Assert.Contains("Intro plays", Level(1));
		// Each animation-end event hands over to the next: intro, then stand-up, then gameplay
		// with the menu object gone.
		Do("Intro eyeSimulationEnded");
		Assert.False(Get<Animator>("Intro").enabled);
		Assert.True(Get<Animator>("StandUp").enabled);
		Do("Intro standupEnded");
		Assert.True(Shown("Gameplay"));
		Assert.Equal(GameStatus.Playing, Status);
		Assert.Null(Obj("MenuState"));
	}

	[Fact]
	public void Radio_tunes_in_and_starts_the_briefing()
	{
		Boot();
		Level(1);
		// The radio starts at 92.00 MHz with controls locked. One second later it shows 108.00 MHz
		// with the slider at 1, then hides and leaves the skip button.
		Assert.Contains("Frequency \"92.00 MHz\"", Do("Intro eyeSimulationEnded", "Intro standupEnded"));
		Assert.True(InputControl.lockControls);
		Do("wait 1");
		Assert.Equal("108.00 MHz", Get<Text>("Frequency").text);
		Assert.Equal(1, Get<Slider>("FrequencySlider").value);
		Assert.False(Shown("Radio"));
		Assert.True(Shown("SkipButton"));
	}

	[Fact]
	public void Briefing_shows_the_sniper_camera_and_its_show()
	{
		Boot();
		string briefing = Briefing(1);
		Assert.Contains("HQ ShowInstruction ground_1", briefing);
		Assert.Contains("HQ ShowInstruction ground_2", briefing);
		Assert.True(InputControl.lockControls);
		Assert.True(Get<Camera>("SniperCamera").enabled);
		// The sniper show starts between 26 and 27 seconds into the briefing.
		Assert.DoesNotContain("sniperShow True", Do("wait 26"));
		Assert.Contains("sniperShow True", Do("wait 1"));
		// When the show ends, the controls unlock, the status becomes Resume, the skip button
		// hides and the heli instructions can be queued.
		Do("SniperCamera sniperShowEnded");
		Assert.False(InputControl.lockControls);
		Assert.Equal(GameStatus.Resume, Status);
		Assert.False(Shown("SkipButton"));
		Assert.Contains("HQ ShowInstruction heli_1", Do("GHQ UpdateHeliInstructionQueue"));
	}

	[Fact]
	public void Mission_instruction_is_sent_at_level_start()
	{
		// currentLevel=1 unlocks level 2, which sends its own mission instruction on start.
		Boot("currentLevel=1");
		Assert.Contains("HQ ShowInstruction mission_2", Level(2));
	}

	[Fact]
	public void Pause_and_resume_by_button_and_escape()
	{
		Boot();
		Briefing(1);
		string pause = Do("Canvas Pause");
		Assert.True(Shown("PauseDialog") && !Shown("PlayDialog"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Music paused", pause);
		Assert.Contains("HQ GamePaused True", pause);
		Assert.Contains("Music plays", Do("Canvas Resume"));
		Assert.True(Shown("PlayDialog") && !Shown("PauseDialog"));
		Assert.Equal(1, Time.timeScale);
		// Escape toggles pause: the first press opens the dialog and the second resumes with time
		// running.
		Do("key Escape");
		Assert.True(Shown("PauseDialog"));
		Do("key Escape");
		Assert.False(Shown("PauseDialog"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Shop_locks_weapons_not_owned_and_scrolls_while_paused()
	{
		Boot();
		Briefing(1);
		Do("Canvas Pause");
		// Lock icons 2, 4 and 5 are shown, so those weapons are not owned.
		Assert.Equal(new[] { false, true, false, true, true }, Enumerable.Range(1, 5).Select(i => Shown("Lock" + i)));
		// Time scale is 0 here, yet three waited seconds still move the scrollbar fully to either
		// end.
		Do("Shop Scroll true", "wait 3");
		Assert.Equal(1, Get<Scrollbar>("ShopScrollbar").value);
		Do("Shop Scroll false", "wait 3");
		Assert.Equal(0, Get<Scrollbar>("ShopScrollbar").value);
	}

	[Fact]
	public void Map_locks_controls_and_closes_on_a_tap_or_escape()
	{
		Boot();
		Briefing(1);
		// Skip ends the briefing first, so the map lock can be seen on its own.
		Do("GHQ Skip", "Canvas ShowMap true");
		Assert.True(Shown("Map") && !Shown("PlayDialog"));
		Assert.True(InputControl.lockControls);
		Do("key Mouse0");
		Assert.True(!Shown("Map") && Shown("PlayDialog"));
		Assert.False(InputControl.lockControls);
		// Escape while the map is open only closes it, leaving the status at Resume. The next
		// Escape pauses.
		Do("Canvas ShowMap true", "key Escape");
		Assert.False(Shown("Map"));
		Assert.Equal(GameStatus.Resume, Status);
		Do("key Escape");
		Assert.True(Shown("PauseDialog"));
	}

	[Fact]
	public void Restart_reloads_the_level_with_time_running()
	{
		Boot();
		Briefing(1);
		// Restart from pause reloads the level at its intro, with the time scale back at 1.
		Do("Canvas Pause", "Canvas Restart", "wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.True(Shown("Intro"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Menu_from_a_level_opens_the_level_map_or_the_home_view()
	{
		Boot();
		Briefing(1);
		// GotoMenu true opens the level map. The false call below opens the home view.
		Do("Canvas Pause", "Canvas GotoMenu true", "wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Shown("MapView") && !Shown("LiveView"));
		Assert.Equal(1, Time.timeScale);
		Do("Canvas MapPlay_click", "wait 1", "Canvas Pause", "Canvas GotoMenu false", "wait 1");
		Assert.True(Shown("LiveView") && !Shown("MapView"));
	}

	[Fact]
	public void Mission_complete_when_all_enemies_are_destroyed()
	{
		Boot();
		Briefing(1);
		// With one enemy left the game keeps playing. Destroying the last one clears the mission.
		Do("destroy Enemy1", "wait 0.2");
		Assert.Equal(GameStatus.Playing, Status);
		Assert.Contains("HQ ShowInstruction mission_complete", Do("destroy Enemy2", "wait 0.2"));
		Assert.Equal(GameStatus.Clear, Status);
		// The level number is shown with a leading space. The saved progress becomes 1.
		Assert.Equal(" 1", Get<Text>("CompleteMission").text);
		Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
		Assert.False(Shown("ClearDialog"));
		// The clear dialog appears only after about three seconds and then stops time.
		Do("wait 3.1");
		Assert.True(Shown("ClearDialog"));
		Assert.Equal(0, Time.timeScale);
		Do("Canvas GotoMenu true", "wait 1");
		// Back on the map, level 2 is now current.
		Assert.Equal("current2", Get<Image>("Level2").sprite.name);
	}

	[Fact]
	public void Mission_failed_shows_the_scores_later()
	{
		Boot();
		Briefing(1);
		// Once failed, Pause no longer opens its dialog.
		Do("LevelControl GameStatusChange Failed", "Canvas Pause");
		Assert.False(Shown("PauseDialog"));
		Assert.Equal(" 1", Get<Text>("FailedMission").text);
		// Accuracy text must be a two-digit percentage from 50 to 89.
		Assert.Matches(@"^[5-8]\d %$", Get<Text>("FailedAccuracy").text);
		Assert.False(Shown("FailedDialog"));
		Do("wait 3.1");
		Assert.True(Shown("FailedDialog"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Player_death_puts_a_parent_over_the_camera_rig()
	{
		Boot();
		Briefing(1);
		Do("LevelControl PlayerIsDead");
		// On death the player is reparented under Camera Parent, and its animator and the camera's
		// motion blur turn on.
		Assert.Equal("Camera Parent", Obj("Player").transform.parent.name);
		Assert.True(Get<Animator>("Player").enabled);
		Assert.True(Get<MotionBlur>("MainCamera").enabled);
	}

	[Fact]
	public void Joystick_moves_the_player_inverted_unless_controls_are_locked()
	{
		Boot();
		Briefing(1);
		// During the briefing the controls are locked, so the stick leaves moveX at 0.
		Do("stick 0.5 1");
		Assert.Equal(0, Get<InputControl>("Player").moveX);
		Do("GHQ Skip", "stick 0.5 1");
		// After Skip the horizontal axis comes through negated (0.5 to -0.5), while the vertical
		// axis comes through unchanged.
		Assert.Equal(-0.5f, Get<InputControl>("Player").moveX);
		Assert.Equal(1, Get<InputControl>("Player").moveY);
	}

	[Fact]
	public void Climb_button_raises_the_climb_flag()
	{
		Boot();
		Level(1);
		Do("Canvas ClimbNow");
		// climbNow is static. Boot resets it, so only this button can have set it.
		Assert.True(CameraClimber.climbNow);
	}

	[Fact]
	public void Ads_are_asked_for_by_panel_and_dialog()
	{
		Boot();
		// Each screen prints its own ad request: splash end, quit panel, level map, and pause and
		// resume in a level.
		Assert.Contains("Ad: ShowInterstitail", Do("wait 1"));
		Assert.Contains("Ad: showHeyzapUnity", Do("key Escape"));
		string map = Do("Canvas MenuQuitNo_click", "Canvas MenuStartButton_Click");
		Assert.Contains("Ad: showUnityAdmob", map);
		Assert.Contains("Ad: ShowUnityADS", map);
		Do("Canvas MapPlay_click", "wait 1");
		Assert.Contains("Ad: showUnityHeyzap", Do("Canvas Pause"));
		Assert.Contains("Ad: showUnityAdmob", Do("Canvas Resume"));
	}
}
