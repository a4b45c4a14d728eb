// Stand-in for the Tapjoy SDK (TapjoyUnity.Tapjoy): connecting and event tracking print to the
// console instead of reaching Tapjoy's servers.
using System;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;

		public static bool IsConnected { get; private set; }

		/// <summary>The SDK connects itself at launch; the start calls this once after the first frame.</summary>
		public static void Connect()
		{
			IsConnected = true;
			OnConnectSuccess?.Invoke();
		}

		public static void TrackEvent(string category, string name, long value) =>
			Console.WriteLine("Tapjoy event: " + category + " " + name + " " + value);

		public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value) =>
			Console.WriteLine("Tapjoy event: " + category + " " + name + " " + parameter1 + " " + parameter2 + " " + value);
	}
}
