/*
 * Lines up the platform props at MoveDist spacing from x 0, and can restart every active prop's
 * animation at a random point.
 */
using UnityEngine;

public class GimmickCtrl : MonoBehaviour
{
	public GameObject[] GimmickProp;
	int SetCount;
	Vector3 ThisPosition;

	public void Start()
	{
		GroundSetting();
	}

	public void GroundSetting()
	{
		SetCount = GimmickProp.Length;

		for (int i = 0; i < SetCount; i++)
		{
			GimmickProp[i].SetActive(true);
			GimmickProp[i].transform.position = new Vector3(i * GlobalData.MoveDist, 0, 0);
		}
	}

	public void PlayAllPropAnimation()
	{
		// SetCount is only set in GroundSetting, so this does nothing until Start has run.
		for (int i = 0; i < SetCount; i++)
		{
			if(GimmickProp[i].activeSelf)
			{
				GimmickProp[i].GetComponent<GimmickMoveCtrl>().PlayRandomNormalizedTimeAnimation();
			}
		}
	}
}
