/*
 * Google+ panel that dims the screen while open and polls the native connection state every frame
 * to show or hide its buttons. In result mode only sharing is offered. Otherwise the sign-out and
 * disconnect buttons are also shown, and losing the connection closes the panel. To share, it asks
 * GameControl to build a message through SendMessage and then posts the text GameControl holds.
 */
using UnityEngine;

public class UIGooglePlus : UIController
{
	bool			m_ResultMdoe		= false;
	bool			m_Connected			= false;

	// Game Object
	[SerializeField]
	GameObject		m_SignInButton;
	[SerializeField]
	GameObject		m_ShareButton;
	[SerializeField]
	GameObject		m_SignOutButton;
	[SerializeField]
	GameObject		m_DisconnectButton;

	public override void Open()
	{
		App.UI.DispFade( 0.7f );

		base.Open();

		UpdateButtonState();
	}

	public override void Close()
	{
		App.UI.DispFade( 0f );

		base.Close();
	}

	void Update()
	{
		UpdateButtonState();
	}

	void OnPushClose()
	{
		Close();
	}

	void OnPushSignIn()
	{
		Native.signInGooglePlus();
	}

	public void OnPushShare()
	{
		if( !Native.isConnectedGooglePlus() )
		{
			return;
		}
		
		Native.SNSTrackPageView( "/google" );

		if( m_ResultMdoe )
		{
			// Unity's SendMessage runs the handler before it returns, so GooglePlusMessage below
			// already holds the new text.
			App.GameControl.SendMessage( "OnRequestCreateResultGooglePlusMessage" );
		}
		else
		{
			App.GameControl.SendMessage( "OnRequestCreateGooglePlusMessage" );
		}
		App.UI.PostGooglePlus( App.GameControl.GooglePlusMessage );
	}

	void OnPushSignOut()
	{
		m_Connected = false;
		Native.signOutGooglePlus();
		OnPushClose();
	}

	void OnPushDisconnect()
	{
		m_Connected = false;
		Native.disconnectedGooglePlus();
		OnPushClose();
	}

	/// <summary>
	/// ボタン表示更新
	/// </summary>
	void UpdateButtonState()
	{
		m_Connected = Native.isConnectedGooglePlus();

		// The sign-in button is hidden in every state.
		NGUITools.SetActive(m_SignInButton, false);
		NGUITools.SetActive(m_ShareButton, m_Connected);

		if( !m_ResultMdoe )
		{
			NGUITools.SetActive(m_SignOutButton, m_Connected);
			NGUITools.SetActive(m_DisconnectButton, m_Connected);
			if (!m_Connected)
			{
				OnPushClose();
			}

		}
		else
		{
			NGUITools.SetActive(m_SignOutButton, false);
			NGUITools.SetActive(m_DisconnectButton, false);
		}


	}

	public bool ResultMode
	{
		set { m_ResultMdoe = value; }
	}

}
