using UnityEngine;

/// <summary>
/// A point ring in the jump path: taken once by the player, it gives one point.
/// </summary>
public class PointCollCheck : MonoBehaviour
{
	public void RestColl()
	{
		gameObject.SetActive(true);
		gameObject.GetComponent<Collider>().enabled = true;
	}

	void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag == "Player")
		{
			gameObject.GetComponent<Collider>().enabled = false;
			gameObject.SetActive(false);
			Singleton<ScoreCtrl>.Instance.ScoreCheck(1);
			SoundMgr.instance.PlaySound("Point");
		}
	}
}
