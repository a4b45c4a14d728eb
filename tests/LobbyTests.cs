/*
 * Checks the lobby side of the game and the analytics wrapper. It covers what a launch writes to
 * PlayerPrefs and the log, the colours and walls a saved stage level sets up, the character select
 * window, the settings and test buttons, and when TapjoyEvent drops funnel events. Count reads the
 * captured log, which keeps growing across every launch within one test.
 */
using TapjoyUnity;
using UnityEngine;
using Xunit;

public class LobbyTests : PlayTest
{
	[Fact]
	public void LaunchOpensTheLobbyLoadsAdsAndSendsAppLaunchOncePerInstall()
	{
		Game.Launch();
		// Game.Launch is called without the Launch helper, so no VersionNum is saved yet and this
		// counts as a fresh install: the lobby opens, and VersionNum 2 and Character0 are written.
		Assert.Contains("| StartWin PlayWin SettingWinA ReadyCounter BestScore TestCloseBtn | Score 0, StepTime 0.00, BestScoreTxt 0", Game.Screen());
		Assert.Equal(2, PlayerPrefs.GetInt("VersionNum"));
		Assert.Equal(1, PlayerPrefs.GetInt("Character0"));
		Assert.Equal(1, Count("ADx: Banner shown"));
		Assert.Equal(1, Count("ADx: Interstitial loaded"));
		Assert.Equal(1, Count("ADx: RewardedVideo loaded"));
		Assert.Equal(1, Count("Funnel AppLaunch"));

		Game.Launch();
		Assert.Equal(1, Count("Funnel AppLaunch"));

		// Prefs of another version are wiped, and the install counts as new.
		PlayerPrefs.SetInt("VersionNum", 1);
		Game.Launch();
		Assert.Equal(2, Count("Funnel AppLaunch"));
	}

	[Fact]
	public void TheSavedStageLevelSetsTheWaterColours()
	{
		Launch(9);
		StageColorCtrl colors = StageColorCtrl.Instance;
		Assert.Equal(colors.WaterF_Color[1], colors.WaterF_M.color);
		Assert.Equal(colors.Water_Color[1], colors.Water_M.color);
		Assert.Equal(colors.WaterB_Color[1], colors.WaterB_M.color);
	}

	[Fact]
	public void CharacterSelectShowsOnlyItsWindowAndTheSelectedCharacter()
	{
		PlayerPrefs.SetInt("SelectCharacter", 1);
		// Wall A stands before the platform at 3.
		Launch(1, seed: 4);
		GameObject[] models = CharSetCtrl.Instance.Item_Character;
		Assert.False(models[0].activeSelf);
		Assert.True(models[1].activeSelf);

		Press("CharSelectGo");
		Assert.Contains("| CharSelectWin ReadyCounter BestScore TestCloseBtn |", Game.Screen());
		Assert.False(UI.GimmickCtrl.activeSelf);
		Press("CharSelectClose");
		Assert.True(UI.StartWin.activeSelf && UI.GimmickCtrl.activeSelf);

		StartRun();
		Press("JumpGo");
		Assert.Equal("Dead1", models[1].GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void WallVolumeFallsWithDistanceWhilePlayIsOff()
	{
		// Wall A stands before every platform: at 1.5, 4.5, 7.5 and 10.5.
		Launch(1, seed: 164);
		AudioSource Wall(float x) => Slot(x + 1.5f).MonWallA.GetComponent<AudioSource>();
		Assert.Equal(1, Wall(1.5f).volume);
		// The last argument rounds both values to three decimals before comparing them. These
		// volumes hold while play is off; one frame after the run starts, the wall at 4.5 drops to
		// 0.
		Assert.Equal(0.4417f, Wall(4.5f).volume, 3);
		Assert.Equal(0.1917f, Wall(7.5f).volume, 3);
		Assert.Equal(0, Wall(10.5f).volume);

		StartRun();
		Host.Frame();
		Assert.Equal(0, Wall(4.5f).volume);
	}

	[Fact]
	public void SettingsAndTestButtons()
	{
		Launch(1, seed: 4);
		Press("ResetAll");
		Assert.Equal(0, PlayerPrefs.GetInt("StageLv"));
		Assert.Equal(2, PlayerPrefs.GetInt("VersionNum"));

		Press("TestWinOpen");
		Assert.True(UI.TestOpenBtn.activeSelf && UI.TestAnim.activeSelf);
		Assert.False(UI.TestCloseBtn.activeSelf);
		// Closing a popup opened outside a run leaves the result window shut, unlike the no-ads
		// popup in DeathTests, which ends the run.
		UI.PopUpWinOpen("HELLO");
		Press("PopUpWinClose");
		Assert.False(UI.PopUpWin.activeSelf || UI.ResultWinB.activeSelf);

		Press("Video_Show");
		Press("Video_Show");
		Assert.Equal(1, Count("UICtrl::OnFinishedRewardedVideo() - "));
		Assert.Equal(1, Count("ADx: no RewardedVideo loaded"));

		// VIBRATE 1 is vibration off; wall A stands before the platform at 3.
		PlayerPrefs.SetInt("VIBRATE", 1);
		StartRun();
		Press("JumpGo");
		Assert.Equal(1, Count("Sound: MonDamage"));
		Assert.Equal(0, Count("Vibrate"));

		Press("QuitGameGo");
		Assert.True(Host.Quit);
	}

	[Fact]
	public void AnalyticsEventsAreDroppedUntilConnectedAndStageStartIsNotRepeated()
	{
		TapjoyEvent.Init();
		TapjoyEvent.StageStart(0);
		Assert.Equal(1, Count("StageStart() - Not connected to Tapjoy"));
		Tapjoy.Connect();
		TapjoyEvent.StageStart(0);
		TapjoyEvent.StageStart(0);
		TapjoyEvent.StageStart(1);
		// StageStart drops only a repeat of the stage just sent: the second 0 is dropped, but 0
		// after 1 logs Stage1Start again. Each logged stage number is the argument plus one.
		TapjoyEvent.StageStart(0);
		Assert.Equal(2, Count("Funnel Stage1Start"));
		Assert.Equal(1, Count("Funnel Stage2Start"));
		TapjoyEvent.Die(4);
		Assert.Equal(1, Count("GamePlay Die 5"));
	}
}
