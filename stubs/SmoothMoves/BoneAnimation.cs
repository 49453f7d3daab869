// Stand-in for SmoothMoves' BoneAnimation (bone-animated character), written from the game's calls: Play a named
// clip, Stop, and isPlaying while the clip's length (scaled time) has not run; the bones themselves are not drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
	public class BoneAnimation : MonoBehaviour
	{
		[Serializable]
		public class Clip
		{
			public string name;
			public float length = 1f;
			public bool loop;
		}

		public List<Clip> clips = new List<Clip>();   // the host declares the character's clips here
		public float defaultLength = 1f;              // for a clip not in the list

		[NonSerialized] public string playingClip;
		[NonSerialized] float m_StartTime;

		public bool isPlaying
		{
			get
			{
				if (playingClip == null) return false;
				Clip c = clips.Find(x => x.name == playingClip);
				return (c != null && c.loop) || Time.time - m_StartTime < (c != null ? c.length : defaultLength);
			}
		}

		public void Play(string clipName)
		{
			Play(clipName, PlayMode.StopSameLayer);
		}

		public void Play(string clipName, PlayMode mode)
		{
			playingClip = clipName;
			m_StartTime = Time.time;
		}

		public void Stop()
		{
			playingClip = null;
		}
	}
}
