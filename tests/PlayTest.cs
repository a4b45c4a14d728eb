using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Pritavel.ADxEvent;
using TapjoyUnity;
using UnityEngine;
using Xunit;

// The engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a fresh install: static state as at process start, no saved prefs, the console
/// captured. Tests launch the Main scene and press buttons through the start's own Game class.
/// </summary>
public abstract class PlayTest : IDisposable
{
	protected readonly StringWriter Log = new StringWriter();
	readonly TextWriter console = Console.Out;

	// The static fields' values at process start, before any test has changed them.
	static readonly (FieldInfo, object)[] start =
		new[] { typeof(GlobalData), typeof(TapjoyEvent), typeof(Tapjoy), typeof(ADxEvent), typeof(Time), typeof(PlayerPrefs) }
			.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(field => !field.IsLiteral)
			.Select(field => (field, field.GetValue(null))).ToArray();

	protected PlayTest()
	{
		foreach ((FieldInfo field, object value) in start)
			field.SetValue(null, value);
		Host.Quit = false;
		File.Delete("PlayerPrefs.txt");
		Console.SetOut(Log);
	}

	public void Dispose() => Console.SetOut(console);

	/// <summary>Launches with the saved stage level (as a returning player, so prefs are not wiped) and a seed for the rolls.</summary>
	protected void Launch(int stageLv = 0, int seed = 1)
	{
		PlayerPrefs.SetInt("VersionNum", 2);
		PlayerPrefs.SetInt("StageLv", stageLv);
		UnityEngine.Random.InitState(seed);
		Game.Launch();
	}

	/// <summary>Starts a run and waits until play is on.</summary>
	protected void StartRun() => Game.Press("GameStartReady");

	protected static string Press(string line) => Game.Press(line);
	protected static Transform Character => GameObject.Find("Character").transform;
	protected static UICtrl UI => UICtrl.Instance;

	/// <summary>The gimmick slot standing at x.</summary>
	protected static GimmickMoveCtrl Slot(float x) =>
		UI.GimmickCtrl.GetComponent<GimmickCtrl>().GimmickProp.Select(s => s.GetComponent<GimmickMoveCtrl>()).Single(s => s.transform.position.x == x);

	protected static GroundCollCheck Platform(float x) => Slot(x).gameObject.GetComponentInChildren<GroundCollCheck>();

	protected int Count(string text) => Log.ToString().Split('\n').Count(line => line.Contains(text));
}
