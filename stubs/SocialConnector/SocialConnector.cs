// Stand-in for the SocialConnector plug-in (native share sheet). GameController.cs only names the namespace
// (`using SocialConnector;`) and calls nothing in it; this type gives the namespace its existence.
namespace SocialConnector
{
	public static class SocialConnector
	{
	}
}
