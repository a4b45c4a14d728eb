/*
 * While play is stopped, fades a monster's sound by its x-distance to the Character object; during
 * play the sound is muted.
 */
using UnityEngine;

public class MonSoundCtrl : MonoBehaviour
{
	public AudioSource MonsterSound;

	Transform Char;
	float Dist;

	void Start()
	{
		Char = GameObject.Find("Character").GetComponent<Transform>();
	}

	void Update()
	{
		if(GlobalData.PlayGameBool == false)
		{
			Dist = Mathf.Abs(Char.position.x - gameObject.transform.position.x);

			if(4.0f <= Dist && Dist < 12.0f)
			{
				// Example: at 4 units the volume is 10/12 − 0.35 ≈ 0.48, and at 8 units it is
				// 0.15. Past about 9.8 units it is 0. Under 4 units the volume is left as it was.
				float Value = ((14.0f - Dist) / 12.0f) - 0.35f;
				if(Value <= 0)
				{
					Value = 0;
				}
					
				MonsterSound.volume = Value;
			}

			if(12 <= Dist)
			{
				MonsterSound.volume = 0;
			}
		}

		if(GlobalData.PlayGameBool == true)
		{
			MonsterSound.volume = 0;
		}
	}
}
