using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the run's score and the stage progress bar; a full bar clears the stage and raises the
/// saved stage level.
/// </summary>
public class ScoreCtrl : Singleton<ScoreCtrl>
{
	public Text ScoreTxt;
	public Text BestScoreTxt;
	public Image StageProgressBar;
	public Animator StageProgressBarAnim;
	public int StageStepNum;

	int Score;
	int StepCount;

	void Start()
	{
		BestScoreTxt.text = PlayerPrefs.GetInt("BestScore").ToString();
	}

	public void ScoreCheck(int AddScore)
	{
		Score += AddScore;
		ScoreTxt.text = Score.ToString();
	}

	public void BarCheck(int AddStep)
	{
		StepCount += AddStep;
		StageProgressBar.fillAmount = (float)StepCount / StageStepNum;

		// The colour blend is prepared from the level before it goes up; play goes on, and the
		// slots recycled after this read the new level.
		if (StepCount >= StageStepNum)
		{
			int StageLv = PlayerPrefs.GetInt("StageLv");
			TapjoyEvent.StageClear(StageLv);
			StageColorCtrl.Instance.ColorSet();
			GlobalData.IsChangeColor = true;
			PlayerPrefs.SetInt("StageLv", StageLv + 1);
			PlayerPrefs.Save();

			StepCount = 0;
			StageProgressBar.fillAmount = 0;
		}
	}

	// 0 at the start of a run, 1 at game over.
	public void StageProgressBarAnimSet(int State)
	{
		StageProgressBarAnim.SetInteger("State", State);
	}

	public void TotalScoreCheck()
	{
		int BestScore = PlayerPrefs.GetInt("BestScore");
		if (Score > BestScore)
		{
			BestScore = Score;
		}

		PlayerPrefs.SetInt("BestScore", BestScore);
		PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + Score);
		PlayerPrefs.Save();

		BestScoreTxt.text = BestScore.ToString();
	}
}
