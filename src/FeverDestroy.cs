/*
 * A breakable monster part. Touching it during fever, or any Explosion, hides its mesh, shows a
 * break effect and scores 3. Reset restores the part when its platform is reused.
 */
using UnityEngine;

public class FeverDestroy : MonoBehaviour 
{
	public GameObject FX_Destroy;
	public GameObject Mesh;
	Collider _ColliderBox;

	SoundMgr soundMgr;

	void Start()
	{
		soundMgr = SoundMgr.instance;
		Reset();		
	}

	public void Reset()
	{
		FX_Destroy.SetActive(false);
		Mesh.SetActive(true);
		_ColliderBox = gameObject.GetComponent<BoxCollider>();
		_ColliderBox.enabled = true;
	}	


	void OnTriggerEnter(Collider coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			if(GlobalData.isFeverOn == true)
			{
				FX_Destroy.SetActive(true);
				Mesh.SetActive(false);
				soundMgr.PlaySound("Destroy");
				// Disabling the collider stops a second trigger from scoring again before Reset.
				_ColliderBox.enabled = false;
				Singleton<ScoreCtrl>.Instance.ScoreCheck(3);
			}			
		}

		if (coll.gameObject.tag == "Explosion")
		{
			FX_Destroy.SetActive(true);
			Mesh.SetActive(false);
			_ColliderBox.enabled = false;
			Singleton<ScoreCtrl>.Instance.ScoreCheck(3);
		}
	}	
}
