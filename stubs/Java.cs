// Stand-ins for the Java side that AndroidJavaClass reaches: the player activity, the ad SDK and the billing
// SDK. They answer the game as the SDKs do, through UnityPlayer.UnitySendMessage.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject();

		public static void UnitySendMessage(string name, string method, string text)
		{
			GameObject target = GameObject.Find(name);
			if (target) target.SendMessage(method, text, SendMessageOptions.RequireReceiver);
		}
	}
}

namespace com.ltsdk
{
	// The ad SDK: it prints the ads and dialogs; a video plays to its end.
	public class Sdk4Unity
	{
		static string handle;
		static bool icon;

		public static void init(AndroidJavaObject activity) => Debug.Log("[ad sdk] started");

		public static void setHandleName(AndroidJavaObject activity, string name) => handle = name;

		public static void showFullAd(AndroidJavaObject activity, string type) => Debug.Log("[ad sdk] full-screen ad " + type);

		public static void showExitDialog(AndroidJavaObject activity, string text) => Debug.Log("[ad sdk] exit dialog: " + text);

		public static void showAlertDialog(string text) => Debug.Log("[ad sdk] alert: " + text);

		public static void showVideo(AndroidJavaObject activity, string type)
		{
			Debug.Log("[ad sdk] video " + type + " played to its end");
			com.unity3d.player.UnityPlayer.UnitySendMessage(handle, "handleResult", "1");
		}

		public static void showVideoIcon(string image, string position, int x, int y, int w, int h, bool animation) => icon = true;

		public static void hiddenVideoIcon() => icon = false;

		// The icon is a 200-px square in the bottom-right corner (the engine's y counts from the bottom).
		public static bool checkVideoIconClick(float x, float y) => icon && x >= Screen.width - 200 && y <= 200;
	}
}

namespace com.ltjoy.LtPaySdk2
{
	// The billing SDK: there is no billing service here, so every charge answers unpaid.
	public class LtPayJoy
	{
		static string handle;

		public static void onCreate(AndroidJavaObject activity) => Debug.Log("[pay sdk] started");

		public static void setHandleName(string name) => handle = name;

		public static void doCharge(int payid, string payStr)
		{
			Debug.Log("[pay sdk] charge " + payid + " not paid");
			com.unity3d.player.UnityPlayer.UnitySendMessage(handle, "handleResult", "0," + payid + "," + payStr);
		}
	}
}
