/*
 * Moves a ground piece MoveDist ahead once the character is CheckDist past it. Each time, it shows
 * the one scenery set that matches the saved stage level.
 */
using UnityEngine;

public class GroundBaseMoveCtrl : MonoBehaviour
{
	public Transform charPos;
	public int CheckDist;
	public float MoveDist;

	public GameObject[] SetStageSet;

	int StageLv;
	int StartLv;

	void Start()
	{
		SetStageSetGo();
	}

	void SetStageSetGo()
	{
		StageLv = PlayerPrefs.GetInt("StageLv");

		for (int i = 0; i < SetStageSet.Length; i++)
		{
			SetStageSet[i].SetActive(false);
		}

		// Levels 0–7, 8–15, 16–23 and 24–31 use sets 0 to 3, and levels 32–39 use set 0. From
		// level 40 the set is the level modulo the set count, so level 41 with 4 sets gives set 1.
		// At least four sets are needed.
		if (StageLv < 8)
		{
			StartLv = 0;
		}

		if (8 <= StageLv && StageLv < 16)
		{
			StartLv = 1;
		}

		if (16 <= StageLv && StageLv < 24)
		{
			StartLv = 2;
		}

		if (24 <= StageLv && StageLv < 32)
		{
			StartLv = 3;
		}

		if (32 <= StageLv && StageLv < 40)
		{
			StartLv = 0;
		}

		if (40 <= StageLv)
		{
			StartLv = StageLv % SetStageSet.Length;
		}

		SetStageSet[StartLv].SetActive(true);
	}

	void Update()
	{
		DistCheck();
	}

	void DistCheck()
	{
		float Value = charPos.transform.position.x - gameObject.transform.localPosition.x;
		int DistValue = (int)Mathf.Round(Value);

		if (DistValue >= CheckDist)
		{
			SetPos();
		}
	}

	void SetPos()
	{
		transform.localPosition = new Vector3(gameObject.transform.localPosition.x + MoveDist, 0, 0);
		SetStageSetGo();
	}
}
