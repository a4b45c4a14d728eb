/*
 * Plays runs to check movement and scoring: the start delay and tutorial, the jump arc and
 * landing, the recycling of slots and ground blocks, which monster kinds each stage level allows,
 * point rings, the fever item, platform types and clearing a stage. GroundCollCheck methods such
 * as SinkG_Checker are called straight on a platform to set its type before a jump. Host.Run and
 * Host.Frame advance time where a test needs finer steps than Press gives.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : PlayTest
{
	[Fact]
	public void StartingARunShowsTheTutorialAndTurnsPlayOnAfterOneSecond()
	{
		Launch();
		UI.GameStartReady();
		Host.Run(0.5f);
		// Half a second after GameStartReady, play is not yet on, so this tap leaves x at 0 and
		// the tutorial open; the next tap makes the first jump.
		Press("JumpGo");
		Assert.Equal(0, Character.position.x);
		Assert.True(UI.TutorialWin.activeSelf);
		Assert.False(UI.StartWin.activeSelf || UI.SettingWinA.activeSelf);
		Assert.Equal(1, Count("Funnel TapToStart"));
		Assert.Equal(1, Count("Funnel Stage1Start"));

		Press("JumpGo");
		Assert.Equal(3, Character.position.x);
		Assert.False(UI.TutorialWin.activeSelf);
		Assert.InRange(StopWatch.Instance.PlayTime, 2.4f, 2.6f);
	}

	[Fact]
	public void ATapJumpsAlongTheArcOntoTheNextPlatform()
	{
		Launch();
		StartRun();
		Character.gameObject.SendMessage("JumpGo", null, SendMessageOptions.DontRequireReceiver);
		Host.Run(0.25f);
		Assert.InRange(Character.position.x, 1.4f, 1.6f);
		// A quarter second in, x is about halfway to 3 while y stands above the 1.55 landing
		// height, so the jump follows an arc.
		Assert.InRange(Character.position.y, 2.5f, 2.7f);

		Host.Run(0.75f);
		Assert.Equal("(3.00, 1.55, 0.00)", Character.position.ToString());
		Assert.Same(Platform(3).transform, Character.parent);
		Assert.Equal(1, Count("Sound: Jump"));
		Assert.Equal(2, Count("Sound: Landing"));
		// The start platform counted at launch, this one now.
		Assert.Equal(0.2f, ScoreCtrl.Instance.StageProgressBar.fillAmount);
		Assert.Equal("1.50", ScoreCtrlAddCtrl.Instance.StepTimeTxt.text);
	}

	[Fact]
	public void SlotsAndGroundBlocksBehindTheCharacterMoveAhead()
	{
		Launch(8);
		GroundBaseMoveCtrl block = GameObject.Find("GroundBase0").GetComponent<GroundBaseMoveCtrl>();
		Assert.Equal(new[] { false, true, false, false }, block.SetStageSet.Select(set => set.activeSelf));
		StartRun();
		for (int i = 0; i < 3; i++)
			Press("JumpGo");
		// The five slots stand 3 apart; once the character is at 9, the slot that stood at 0 has
		// moved ahead to 15.
		Assert.Equal(new[] { 3f, 6, 9, 12, 15 }, UI.GimmickCtrl.GetComponent<GimmickCtrl>().GimmickProp.Select(slot => slot.transform.position.x).OrderBy(x => x));

		Character.position = new Vector3(45, 1.55f, 0);
		Host.Frame();
		Assert.Equal(90, block.transform.position.x);
	}

	[Fact]
	public void MonsterKindsUnlockByStageLevel()
	{
		foreach ((int level, string kinds) in new[] { (4, ""), (1, "A"), (5, "AB"), (17, "ABCFish"), (41, "ABCDEFish") })
		{
			SortedSet<string> seen = new SortedSet<string>(System.StringComparer.Ordinal);
			for (int seed = 1; seed <= 20; seed++)
			{
				Launch(level, seed);
				foreach (GimmickMoveCtrl slot in UI.GimmickCtrl.GetComponent<GimmickCtrl>().GimmickProp.Select(s => s.GetComponent<GimmickMoveCtrl>()))
					foreach (GameObject wall in new[] { slot.MonFish, slot.MonWallA, slot.MonWallB, slot.MonWallC, slot.MonWallD, slot.MonWallE }.Where(w => w.activeSelf))
						seen.Add(wall.name.Replace("MonWall", "").Replace("Mon", ""));
			}
			Assert.Equal(kinds, string.Concat(seen));
		}
	}

	[Fact]
	public void APointRingInTheJumpPathGivesOnePoint()
	{
		Launch(0, seed: 1);
		StartRun();
		GameObject ring = Slot(3).PointRing;
		Assert.True(ring.activeSelf);
		Press("JumpGo");
		Assert.Equal("1", ScoreCtrl.Instance.ScoreTxt.text);
		Assert.Equal(1, Count("Sound: Point"));
		Assert.False(ring.activeSelf);
	}

	[Fact]
	public void TheFeverItemBreaksWallsForThreePointsUntilFeverTime()
	{
		// The fever item and wall A stand before the platform at 3.
		Launch(1, seed: 7);
		StartRun();
		GimmickMoveCtrl slot = Slot(3);
		Assert.True(slot.Fever.activeSelf && slot.MonWallA.activeSelf);
		Press("JumpGo");
		Assert.True(GlobalData.isFeverOn);
		Assert.Equal(3, Character.position.x);
		Assert.False(slot.MonSetA.GetComponent<FeverDestroy>().Mesh.activeSelf);
		Assert.Equal("3", ScoreCtrl.Instance.ScoreTxt.text);
		Assert.Equal(1.2f, Time.timeScale);

		Press("wait 4");
		Assert.False(GlobalData.isFeverOn || GlobalData.IsFeverItemSet);
	}

	[Fact]
	public void PlatformTypesSetTheTextureAndASinkingPlatformSinksAfterOneSecond()
	{
		Launch();
		StartRun();
		GroundCollCheck ground = Platform(3);
		Renderer mesh = ground.GroundMesh.GetComponent<Renderer>();
		ground.MoveHG_Checker(true);
		Assert.Same(ground.MoveHGTex, mesh.material.mainTexture);
		ground.MoveVG_Checker(true);
		// With both moving flags set, the texture stays the horizontal one; only clearing both
		// brings back the normal texture.
		Assert.Same(ground.MoveHGTex, mesh.material.mainTexture);
		ground.MoveHG_Checker(false);
		ground.MoveVG_Checker(false);
		Assert.Same(ground.NormalGTex, mesh.material.mainTexture);
		ground.SafeGroundChecker(true);
		Assert.Same(ground.SafeGTex, mesh.material.mainTexture);
		Assert.Equal(-20, ground.transform.localPosition.y);
		ground.SafeGroundChecker(false);
		ground.SinkG_Checker(true);
		Assert.Same(ground.SinkGTex, mesh.material.mainTexture);

		Press("JumpGo");
		Press("wait 1");
		// One second after the landing, the sinking platform is about 0.2 down, and it comes to
		// rest 3 down.
		Assert.InRange(ground.transform.position.y, -0.3f, -0.1f);
		Press("wait 10");
		Assert.InRange(ground.transform.position.y, -3.01f, -3);
	}

	[Fact]
	public void LandingOnASafePlatformOffTheStartIsTheGoal()
	{
		Launch();
		StartRun();
		Platform(3).SafeGroundChecker(true);
		Platform(3).SinkG_Checker(false);
		Press("JumpGo");
		Assert.True(GlobalData.IsGoalIn);
	}

	[Fact]
	public void AFullProgressBarClearsTheStageAndTheNextRowsUseTheNewLevel()
	{
		Launch();
		StartRun();
		for (int i = 0; i < 9; i++)
			Press("JumpGo");
		Assert.Equal(1, PlayerPrefs.GetInt("StageLv"));
		Assert.Equal(1, Count("Funnel Stage1Clear"));
		Assert.Equal(0, ScoreCtrl.Instance.StageProgressBar.fillAmount);

		StageColorCtrl colors = StageColorCtrl.Instance;
		Press("wait 2");
		Assert.Equal(colors.Water_Color[1], colors.Water_M.color);

		Press("JumpGo");
		// Rows laid out after the clear use level 1, so the slot at 36 gets wall A as in level 1
		// runs.
		Assert.True(Slot(36).MonWallA.activeSelf);
	}
}
