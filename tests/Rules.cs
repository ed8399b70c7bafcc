/*
 * Checks the guards behind the jobs. Status changes are refused on a repeat, while locked and
 * after a restart. Result dialogs wait for running time. Saved progress only rises. Skip undoes
 * the briefing, and a later level's briefing can be skipped.
 */
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class Rules : Play
{
	[Fact]
	public void Status_change_is_refused_on_a_repeat_while_locked_and_while_a_load_is_pending()
	{
		Boot();
		Briefing(1);
		Do("Canvas Pause");
		// Pausing while already paused prints no second Game Pause.
		Assert.DoesNotContain("Game Pause", Do("LevelControl GameStatusChange Pause"));
		LevelControl.Instance.locked = true;
		Do("Canvas Resume");
		// While locked, Resume leaves the pause dialog open.
		Assert.True(Shown("PauseDialog"));
		LevelControl.Instance.locked = false;
		Do("Canvas Restart");
		// After Restart, Pause is refused until the load finishes.
		Assert.DoesNotContain("Game Pause", Do("Canvas Pause"));
	}

	[Fact]
	public void Result_dialog_waits_for_running_time_and_resume_restores_the_paused_time_scale()
	{
		Boot();
		Briefing(1);
		// Five seconds at time scale 0 do not bring up the failed dialog.
		Do("Canvas Pause", "LevelControl GameStatusChange Failed", "wait 5");
		Assert.False(Shown("FailedDialog"));
		Do("Canvas ShowMap true", "key Mouse0");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Player_in_the_trigger_completes_the_mission_and_progress_is_never_lowered()
	{
		Boot("currentLevel=3");
		Level(2);
		Do("Mission OnTriggerEnter Player");
		Assert.Equal(GameStatus.Clear, Status);
		// Clearing level 2 keeps the saved 3 rather than lowering it.
		Assert.Equal(3, PlayerPrefs.GetInt("currentLevel"));
	}

	[Fact]
	public void Skip_undoes_the_briefing_at_once()
	{
		Boot();
		Briefing(1);
		string skip = Do("GHQ Skip");
		Assert.Contains("sniperShow False", skip);
		Assert.Contains("HQ StopInstructions", skip);
		Assert.False(Get<Camera>("SniperCamera").enabled);
		Assert.False(InputControl.lockControls);
		Assert.Equal(GameStatus.Resume, Status);
		Assert.False(Shown("SkipButton"));
		// After Skip the show never starts, even past its usual 27 seconds.
		Assert.DoesNotContain("sniperShow True", Do("wait 28"));
	}

	[Fact]
	public void Briefing_of_a_later_level_can_be_skipped_after_a_watched_show()
	{
		Boot("currentLevel=1");
		Briefing(1);
		Do("SniperCamera sniperShowEnded", "Canvas GotoMenu true");
		Briefing(2);
		Assert.True(Shown("SkipButton"));
	}
}
