using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of a play session: launches the Main scene, turns a typed line into a button
/// press, runs the frames after it and tells what the screen shows.
/// </summary>
public static class Game
{
	public static void Launch()
	{
		Host.Register("Main", MainScene.Build);
		Host.Load("Main");
		Host.Frame();
		// The SDK connects itself once the game has launched.
		Tapjoy.Connect();
	}

	/// <summary>
	/// "wait S" runs S seconds. "Name" presses the button whose OnClick calls Name on the UICtrl
	/// object or the Character; "Name true" or "Name false" makes that call on every platform (the
	/// platform types). One second of frames follows a press.
	/// </summary>
	public static string Press(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "wait")
		{
			Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			return Screen();
		}
		if (words.Length > 1)
		{
			foreach (GameObject slot in GameObject.Find("GimmickCtrl").GetComponent<GimmickCtrl>().GimmickProp)
				slot.GetComponentInChildren<GroundCollCheck>().gameObject.SendMessage(words[0], bool.Parse(words[1]), SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			GameObject.Find("Canvas").SendMessage(words[0], null, SendMessageOptions.DontRequireReceiver);
			GameObject.Find("Character").SendMessage(words[0], null, SendMessageOptions.DontRequireReceiver);
		}
		Host.Run(1);
		return Screen();
	}

	/// <summary>Time, the character's position, the windows shown under the Canvas and the texts shown.</summary>
	public static string Screen()
	{
		Transform canvas = GameObject.Find("Canvas").transform;
		IEnumerable<string> windows = canvas.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name);
		IEnumerable<string> texts = Texts(canvas).Where(t => t.text != "").Select(t => t.name + " " + t.text.Replace("\n", " "));
		return FormattableString.Invariant($"{Time.time:F2}s Character {GameObject.Find("Character").transform.position} | {string.Join(" ", windows)} | {string.Join(", ", texts)}");
	}

	static IEnumerable<Text> Texts(Transform parent) =>
		parent.Cast<Transform>().Where(t => t.gameObject.activeSelf)
			.SelectMany(t => Texts(t).Prepend(t.GetComponent<Text>()).Where(text => text != null));
}
