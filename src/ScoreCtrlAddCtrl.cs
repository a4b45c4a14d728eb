using UnityEngine.UI;

/// <summary>
/// Shows how long the last step took: the StopWatch's play time since the previous landing.
/// </summary>
public class ScoreCtrlAddCtrl : Singleton<ScoreCtrlAddCtrl>
{
	public Text StepTimeTxt;

	float LastTime;

	public void StepTimeGet()
	{
		float CurTime = StopWatch.Instance.PlayTime;
		StepTimeTxt.text = (CurTime - LastTime).ToString("F2");
		LastTime = CurTime;
	}
}
