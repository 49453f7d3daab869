// Stand-in for SmoothMoves' BoneAnimation (bone-animated character), written from the game's calls: Play a named
// clip, Stop, and isPlaying while the clip's length (scaled time) has not run; the bones themselves are not drawn.
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : ClipTimer
	{
		public void Play(string clipName, PlayMode mode)
		{
			Play(clipName);
		}
	}
}
