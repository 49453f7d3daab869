// Stand-in for Unity's Social API (achievements): prints each call, reports success.
// Not Unity's code: written from the calls GooglePlayGameService makes, with Unity's public names.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			UnityHost.Print("[Social] ReportProgress " + achievementID + " " + progress);
			if (callback != null) callback(true);
		}
		public static void ShowAchievementsUI() { UnityHost.Print("[Social] ShowAchievementsUI"); }
	}
}
