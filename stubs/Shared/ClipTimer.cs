// Shared by the stand-ins for SmoothMoves' BoneAnimation and ex2D's exSpriteAnimation (both plug-ins are outside
// code): a named clip plays for its length in scaled time (or until Stop when it loops); nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ClipTimer : MonoBehaviour
{
	[Serializable]
	public class Clip
	{
		public string name;
		public float length = 1f;
		public bool loop;
	}

	public List<Clip> clips = new List<Clip>();   // the host declares the clips here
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
		playingClip = clipName;
		m_StartTime = Time.time;
	}

	public void Stop()
	{
		playingClip = null;
	}
}
