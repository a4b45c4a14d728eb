using UnityEngine;

/// <summary>
/// Gives the one instance of T in the loaded scene; a destroyed instance compares equal to null,
/// so after a scene load the new one is found.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _Instance;

	public static T Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = FindObjectOfType<T>();
			}
			return _Instance;
		}
	}
}
