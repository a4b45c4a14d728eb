using UnityEngine;

/// <summary>
/// The fever item in a jump path: taken once by the player, it starts fever.
/// </summary>
public class FeverCollCheck : MonoBehaviour
{
	public void ResetItem()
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
			Singleton<FeverCtrl>.Instance.FeverOn();
		}
	}
}
