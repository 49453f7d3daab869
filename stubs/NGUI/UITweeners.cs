// Stand-in for NGUI 2.x tweeners (UITweener, TweenPosition, TweenScale) and AnimatedAlpha, written from the
// game's calls: a tweener moves its object's localPosition/localScale from `from` to `to` over `duration`
// each Update while enabled, and calls onFinished when a one-shot play ends.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public delegate void OnFinished(UITweener tween);

	public Style style = Style.Once;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public OnFinished onFinished;

	[NonSerialized] float m_Factor;
	[NonSerialized] float m_Direction = 1f;

	// the tween's position, 0 at `from`, 1 at `to`

	float amountPerDelta { get { return duration > 0f ? 1f / duration : 1000f; } }

	protected void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		m_Factor += amountPerDelta * m_Direction * delta;
		if (style == Style.Loop)
		{
			if (m_Factor > 1f) m_Factor -= Mathf.Floor(m_Factor);
		}
		else if (style == Style.PingPong)
		{
			if (m_Factor > 1f) { m_Factor = 1f - (m_Factor - Mathf.Floor(m_Factor)); m_Direction = -m_Direction; }
			else if (m_Factor < 0f) { m_Factor = -m_Factor; m_Factor -= Mathf.Floor(m_Factor); m_Direction = -m_Direction; }
		}
		if (style == Style.Once && (m_Factor > 1f || m_Factor < 0f))
		{
			m_Factor = Mathf.Clamp01(m_Factor);
			Sample(m_Factor);
			if (onFinished != null) onFinished(this);
			if ((m_Factor == 1f && m_Direction > 0f) || (m_Factor == 0f && m_Direction < 0f)) enabled = false;
		}
		else Sample(m_Factor);
	}

	// plays towards `to` (forward) or back towards `from` from where the tween is
	public void Play(bool forward)
	{
		m_Direction = forward ? 1f : -1f;
		enabled = true;
	}

	// back to the start of the current direction
	public void Reset()
	{
		m_Factor = m_Direction < 0f ? 1f : 0f;
		Sample(m_Factor);
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float factor)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}

// alpha is driven by an Animation; each LateUpdate hands it to the widget on the same object
public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	void LateUpdate()
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = alpha;
	}
}
