/*
 * Name-entry dialog for ranking registration that dims the screen on enter and undims it on exit.
 * OK validates the typed name; if it passes, the name is saved, the dialog closes and the OK
 * callback runs. A failing name shows an alert, and the alert's OK button unlocks the buttons.
 * Cancel closes the dialog, unlocks and runs the cancel callback.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIRegisterRanking : UIController
{
	[SerializeField]	UIInput	m_UIInput;
	[SerializeField]	GameObject			m_NameAlert;
	private				Action				m_PushOKButtonAction;
	private				Action				m_PushCancelButtonAction;
	
	protected override	void	OnEnter()
	{
		if ( App.UI != null ) 
		{
			App.UI.DispFade( 0.7f );
		}
	}
	
	protected override	void	OnExit()
	{
		if ( App.UI != null ) 
		{
			App.UI.DispFade( 0.0f );
		}
	}
	
	private	bool	CheckInputName( string user_name )
	{
		if( user_name.Length == 0 )
		{
			return false;
		}
		for( int i = 0; i < user_name.Length; i++ )
		{
			if( char.IsSurrogate(user_name, i) )
			{
				return false;
			}
		}
		// Accepts only ASCII letters and digits, so "abc12" passes and "ab c" fails.
		if(!Regex.Match( user_name, "^[0-9A-Za-z]+$" ).Success)
		{
			return false;
		}
		return true;
	}
	
	private	void	OnPushOKButton()
	{
		OnButtonPush( () => 
			{
				string user_name	= m_UIInput.label.text;
				if( !CheckInputName( user_name ) )
				{
					NGUITools.SetActive( m_NameAlert, true );
					return;
				}
				// After a valid name the lock stays set, because this path never clears
				// ButtonLock.
				ButtonLock = true;
				SaveData.SystemSaveData.UserName	= user_name;
				SaveData.Save();
				Close();
				if( m_PushOKButtonAction != null )
				{
					m_PushOKButtonAction();
				}
			}
		);
	}

	private	void	OnPushCancelButton()
	{
		OnButtonPush( () => 
			{
				Close();
				ButtonLock = false;
				if( m_PushCancelButtonAction != null )
				{
					m_PushCancelButtonAction();
				}
			}
		);
	}

	private	void	OnPushNameAlertOKButton()
	{
		NGUITools.SetActive( m_NameAlert, false );
		ButtonLock = false;
	}

	public void SetActionPushOKButton( Action action )
	{
		m_PushOKButtonAction = action;
	}
	
	public void SetActionPushCancelButton( Action action )
	{
		m_PushCancelButtonAction = action;
	}

		private	void	OnPushPrivacyPlicy()
	{
		if( !Native.IsConnectedNetwork() )
		{
			Native.ShowMessage(App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_TITLE),
				App.UI.GetCommonMessage(Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE),
				App.UI.GetCommonMessage(Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION));
			return;
		}
		OnButtonPush(() => {
			// The menu's header web view is destroyed before the policy opens and is rebuilt in
			// OnCloseWevbiewPrivacyPlicy after the policy closes.
			App.UI.Menu.DestroyWebView();
			App.UI.PrivacyPolicy.Open();
			// The close button calls back to this object by this exact method name.
			App.UI.PrivacyPolicy.SetCloseButtonEvent( gameObject, "OnCloseWevbiewPrivacyPlicy");
		});
	}

	private void OnCloseWevbiewPrivacyPlicy()
	{
		App.UI.PrivacyPolicy.Close();
		App.UI.Menu.CreateHeaderWebView();
		ButtonLock = false;
	}
}
