using UnityEngine;

/// <summary>
/// Eases the camera after the character's x and plays its zoom animations.
/// </summary>
public class MoveCamera : Singleton<MoveCamera>
{
	public Transform Target;
	public float FollowSpeed;

	void Update()
	{
		Vector3 CamPos = transform.position;
		CamPos.x += (Target.position.x - CamPos.x) * FollowSpeed * Time.deltaTime;
		transform.position = CamPos;
	}

	// "In", "Out" or "Idle". The Animator is fetched here because UICtrl.Start may zoom before this
	// object's Start has run.
	public void ZoomAnim(string Trigger)
	{
		gameObject.GetComponent<Animator>().SetTrigger(Trigger);
	}

	public void CamReviveSet()
	{
		transform.position = new Vector3(GlobalData.CurCharPos, transform.position.y, transform.position.z);
	}
}
