/*
 * On Awake, clears all saved PlayerPrefs unless VersionNum is 2, then stores 2.
 */
using UnityEngine;

public class VersionChecker : MonoBehaviour
{
	void Awake()
	{
		int chk = PlayerPrefs.GetInt("VersionNum");
		if (chk != 2)
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("VersionNum", 2);
			PlayerPrefs.Save();
		}
	}
}
