/*
 * Recycles one platform segment and rolls what stands on it. Every frame it measures how far the
 * character is past the segment. At 2.5 MoveDist it jumps the segment 5 MoveDist ahead, resets its
 * ground check and rerolls. The reroll reads the stage level, builds weights for an empty segment
 * and five monster kinds from GlobalData tables, and picks one by a weighted random draw. It then
 * restores that monster's breakable parts and places either a point ring or a single fever item.
 */
using UnityEngine;

public class GimmickMoveCtrl : MonoBehaviour
{
	public Transform CharPos;

	int _MaxGimmickTypeNum;
	public GameObject PointRing;
	public GameObject Fever;
	/// <summary>
	/// Range of the item roll; ItemSetting reads it.
	/// </summary>
	private int CurPoint_Per = 8;
	public int Point_Per;
	FeverCollCheck _FeverCollCheck;
	PointCollCheck _PointCollCheck;

	public GameObject MonFish;
	public GameObject MonWallA;
	public GameObject MonWallB;
	public GameObject MonWallC;
	public GameObject MonWallD;
	public GameObject MonWallE;
	Animator _animator;

	int _CheckDist;
	int _MoveDist;
	int _NoneMon;

	public GameObject MonSetFish;
	public GameObject MonSetA;
	public GameObject MonSetB;
	public GameObject MonSetC;
	public GameObject MonSetD;
	public GameObject MonSetE;
	public GameObject MonSetF;
	public GameObject MonSetG;
	public GameObject MonSetH;
	public GameObject MonSetI;
	public GameObject MonSetJ;

	FeverDestroy _FeverDestroyFish;
	FeverDestroy _FeverDestroyA;
	FeverDestroy _FeverDestroyB;
	FeverDestroy _FeverDestroyC;
	FeverDestroy _FeverDestroyD;
	FeverDestroy _FeverDestroyE;
	FeverDestroy _FeverDestroyF;
	FeverDestroy _FeverDestroyG;
	FeverDestroy _FeverDestroyH;
	FeverDestroy _FeverDestroyI;
	FeverDestroy _FeverDestroyJ;

	int StageLv;
	int _CurStageLv;
	int MaxStageNum;
	/// <summary>
	/// The x of this segment after its last move; it is 0 until the first SetPos.
	/// </summary>
	int NextDist;

	void Start()
	{
		_FeverCollCheck = Fever.GetComponent<FeverCollCheck>();
		_PointCollCheck = PointRing.GetComponent<PointCollCheck>();

		_FeverDestroyFish = MonSetFish.GetComponent<FeverDestroy>();
		_FeverDestroyA = MonSetA.GetComponent<FeverDestroy>();
		_FeverDestroyB = MonSetB.GetComponent<FeverDestroy>();
		_FeverDestroyC = MonSetC.GetComponent<FeverDestroy>();
		_FeverDestroyD = MonSetD.GetComponent<FeverDestroy>();
		_FeverDestroyE = MonSetE.GetComponent<FeverDestroy>();
		_FeverDestroyF = MonSetF.GetComponent<FeverDestroy>();
		_FeverDestroyG = MonSetG.GetComponent<FeverDestroy>();
		_FeverDestroyH = MonSetH.GetComponent<FeverDestroy>();
		_FeverDestroyI = MonSetI.GetComponent<FeverDestroy>();
		_FeverDestroyJ = MonSetJ.GetComponent<FeverDestroy>();

		MaxStageNum = GlobalData.StageLength;

		_MoveDist = GlobalData.MoveDist;
		_CheckDist = _MoveDist * 2;


		GimmickBoxSet();
	}

	void Update()
	{
		DistCheck();
	}

	void DistCheck()
	{
		float Value = CharPos.transform.position.x - gameObject.transform.localPosition.x;
		int DistValue = (int)Mathf.Round(Value);

		// With MoveDist 4, _CheckDist is 8, so the segment moves once the character is 10 or more
		// units past it.
		if (DistValue >= _CheckDist * 1.25f)
		{
			SetPos();
		}
	}

	void SetPos()
	{
		transform.localPosition = new Vector3(gameObject.transform.localPosition.x + (5 * _MoveDist), 0, 0);
		NextDist = (int)Mathf.Round(transform.localPosition.x);
		// The platform comes back untouched, so landing on it counts on the progress bar again.
		gameObject.GetComponentInChildren<GroundCollCheck>().RestGroundColl();
		GimmickBoxSet();
	}

	void GimmickBoxSet()
	{
		StageLv = PlayerPrefs.GetInt("StageLv");
		// Wraps the saved level into the index range of the per-stage weight tables.
		_CurStageLv = StageLv % GlobalData.StageLength;

		// A segment at or past a positive StartGroundPosX uses the next stage's weights, wrapping
		// to table 0. This does not happen on the last stage.
		if (NextDist >= GlobalData.StartGroundPosX && GlobalData.StartGroundPosX > 0 && StageLv < MaxStageNum - 1)
		{
			_CurStageLv++;

			if (_CurStageLv >= GlobalData.StageLength)
			{
				_CurStageLv = 0;
			}
		}

		// Weight for an empty segment: 4 below level 60, 3 up to 89, 2 up to 119, then 1.
		if (StageLv < 30)
		{
			_NoneMon = 4;
		}

		if (30 <= StageLv && StageLv < 60)
		{
			_NoneMon = 4;
		}

		if (60 <= StageLv && StageLv < 90)
		{
			_NoneMon = 3;
		}

		if (90 <= StageLv && StageLv < 120)
		{
			_NoneMon = 2;
		}

		if (120 <= StageLv)
		{
			_NoneMon = 1;
		}


		int Fish_Per = GlobalData.Fish_Per[_CurStageLv];
		// Each kind stays off until the saved level passes its threshold: B above 3, fish and C
		// above 15, D above 25, E above 35. These checks use the raw level, not the wrapped index.
		if(StageLv <= 15)
		{
			Fish_Per = 0;
		}

		int MonA_Per = GlobalData.MonA_Per[_CurStageLv];
		int MonB_Per = GlobalData.MonB_Per[_CurStageLv];
		if(StageLv <= 3)
		{
			MonB_Per = 0;
		}

		int MonC_Per = GlobalData.MonC_Per[_CurStageLv];
		if(StageLv <= 15)
		{
			MonC_Per = 0;
		}

		int MonD_Per = GlobalData.MonD_Per[_CurStageLv];
		if(StageLv <= 25)
		{
			MonD_Per = 0;
		}

		int MonE_Per = GlobalData.MonE_Per[_CurStageLv];
		if(StageLv <= 35)
		{
			MonE_Per = 0;
		}


		int AllPer = _NoneMon + Fish_Per + MonA_Per + MonB_Per + MonC_Per + MonD_Per + MonE_Per;
		// The kinds take consecutive ranges of [0, AllPer). Example: weights of 4 for none, 0 for
		// fish, 3 for A, 2 for B and 0 for the rest give AllPer 9. Then 0–3 leaves the segment
		// empty, 4–6 picks A and 7–8 picks B.
		int ResultValue = Random.Range(0, AllPer);


		// Clearing everything first removes what the previous roll placed. A null animator makes
		// the random-time call do nothing.
		_animator = null;

		PointRing.SetActive(false);
		Fever.SetActive(false);
		MonFish.SetActive(false);
		MonWallA.SetActive(false);
		MonWallB.SetActive(false);
		MonWallC.SetActive(false);
		MonWallD.SetActive(false);
		MonWallE.SetActive(false);

		int PlatDistValue = (int)Mathf.Round(transform.localPosition.x - GlobalData.StartGroundPosX);
		// A segment exactly on the start ground gets neither a monster nor an item.
		if (PlatDistValue != 0)
		{
			// The != 0 tests keep a zero-weight kind from matching. The ranges do not overlap, so
			// at most one block runs.
			if (_NoneMon <= ResultValue && ResultValue < _NoneMon + Fish_Per && Fish_Per != 0)
			{
				MonFish.SetActive(true);

				_animator = MonFish.GetComponent<Animator>();
				PlayRandomNormalizedTimeAnimation();

				_FeverDestroyFish.Reset();
			}

			if (_NoneMon + Fish_Per <= ResultValue && ResultValue < _NoneMon + Fish_Per + MonA_Per && MonA_Per != 0)
			{
				MonWallA.SetActive(true);

				_animator = MonWallA.GetComponent<Animator>();
				PlayRandomNormalizedTimeAnimation();

				_FeverDestroyA.Reset();
			}

			if (_NoneMon + Fish_Per + MonA_Per <= ResultValue && ResultValue < _NoneMon + Fish_Per + MonA_Per + MonB_Per && MonB_Per != 0)
			{
				MonWallB.SetActive(true);

				_animator = MonWallB.GetComponent<Animator>();
				PlayRandomNormalizedTimeAnimation();

				_FeverDestroyB.Reset();
			}

			if (_NoneMon + Fish_Per + MonA_Per + MonB_Per <= ResultValue && ResultValue < _NoneMon + Fish_Per + MonA_Per + MonB_Per + MonC_Per && MonC_Per != 0)
			{
				MonWallC.SetActive(true);

				_animator = MonWallC.GetComponent<Animator>();
				PlayRandomNormalizedTimeAnimation();

				// Wall C's breakable parts are MonSetC and MonSetD; wall D uses E and F, and wall
				// E uses G through J.
				_FeverDestroyC.Reset();
				_FeverDestroyD.Reset();
			}

			if (_NoneMon + Fish_Per + MonA_Per + MonB_Per + MonC_Per <= ResultValue && ResultValue < _NoneMon + Fish_Per + MonA_Per + MonB_Per + MonC_Per + MonD_Per && MonD_Per != 0)
			{
				MonWallD.SetActive(true);

				_animator = MonWallD.GetComponent<Animator>();
				PlayRandomNormalizedTimeAnimation();

				_FeverDestroyE.Reset();
				_FeverDestroyF.Reset();
			}

			if (_NoneMon + Fish_Per + MonA_Per + MonB_Per + MonC_Per + MonD_Per <= ResultValue && ResultValue < _NoneMon + Fish_Per + MonA_Per + MonB_Per + MonC_Per + MonD_Per + MonE_Per && MonE_Per != 0)
			{
				MonWallE.SetActive(true);

				_animator = MonWallE.GetComponent<Animator>();
				PlayRandomNormalizedTimeAnimation();

				_FeverDestroyG.Reset();
				_FeverDestroyH.Reset();
				_FeverDestroyI.Reset();
				_FeverDestroyJ.Reset();
			}

			ItemSetting();
		}
	}

	void ItemSetting()
	{
		// Rolls of 3 to 7 (five in eight) place a point ring. Rolls of 0 to 2 try a fever item
		// from level 1 up.
		int CurPointReplayNum = Random.Range(0, CurPoint_Per);
		if (CurPointReplayNum >= 3)
		{
			PointRingGo();
		}

		if(StageLv >= 1)
		{
			if(CurPointReplayNum < 3)
			{
				// FeverSetGo sets this flag, so no further fever item is placed while it stays
				// set.
				if (GlobalData.IsFeverItemSet == false)
				{
					if (GlobalData.StartGroundPosX == 0)
					{
						FeverSetGo();
					}

					if (GlobalData.StartGroundPosX != 0)
					{
						// Within seven steps of a nonzero start ground, a point ring replaces the
						// fever item.
						if (NextDist + (_MoveDist * 7) > GlobalData.StartGroundPosX)
						{
							PointRingGo();
						}
						if (NextDist + (_MoveDist * 7) <= GlobalData.StartGroundPosX)
						{
							FeverSetGo();
						}
					}
				}
			}
		}
	}

	void PointRingGo()
	{
		PointRing.SetActive(true);

		_animator = PointRing.GetComponent<Animator>();
		PlayRandomNormalizedTimeAnimation();

		_PointCollCheck.RestColl();
	}

	void FeverSetGo()
	{
		Fever.SetActive(true);

		_animator = Fever.GetComponent<Animator>();
		PlayRandomNormalizedTimeAnimation();

		_FeverCollCheck.ResetItem();
		GlobalData.IsFeverItemSet = true;
	}

	public void PlayRandomNormalizedTimeAnimation()
	{
		if (_animator == null)
			return;

		// Layer -1 and a random normalized time in [0, 1] start each prop at a different point in
		// its loop, so neighbouring props do not move in step.
		_animator.Play(0, -1, Random.Range(0.0f, 1.0f));
	}
}
