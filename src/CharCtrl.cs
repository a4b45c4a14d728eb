/*
 * Drives the player character. A tap calls JumpGo, which sets an arc from the current platform to
 * one MoveDist ahead, and Update moves the body along that arc each frame while the game is
 * running. Ground contact ends the jump, allows the next one and parents the body to the platform.
 * Touching water, or a monster outside fever, runs DeadSet, which stops play, shows the death
 * effects and asks the UI about reviving after two seconds. ReviveCharSetting then puts the body
 * back at the shared GlobalData.CurCharPos, and StartCharReady resets its physics and rotations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharCtrl : MonoBehaviour
{
	// BOOL
	private bool JumpBool = false;
	private bool OntheGroundBool;

	/// <summary>
	/// Only the first GROUND contact after a jump counts; JumpGo clears this flag.
	/// </summary>
	private bool GroundCollCheck = false;
	private bool IsMonDead = false;
	private bool IsWaterDead = false;

	// Public Float
	public float JumpSpeed;
	public float JumpSucessDist;

	// PrivateFloat
	private float JumpHeight;
	private float JumpStartTime;
	private float JumpCompleteTime;
	private Vector3 startPoint;
	private Vector3 endPoint;
	private float _DistX;

	// Public  Int
	private int CharPos;
	private int _MoveDist;
	public int ReviveDistCount;

	public GameObject PlayerMesh;
	public GameObject RotPivot;

	Rigidbody rb;
	Animator Player_Anim;

	public GameObject FX_Tail;
	public GameObject FX_Death;
	public GameObject FX_DeathWater_Air;

	public GameObject CamCtrl;

	AudioSource JumpSound;
	SoundMgr soundMgr;
	int VibrateValue;
	public Animator ScreenShotTap;

	void Start()
	{
		soundMgr = SoundMgr.instance;

		// Rounding snaps a slightly off start position to whole units, because each jump adds a
		// whole MoveDist step to it.
		CharPos = (int)Mathf.Round(transform.position.x);

		GlobalData.CurCharPos = CharPos;
		_MoveDist = GlobalData.MoveDist;

		Player_Anim = gameObject.GetComponent<Animator>();
		JumpSound = PlayerMesh.GetComponentInChildren<AudioSource>();

		rb = gameObject.GetComponent<Rigidbody>();

		FxStartReset();
		StartCharReady();
	}

	public void ReviveCharSetting()
	{
		// The body revives at the height every jump ends on, at the x kept in CurCharPos.
		transform.position = new Vector3(GlobalData.CurCharPos, 1.55f, 0f);
		CharPos = (int)Mathf.Round(transform.position.x);
		StartCharReady();
	}

	public void StartCharReady()
	{
		// Shows the selected character's live texture again.
		Singleton<CharSetCtrl>.Instance.CharDeadSet(false);

		OntheGroundBool = true;

		IsMonDead = false;
		IsWaterDead = false;

		Vector3 RotValue = new Vector3(0, 0, 0);
		gameObject.transform.rotation = Quaternion.Euler(RotValue);
		RotPivot.transform.rotation = Quaternion.Euler(RotValue);
		PlayerMesh.transform.rotation = Quaternion.Euler(RotValue);

		rb.velocity = new Vector3(0, 0, 0);
		rb.useGravity = true;
		// Death clears all constraints so the body can tumble. This locks rotation again so
		// physics cannot tip it over.
		rb.constraints = RigidbodyConstraints.FreezeRotation;
	}

	public void FxStartReset()
	{
		FX_Death.SetActive(false);
		FX_DeathWater_Air.SetActive(false);
	}

	void Update()
	{
		if (GlobalData.PlayGameBool == true)
		{
			//JUMP
			if (JumpBool == true)
			{
				JumpHeight = 0.5f;
				// Moving the centre 0.5 below the midpoint makes the Slerp sweep both offsets
				// around it, so the path bulges upward into an arc instead of running straight.
				var center = (startPoint + endPoint) * 0.5f;
				center -= new Vector3(0, JumpHeight, 0);

				// Progress runs from 0 to 1 as elapsed seconds times JumpSpeed. With JumpSpeed 2,
				// a jump lasts half a second.
				JumpCompleteTime = (Time.time - JumpStartTime) * JumpSpeed;

				var riseRelCenter = startPoint - center;
				var setRelCenter = endPoint - center;

				// Clamping to 1 puts the body exactly on endPoint on the last frame.
				if (JumpCompleteTime >= 1)
				{
					JumpCompleteTime = 1;
					JumpBool = false;
					FX_Tail.SetActive(false);
				}

				// During a jump, fever runs the game 20 percent faster.
				if (GlobalData.isFeverOn == false)
				{
					Time.timeScale = 1;
				}
				if (GlobalData.isFeverOn == true)
				{
					Time.timeScale = 1.2f;
				}

				gameObject.transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, JumpCompleteTime) + center;
				PlayerMesh.transform.Rotate(0, 100 * Time.deltaTime, 0);
			}
		}

		// Mon Touch Dead
		if (IsMonDead == true)
		{
			PlayerMesh.transform.Rotate(120 * Time.deltaTime, 120 * Time.deltaTime, 120 * Time.deltaTime);
		}

		// Water Dead
		if (IsWaterDead == true)
		{
			PlayerMesh.transform.Rotate(30 * Time.deltaTime, 120 * Time.deltaTime, 30 * Time.deltaTime);
		}
	}

	public void JumpGo()
	{
		if (GlobalData.PlayGameBool == true)
		{
			// Blocks a second jump in mid-air or before the previous jump has landed.
			if (JumpBool == false && OntheGroundBool == true)
			{
				Singleton<UICtrl>.Instance.GameStartTouchOff(false);

				if (GlobalData.IsTest == true)
				{
					ScreenShotTap.SetTrigger("Tap");
				}

				JumpCompleteTime = 0;
				JumpStartTime = Time.time;
				// The arc starts from the stored integer x, not the current x, so drift while
				// riding a platform does not carry into the jump.
				startPoint = new Vector3(CharPos, transform.position.y, 0);
				endPoint = new Vector3(CharPos + _MoveDist, 1.55f, 0);

				// Detaches the body from the platform it landed on, so it stops following that
				// platform.
				transform.parent = null;
				CharPos = CharPos + _MoveDist;

				// The shared position moves forward at take-off. If the jump ends in water, it
				// already names the target platform.
				GlobalData.CurCharPos = CharPos;

				JumpSound.Play();
				FX_Tail.SetActive(true);
				Player_Anim.SetTrigger("Jump");
				GroundCollCheck = false;

				OntheGroundBool = false;
				JumpBool = true;
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		// StartGround is handled even while play is stopped.
		if (collision.gameObject.tag == "StartGround")
		{
			JumpBool = false;
			OntheGroundBool = true;

			PlayerMesh.transform.localRotation = Quaternion.Euler(new Vector3(0, 90, 0));
			Player_Anim.SetTrigger("Happy");
			soundMgr.PlaySound("Landing");
		}

		if (GlobalData.PlayGameBool == true)
		{
			if (collision.gameObject.tag == "GROUND")
			{
				if (GroundCollCheck == false)
				{
					GroundCollCheck = true;

					// Parenting makes the character ride along with a moving platform until the
					// next jump or death.
					transform.parent = collision.gameObject.transform;
					Player_Anim.SetTrigger("Landing");
					soundMgr.PlaySound("Landing");

					OntheGroundBool = true;
				}
			}
		}
	}

	void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag == "WATER")
		{
			OntheGroundBool = false;

			transform.parent = null;
			IsWaterDead = true;
			rb.constraints = RigidbodyConstraints.None;
			FX_DeathWater_Air.SetActive(true);
			soundMgr.PlaySound("WaterFallen");

			if (GlobalData.PlayGameBool == true)
			{
				// Adds one more step past the target, so a revive places the character one
				// MoveDist beyond the platform it missed.
				GlobalData.CurCharPos = GlobalData.CurCharPos + GlobalData.MoveDist;
				DeadSet();
			}
		}

		if (coll.gameObject.tag == "MONSTER")
		{
			if (GlobalData.isFeverOn == false)
			{
				OntheGroundBool = false;

				transform.parent = null;
				IsMonDead = true;
				soundMgr.PlaySound("MonDamage");
				FX_Death.SetActive(true);
				rb.constraints = RigidbodyConstraints.None;

				// The int Random.Range excludes 2, so this picks 0 or 1. Each value gives an
				// upward knock-back toward one side along z.
				int RandomValue = Random.Range(0, 2);
				if (RandomValue == 0)
				{
					rb.velocity = new Vector3(0, 12, -12);
				}
				if (RandomValue == 1)
				{
					rb.velocity = new Vector3(0, 12, +12);
				}

				if (GlobalData.PlayGameBool == true)
				{
					DeadSet();
				}
			}
		}
	}


	public void HappySet()
	{
		Player_Anim.SetTrigger("Happy");
	}

	void DeadSet()
	{
		GlobalData.PlayGameBool = false;

		transform.parent = null;

		Singleton<FeverCtrl>.Instance.FeverOff();

		GlobalData.FirstGameOverBool = true;

		// Each death starts exactly one ReviveCheckGo. A first game over that has passed MoveDist
		// * ReviveDistCount starts it here. A shorter run is marked final and starts it in the
		// block below, as does any death after the final flag is set. Example: with MoveDist 4 and
		// ReviveDistCount 10, CurCharPos must be 40 or more.
		if (GlobalData.FinalGameOverBool == false)
		{
			if (GlobalData.CurCharPos >= GlobalData.MoveDist * ReviveDistCount)
			{
				StartCoroutine("ReviveCheckGo");
			}

			if (GlobalData.CurCharPos < GlobalData.MoveDist * ReviveDistCount)
			{
				GlobalData.FinalGameOverBool = true;
			}
		}

		if (GlobalData.FinalGameOverBool == true)
		{
			StartCoroutine("ReviveCheckGo");
		}

		Singleton<CharSetCtrl>.Instance.CharDeadSet(true);
		rb.constraints = RigidbodyConstraints.None;
		VibrateCtrl();

		FX_Tail.SetActive(false);
		FX_Death.SetActive(true);

		Player_Anim.SetTrigger("Idle");
	}

	IEnumerator ReviveCheckGo()
	{
		// The wait uses scaled time, so the death effects play before the UI revive check.
		yield return new WaitForSeconds(2.0f);
		Singleton<UICtrl>.Instance.ReviveCheck();
	}

	void VibrateCtrl()
	{
		// A missing key reads as 0, so vibration is on by default. Any value other than 0 does
		// nothing.
		VibrateValue = PlayerPrefs.GetInt("VIBRATE");
		if (VibrateValue == 0)
		{
			Handheld.Vibrate();
		}

		if (VibrateValue == 1)
		{
			return;
		}
	}
}
