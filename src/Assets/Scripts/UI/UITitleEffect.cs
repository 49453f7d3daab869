/*
 * Bounces the title logo: each call shrinks it to a tenth of its first-seen width and height, then
 * iTween eases it back over m_Time seconds.
 */
using UnityEngine;

/// <summary>
/// タイトルロゴの演出.
/// </summary>
public class UITitleEffect : MonoBehaviour
{
	// 演出の時間.
	[SerializeField]
	private float	m_Time = 0.8f;

	private Vector3	m_Scale;
	private bool	m_ScaleStored = false;

	/// <summary>
	/// 演出をかける. ロゴを小さくしてから元の大きさへ弾ませる.
	/// </summary>
	public void ApplyEffect()
	{
		// Stored on the first call only, so a repeat call mid-bounce never targets a shrunken
		// scale.
		if( !m_ScaleStored )
		{
			m_Scale = transform.localScale;
			m_ScaleStored = true;
		}
		iTween.Stop( gameObject );
		transform.localScale = new Vector3( m_Scale.x * 0.1f, m_Scale.y * 0.1f, m_Scale.z );
		iTween.ScaleTo( gameObject, iTween.Hash( "x", m_Scale.x, "y", m_Scale.y, "time", m_Time, "islocal", true, "easetype", iTween.EaseType.easeOutBounce ) );
	}
}
