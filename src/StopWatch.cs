using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts and shows the play time while it runs.
/// </summary>
public class StopWatch : Singleton<StopWatch>
{
	public Text TimeTxt;
	public float PlayTime;

	bool IsRun = false;

	void Update()
	{
		if (IsRun)
		{
			PlayTime += Time.deltaTime;
			TimeTxt.text = PlayTime.ToString("F2");
		}
	}

	public void GoTime()
	{
		IsRun = true;
	}

	public void PauseTime()
	{
		IsRun = false;
	}
}
