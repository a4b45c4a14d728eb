// Stand-in for the Unity engine's components and services (physics bodies and colliders, renderer,
// animator, audio, UI text and image, time, PlayerPrefs, logging, scene loading): only the members
// that the game's scripts and the host loop use. Sounds, vibration and logs print to the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyConstraints { None, FreezeRotation, FreezeAll }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		public float mass = 1;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Color color;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	/// <summary>Plays no animation: the stand-in has no state machine to run the parameters through.</summary>
	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
		public void SetInteger(string name, int value) { }
		public void Play(int stateNameHash, int layer, float normalizedTime) { }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public void Play() => Console.WriteLine("Sound: " + name);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, timeScale = 1;
	}

	/// <summary>Kept in PlayerPrefs.txt in the working directory and read back at the next start.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs => prefs ??= File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Prefs.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => Prefs[key] = value;
		public static void DeleteAll() => Prefs.Clear();
		public static void Save() => File.WriteAllLines(FileName, Prefs.Select(pair => pair.Key + "=" + pair.Value));
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
	}

	public static class Application
	{
		public static void Quit() => Host.Quit = true;
	}

	public static class Handheld
	{
		public static void Vibrate() => Console.WriteLine("Vibrate");
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The host rebuilds the scene at the end of the frame.</summary>
		public static void LoadScene(string sceneName) => Host.pending = sceneName;
	}
}
