// Stand-in for the Google Play Games plug-in. GameController.cs only names the namespace (`using GooglePlayGames;`);
// achievements go through UnityEngine.Social (GooglePlayGameService). This type gives the namespace its existence.
namespace GooglePlayGames
{
	public static class PlayGamesPlatform
	{
	}
}
