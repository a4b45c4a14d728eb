using UnityEngine;

/// <summary>
/// Plays a sound by the name of its AudioSource.
/// </summary>
public class SoundMgr : MonoBehaviour
{
	public static SoundMgr instance;

	public AudioSource[] Sounds;

	void Awake()
	{
		instance = this;
	}

	public void PlaySound(string SoundName)
	{
		for (int i = 0; i < Sounds.Length; i++)
		{
			if (Sounds[i].name == SoundName)
			{
				Sounds[i].Play();
			}
		}
	}
}
