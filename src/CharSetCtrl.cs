/*
 * Activates the one character object chosen by the SelectCharacter preference and forwards live or
 * dead state to it by message.
 */
using UnityEngine;

public class CharSetCtrl : Singleton<CharSetCtrl>
{
	public GameObject[] Item_Character;

	int ItemNum;
	int MaxItemNum;

	void Awake()
	{
		MaxItemNum = Item_Character.Length;
		// Sets the Character0 preference to 1 on every load.
		PlayerPrefs.SetInt("Character" + 0, 1);
		Start_Setting();
	}

	public void Start_Setting()
	{
		// A missing key gives 0. The stored index must be below the array length.
		ItemNum = PlayerPrefs.GetInt("SelectCharacter");
		Character_Setting(ItemNum);
	}

	void Character_Setting(int ItemNum)
	{
		for (int i = 0; i < MaxItemNum; i++)
		{
			Item_Character[i].SetActive(false);
		}

		Item_Character[ItemNum].SetActive(true);
	}

	public void CharDeadSet(bool DeadBool)
	{
		if (DeadBool == false)
		{
			// DontRequireReceiver keeps this silent if the active object has no LiveGo or DeadGo.
			Item_Character[ItemNum].SendMessage("LiveGo", true, SendMessageOptions.DontRequireReceiver);
		}

		if (DeadBool == true)
		{
			Item_Character[ItemNum].SendMessage("DeadGo", true, SendMessageOptions.DontRequireReceiver);
		}
	}
}
