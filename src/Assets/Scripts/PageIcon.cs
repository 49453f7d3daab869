/*
 * Toggles a page-indicator child between its current-page and other-page sprites.
 */
using UnityEngine;

class PageIcon : MonoBehaviour {

	GameObject	m_IconNowPage;
	GameObject	m_IconPage;

	// Use this for initialization
	void Awake () {
		m_IconNowPage = this.transform.FindChild( "Sprite (icon_nowpage)" ).gameObject;
		m_IconPage = this.transform.FindChild( "Sprite (icon_page)" ).gameObject;
	}

	public void SetNowPage( bool is_nowpage )
	{
		NGUITools.SetActive( m_IconNowPage, is_nowpage );
		NGUITools.SetActive( m_IconPage, !is_nowpage );
	}
}
