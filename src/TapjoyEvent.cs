/*
 * Sends funnel and gameplay events to Tapjoy, and each send first checks for a live connection.
 * Init subscribes to the connect callbacks once, and a successful connect triggers AppLaunch.
 * AppLaunch and StageStart use PlayerPrefs to avoid duplicate sends. Reported stage numbers are
 * the zero-based level plus one.
 */
using UnityEngine;

public class TapjoyEvent
{
	private const string TAPJOY_FUNNEL_CATEGORY  = "Funnel";
	private const string TAPJOY_GAMEPLAY_CATEGORY = "GamePlay";
	private const long TAPJOY_DEFAULT_VALUE = 0;
	/// <summary>
	/// Keeps repeated Init calls from subscribing the handlers twice, which would run AppLaunch
	/// twice per connect.
	/// </summary>
	public static bool _isInitTapjoy = false;

	public static void Init()
	{
		Debug.Log("TapjoyEvent::Init()");
		
		if (false == _isInitTapjoy)
		{
			TapjoyUnity.Tapjoy.OnConnectSuccess += HandleConnectSuccess;
			TapjoyUnity.Tapjoy.OnConnectFailure += HandleConnectFailure;
			_isInitTapjoy = true;
		}
	}
	
	public static void HandleConnectSuccess()
	{
		Debug.Log("Tapjoy Connect Success");
		AppLaunch();
	}
	
	public static void HandleConnectFailure()
	{
		Debug.Log("Tapjoy Connect Fail");
	}

	/// <summary>
	/// Logs the caller's name when offline; every tracking method returns early on false, so events
	/// before connecting are dropped.
	/// </summary>
	public static bool IsConnected(string callFunctionName)
	{
		if (false == TapjoyUnity.Tapjoy.IsConnected)
		{
			System.Text.StringBuilder log = new System.Text.StringBuilder();
			log.AppendFormat("TapjoyEvent::{0} - Not connected to Tapjoy", callFunctionName);
			Debug.Log(log.ToString());
			return false;
		}
		return true;
	}
	
	public static void AppLaunch()
	{
		Debug.Log("TapjoyEvent::AppLaunch()");

		if (false == IsConnected("AppLaunch()"))
		{
			return;
		}

		// A missing key reads as 0, so the first connected launch sends the event and marks it,
		// and later launches skip it.
		int appLaunch = PlayerPrefs.GetInt("Tapjoy_AppLaunch");
		if (appLaunch == 1)
		{
			return;
		}
		
		PlayerPrefs.SetInt("Tapjoy_AppLaunch", 1);
		PlayerPrefs.Save();

		TapjoyUnity.Tapjoy.TrackEvent(TAPJOY_FUNNEL_CATEGORY, "AppLaunch", TAPJOY_DEFAULT_VALUE);
	}

	public static void TapToStart()
	{
		Debug.Log("TapjoyEvent::TapToStart()");

		if (false == IsConnected("TapToStart()"))
		{
			return;
		}
		
		PlayerPrefs.SetInt("Tapjoy_TapToStart", 1);
		PlayerPrefs.Save();

		TapjoyUnity.Tapjoy.TrackEvent(TAPJOY_FUNNEL_CATEGORY, "TapToStart", TAPJOY_DEFAULT_VALUE);
	}
	
	public static void StageStart(int level)
	{
		Debug.Log("TapjoyEvent::StageStart() - level: " + level);
		
		if (false == IsConnected("StageStart()"))
		{
			return;
		}
		
		int stageLevel = 1 + level;
		// Only an immediate repeat is suppressed: with 3 saved, StageStart(2) skips, but
		// StageStart(1) sends Stage2Start and stores 2.
		int prefStageLevel = PlayerPrefs.GetInt("Tapjoy_StageLevel");
		if (prefStageLevel == stageLevel)
		{
			return;
		}
		
		PlayerPrefs.SetInt("Tapjoy_StageLevel", stageLevel);
		PlayerPrefs.Save();

		System.Text.StringBuilder eventName = new System.Text.StringBuilder();
		eventName.AppendFormat("Stage{0}Start", stageLevel);
		TapjoyUnity.Tapjoy.TrackEvent(TAPJOY_FUNNEL_CATEGORY, eventName.ToString(), TAPJOY_DEFAULT_VALUE);
	}
	
	public static void StageClear(int level)
	{
		Debug.Log("TapjoyEvent::StageClear() - level: " + level);
		
		if (false == IsConnected("StageClear()"))
		{
			return;
		}

		int stageLevel = 1 + level;
		System.Text.StringBuilder eventName = new System.Text.StringBuilder();
		eventName.AppendFormat("Stage{0}Clear", stageLevel);
		TapjoyUnity.Tapjoy.TrackEvent(TAPJOY_FUNNEL_CATEGORY, eventName.ToString(), TAPJOY_DEFAULT_VALUE);
	}
	
	public static void Die(int level)
	{
		Debug.Log("TapjoyEvent::Die() - level: " + level);
		
		if (false == IsConnected("Die()"))
		{
			return;
		}

		int stageLevel = 1 + level;
		// Sends the one-based stage as a string, so level 4 gives "5"; StageClear and Die send on
		// every call.
		TapjoyUnity.Tapjoy.TrackEvent(TAPJOY_GAMEPLAY_CATEGORY, "Die", stageLevel.ToString(), null, TAPJOY_DEFAULT_VALUE);
	}
}
