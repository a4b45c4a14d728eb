using UnityEngine;

/// <summary>
/// Runs fever, in which walls break instead of killing, for FeverTime seconds.
/// </summary>
public class FeverCtrl : Singleton<FeverCtrl>
{
	public GameObject FX_Fever;
	public float FeverTime;

	float FeverCount;

	void Update()
	{
		if (GlobalData.isFeverOn)
		{
			FeverCount += Time.deltaTime;
			if (FeverCount >= FeverTime)
			{
				FeverOff();
			}
		}
	}

	public void FeverOn()
	{
		GlobalData.isFeverOn = true;
		FeverCount = 0;
		FX_Fever.SetActive(true);
		SoundMgr.instance.PlaySound("Fever");
	}

	// Also called at every death. Clearing IsFeverItemSet lets the rows place the next fever item.
	public void FeverOff()
	{
		GlobalData.isFeverOn = false;
		GlobalData.IsFeverItemSet = false;
		FX_Fever.SetActive(false);
	}
}
