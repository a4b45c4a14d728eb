/*
 * Spaces the ground props SetDist apart along x from 0 in Awake, before any Start runs.
 */
using UnityEngine;

public class GroundBaseCtrl : MonoBehaviour
{
	public GameObject[] GroundProp;
	int SetCount;

	public float SetDist;

	Vector3 ThisPosition;

	void Awake()
	{
		GroundSetting();
	}

	public void GroundSetting()
	{
		SetCount = GroundProp.Length;

		for (int i = 0; i < SetCount; i++)
		{
			GroundProp[i].SetActive(true);
			GroundProp[i].transform.position = new Vector3(i * SetDist, 0, 0);
		}
	}
}
