// Stand-in for the ad SDK wrapper (Pritavel.ADxEvent.ADxEvent): loading marks an ad of that kind
// ready, showing uses it up and prints it; no ad network is reached.
using System;
using System.Collections.Generic;

namespace Pritavel.ADxEvent
{
	public class ADxEvent
	{
		static ADxEvent instance;
		public static ADxEvent Instance => instance ??= new ADxEvent();

		readonly HashSet<string> loaded = new HashSet<string>();

		void Load(string kind)
		{
			loaded.Add(kind);
			Console.WriteLine("ADx: " + kind + " loaded");
		}

		/// <summary>False when none of that kind is loaded; else uses it up and calls back with an empty error.</summary>
		bool Show(string kind, Action<string> callback)
		{
			if (!loaded.Remove(kind))
			{
				Console.WriteLine("ADx: no " + kind + " loaded");
				return false;
			}
			Console.WriteLine("ADx: " + kind + " shown");
			callback?.Invoke(string.Empty);
			return true;
		}

		public void LoadBanner() => Load("Banner");
		public void ShowBanner(bool show) => Show("Banner", null);
		public void LoadInterstitial() => Load("Interstitial");
		public void LoadRewarededVideo() => Load("RewardedVideo");
		public bool ShowInterstitial(Action<string> callback) => Show("Interstitial", callback);
		public bool ShowRewaredVideo(Action<string> callback) => Show("RewardedVideo", callback);
	}
}
