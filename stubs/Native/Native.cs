// Stand-in for the game's native Android/iOS plug-in (analytics, ads, Google+ sign-in, local notifications,
// installed-package checks, message boxes). Not rebuilt: each call prints "[Native] Name(args)" through
// UnityHost.Output; answers come from the settings below (network, installed packages, Google+ sign-in).
// Callbacks reach the scene as the plug-in's UnitySendMessage would: the receiving object by name (or by its
// component) and SendMessage.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class Native
{
	/// <summary>What IsConnectedNetwork answers; from env CHROMA_NETWORK (on|off, default on); the host/tests may set it.</summary>
	public static bool NetworkOn { get; set; } =
		!string.Equals(Environment.GetEnvironmentVariable("CHROMA_NETWORK"), "off", StringComparison.OrdinalIgnoreCase);

	/// <summary>The packages installed on the device; from env CHROMA_INSTALLED (comma-separated, default none).</summary>
	static readonly string[] s_Installed =
		(Environment.GetEnvironmentVariable("CHROMA_INSTALLED") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

	/// <summary>The game's own package, as the device knows it; the host sets it. Its maker's apps share its prefix.</summary>
	public static string AppPackage { get; set; } = "";

	/// <summary>Whether a Google+ sign-in succeeds; from env CHROMA_GOOGLE_PLUS (ok|fail, default fail).</summary>
	static readonly bool s_GooglePlusSignInOk =
		string.Equals(Environment.GetEnvironmentVariable("CHROMA_GOOGLE_PLUS"), "ok", StringComparison.OrdinalIgnoreCase);
	static bool s_GooglePlusConnected;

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
	public static bool checkInstallPackage(string package) { Print("checkInstallPackage", package); return Array.IndexOf(s_Installed, package) >= 0; }

	// The installed apps of the game's maker: the packages under the game's own prefix, the game left out.
	public static int getInstalledBrarovikApplicationCount()
	{
		Print("getInstalledBrarovikApplicationCount");
		string prefix = AppPackage.Substring(0, AppPackage.LastIndexOf('.') + 1);
		return Array.FindAll(s_Installed, p => p.StartsWith(prefix) && p != AppPackage).Length;
	}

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

	// Google+: available on the device; a sign-in succeeds or fails as the setting says and tells the SNS screen.
	public static bool isEnableGooglePlus() { Print("isEnableGooglePlus"); return true; }
	// Read every frame while the Google+ screen is open: not printed.
	public static bool isConnectedGooglePlus() { return s_GooglePlusConnected; }
	public static void signInGooglePlus()
	{
		Print("signInGooglePlus");
		s_GooglePlusConnected = s_GooglePlusSignInOk;
		SendToScene("Panel SNS", "UISNS", s_GooglePlusConnected ? "OnSuccessSigninGooglePlus" : "OnFailedSigninGooglePlus", null);
	}
	public static void signOutGooglePlus() { Print("signOutGooglePlus"); s_GooglePlusConnected = false; }
	public static void disconnectedGooglePlus() { Print("disconnectedGooglePlus"); s_GooglePlusConnected = false; }
	public static void postGooglePlus(string message) { Print("postGooglePlus", message); }

	// The user key: SHA-256 of user name + machine name, handed to RankingController.getUniqueId.
	public static void getUserKey()
	{
		Print("getUserKey");
		byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.UserName + "@" + Environment.MachineName));
		SendToScene("RankingController", "RankingController", "getUniqueId", Convert.ToHexString(hash).ToLowerInvariant());
	}
}
