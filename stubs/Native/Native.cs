// Stand-in for the game's native Android/iOS plug-in (analytics, ads, Google+ sign-in, local notifications,
// installed-package checks, message boxes). Not rebuilt: each call prints "[Native] Name(args)" through
// UnityHost.Output; answers come from the settings below. Callbacks reach the scene as the plug-in's
// UnitySendMessage would: the receiving object by name (or by its component) and SendMessage.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class Native
{
	/// <summary>What IsConnectedNetwork answers; from env CHROMA_NETWORK (on|off, default on); the host/tests may set it.</summary>
	public static bool NetworkOn { get; set; } =
		!string.Equals(Environment.GetEnvironmentVariable("CHROMA_NETWORK"), "off", StringComparison.OrdinalIgnoreCase);

	static void Print(string name, params object[] args)
	{
		string[] parts = new string[args.Length];
		for (int i = 0; i < args.Length; i++)
		{
			object a = args[i];
			parts[i] = a is string ? "\"" + a + "\"" : a is bool ? ((bool)a ? "true" : "false") : Convert.ToString(a);
		}
		UnityHost.Output("[Native] " + name + "(" + string.Join(", ", parts) + ")");
	}

	// Like UnitySendMessage(objectName, method, message): the object by its component type, else by its name.
	static void SendToScene(string objectName, string typeName, string method, object arg)
	{
		GameObject target = null;
		foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type t = asm.GetType(typeName);
			if (t == null) continue;
			Component c = UnityEngine.Object.FindObjectOfType(t) as Component;
			if (c != null) target = c.gameObject;
			break;
		}
		if (target == null) target = GameObject.Find(objectName);
		if (target == null)
		{
			UnityHost.Output("[Native] no receiver " + typeName + " for " + method);
			return;
		}
		target.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}

	public static bool IsConnectedNetwork() { Print("IsConnectedNetwork"); return NetworkOn; }
	public static bool checkInstallPackage(string package) { Print("checkInstallPackage", package); return false; }
	public static int getInstalledBrarovikApplicationCount() { Print("getInstalledBrarovikApplicationCount"); return 0; }

	// Read by SoundManager every frame: not printed. 0 = no other app holds the sound.
	public static int getSoundResume() { return 0; }

	public static void ShowMessage(string title, string text, string button)
	{
		Print("ShowMessage", title, text, button);
	}

	public static void TrackPageView(string page) { Print("TrackPageView", page); }
	public static void SNSTrackPageView(string page) { Print("SNSTrackPageView", page); }
	public static void enableAds(bool enable) { Print("enableAds", enable); }
	public static void loadingStart() { Print("loadingStart"); }
	public static void loadingStop() { Print("loadingStop"); }
	public static void ProcessKillCommit() { Print("ProcessKillCommit"); }

	public static void registerLocalNotification(int id, string title, string text, int afterSeconds)
	{
		Print("registerLocalNotification", id, title, text, afterSeconds);
	}

	public static void applicationQuit()
	{
		Print("applicationQuit");
		Application.Quit();
	}

	public static void OpenURL(string url) { Print("OpenURL", url); Application.OpenURL(url); }
	public static void OpenWhatsAppURL(string url) { Print("OpenWhatsAppURL", url); }
	public static void postFacebook(string linkUrl, string linkName, string description, string pictureUrl)
	{
		Print("postFacebook", linkUrl, linkName, description, pictureUrl);
	}

	// Google+: available on the device, never signed in; a sign-in fails and tells the SNS screen.
	public static bool isEnableGooglePlus() { Print("isEnableGooglePlus"); return true; }
	public static bool isConnectedGooglePlus() { Print("isConnectedGooglePlus"); return false; }
	public static void signInGooglePlus()
	{
		Print("signInGooglePlus");
		SendToScene("Panel SNS", "UISNS", "OnFailedSigninGooglePlus", null);
	}
	public static void signOutGooglePlus() { Print("signOutGooglePlus"); }
	public static void disconnectedGooglePlus() { Print("disconnectedGooglePlus"); }
	public static void postGooglePlus(string message) { Print("postGooglePlus", message); }

	// The user key: SHA-256 of user name + machine name, handed to RankingController.getUniqueId.
	public static void getUserKey()
	{
		Print("getUserKey");
		byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.UserName + "@" + Environment.MachineName));
		SendToScene("RankingController", "RankingController", "getUniqueId", Convert.ToHexString(hash).ToLowerInvariant());
	}
}
