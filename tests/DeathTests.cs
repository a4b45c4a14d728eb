/*
 * Drives the game through PlayTest's Launch, StartRun and Press, then checks how a run ends by
 * reading windows, GlobalData, PlayerPrefs and the captured log. Each test kills the character in
 * one of two ways: against a wall whose place the chosen seed fixes, or by drowning on a platform
 * set to sink. It then follows the revive offer down one branch: no offer, a revive by ad, no ad
 * loaded, a timeout, or a skip.
 */
using UnityEngine;
using Xunit;

public class DeathTests : PlayTest
{
	/// <summary>Jumps to 12 on a fast-sinking platform and waits until the revive offer is due.</summary>
	void DrownAtTwelve()
	{
		// A tap moves the character 3 along x, so three taps reach 9, and the fourth lands on the
		// platform at 12 after it has been set to sink.
		StartRun();
		for (int i = 0; i < 3; i++)
			Press("JumpGo");
		Platform(12).SinkFG_Checker(true);
		Press("JumpGo");
		Press("wait 5");
	}

	[Fact]
	public void AWallMidJumpKillsAndAnEarlyDeathIsFinalAtOnce()
	{
		// Wall A stands before the platform at 3.
		Launch(1, seed: 4);
		StartRun();
		Press("JumpGo");
		Assert.Equal(1, Count("Sound: MonDamage"));
		Assert.Equal(1, Count("Vibrate"));
		Assert.NotEqual(0, Character.position.z);
		Assert.Equal("Dead0", CharSetCtrl.Instance.Item_Character[0].GetComponent<Renderer>().material.mainTexture.name);

		Press("wait 2");
		Assert.True(UI.ResultWinB.activeSelf);
		Assert.False(UI.ReviveWin.activeSelf);
		// Die logs its argument plus one (Die(4) logs "Die 5" in LobbyTests), so this death was
		// reported as Die(1).
		Assert.Equal(1, Count("GamePlay Die 2"));
		Assert.Equal(1, GlobalData.dieCount);
	}

	[Fact]
	public void ReviveByAdCountsDownAndResumesFromTheTargetPlatform()
	{
		// The first wall stands before the platform at 12.
		Launch(1, seed: 47);
		StartRun();
		for (int i = 0; i < 4; i++)
			Press("JumpGo");
		Press("wait 2");
		Assert.True(UI.ReviveWin.activeSelf);

		Press("Revive");
		// The revive puts the character back on the platform at 12, at the 1.55 landing height,
		// with the camera's x on it too.
		Assert.Equal("(12.00, 1.55, 0.00)", Character.position.ToString());
		Assert.Equal(12, MoveCamera.Instance.transform.position.x);
		Assert.Equal("Idle0", CharSetCtrl.Instance.Item_Character[0].GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal("2", UI.ReadyCounter.text);
		Assert.Equal("2", UI.ReviveReadyCounter.text);
		Press("wait 2");
		Assert.True(GlobalData.PlayGameBool);

		// A second death in the same run is final.
		Platform(15).SinkFG_Checker(true);
		Press("JumpGo");
		Assert.Equal(15, GlobalData.CurCharPos);
		Press("wait 6");
		Assert.False(UI.ReviveWin.activeSelf);
		Assert.True(UI.ResultWinB.activeSelf);
	}

	[Fact]
	public void AWaterDeathEndsFeverAndReviveComesOnePlatformFurther()
	{
		Launch();
		// Fever is on before the run so the test can show that drowning ends it. After a water
		// death at 12 the revive lands at 15, while the wall death before 12 above revives at 12.
		FeverCtrl.Instance.FeverOn();
		DrownAtTwelve();
		Assert.Equal(1, Count("Sound: WaterFallen"));
		Assert.False(GlobalData.isFeverOn);
		Assert.True(UI.ReviveWin.activeSelf);
		Press("Revive");
		Assert.Equal("(15.00, 1.55, 0.00)", Character.position.ToString());
	}

	[Fact]
	public void WithNoVideoLoadedReviveOpensThePopupAndOkEndsTheRun()
	{
		Launch();
		Press("Video_Show");
		DrownAtTwelve();
		Press("Revive");
		Assert.True(UI.PopUpWin.activeSelf);
		Assert.StartsWith("NO AVAILABLE ADS", UI.popUpTxt.text);
		Press("PopUpWinClose");
		Assert.False(UI.PopUpWin.activeSelf);
		Assert.True(UI.ResultWinB.activeSelf);
		Assert.Equal(1, GlobalData.dieCount);
	}

	[Fact]
	public void AnOfferThatRunsOutShowsTheResultAndTheNextRunOffersAgain()
	{
		Launch();
		DrownAtTwelve();
		Press("wait 3");
		Assert.True(UI.ReviveFill.fillAmount >= 1);
		Assert.False(UI.ReviveWin.activeSelf);
		Assert.True(UI.ResultWinB.activeSelf);

		Press("RetryGo");
		DrownAtTwelve();
		Assert.True(UI.ReviveWin.activeSelf);
	}

	[Fact]
	public void GameOverSavesTheScoresAndEveryThirdDeathShowsAnInterstitial()
	{
		Launch();
		int total = 0, best = 0;
		foreach (string leave in new[] { "RetryGo", "RetryGo", "LobbyGoByDie" })
		{
			UICtrl before = UI;
			DrownAtTwelve();
			int score = int.Parse(ScoreCtrl.Instance.ScoreTxt.text);
			total += score;
			best = System.Math.Max(best, score);
			Press("ReviveSkip");
			Assert.Equal(best.ToString(), ScoreCtrl.Instance.BestScoreTxt.text);
			Press(leave);
			Assert.NotSame(before, UI);
			Assert.True(UI.StartWin.activeSelf);
		}
		Assert.Equal(3, GlobalData.dieCount);
		Assert.Equal(1, Count("ADx: Interstitial shown"));
		Assert.Equal(total, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal(best, PlayerPrefs.GetInt("BestScore"));
	}
}
