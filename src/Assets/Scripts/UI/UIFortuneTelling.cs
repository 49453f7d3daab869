/*
 * Hides ads while open, and on close restores them and signals the UI camera; its close button
 * switches the app to the menu state.
 */
using UnityEngine;

public class UIFortuneTelling : UIController
{
	[SerializeField]
	UIButton				m_ToTitleButton;

	[SerializeField]
	UISprite				m_BackgroundSprite;


	public override void Open()
	{
		float width = 800;
		if( App.GameControl.LandscapeMode )
		{
			width = 480  ;
		}

		base.Open();

		float bottom = Root.manualHeight /2f;
		bottom -= 24;

		float magnification = (float)Screen.width / (float)Screen.height;
		// Puts the button 24 units inside the top-left corner: in portrait, width 800 at aspect
		// 0.6 gives x = -240 + 24 = -216.
		m_ToTitleButton.transform.localPosition = new Vector3( -width * magnification /2 + 24 , bottom , m_ToTitleButton.transform.localPosition.z );

		Native.enableAds(false);
	} 

	public override void Close()
	{
		base.Close();
		Native.enableAds(true);
		App.UI.SetUICameraFortuneEnd(true);

	}

	void OnPushClose()
	{
		App.State.Change( ApplicationManager.STATE.MENU );
	}

}
