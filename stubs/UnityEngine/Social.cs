// Stand-in for Unity's Social API (achievements): records and prints each call, reports success.
// Not Unity's code: written from the calls GooglePlayGameService makes, with Unity's public names.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Social
	{
		// "id progress" of each report, in order
		public static readonly List<string> Reported = new List<string>();
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Reported.Add(achievementID + " " + progress);
			UnityHost.Print("[Social] ReportProgress " + achievementID + " " + progress);
			if (callback != null) callback(true);
		}
		public static void ShowAchievementsUI() { UnityHost.Print("[Social] ShowAchievementsUI"); }
		public static void ShowLeaderboardUI() { UnityHost.Print("[Social] ShowLeaderboardUI"); }
	}
}
