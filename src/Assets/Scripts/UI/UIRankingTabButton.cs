/*
 * Always shows the tab's label and toggles its on and off graphics so exactly one of the two is
 * active.
 */
using UnityEngine;

public class UIRankingTabButton : MonoBehaviour
{
	[SerializeField]	GameObject		m_Label;
	[SerializeField]	GameObject		m_OnButton;
	[SerializeField]	GameObject		m_OffButton;

	public void SetActiveButton( bool active )
	{
		NGUITools.SetActive( m_Label, true );
		NGUITools.SetActive( m_OnButton, active );
		NGUITools.SetActive( m_OffButton, !active );
	}
}
