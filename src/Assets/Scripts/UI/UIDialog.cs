/*
 * Modal dialog that shows a message with an OK button, Yes/No buttons or no buttons, keeps the
 * caller's callback, and reports the chosen button when it closes. Each Show method calls Open
 * first, which resets the choice to NONE and starts a 0.3 s scale-up tween, and then sets the text
 * and the button visibility. A button handler records its choice and calls Close, which fires the
 * stored callbacks and then clears them.
 */
using UnityEngine;

public class UIDialog : UIController
{
	OnPressedOK				actionOnOK;
	OnPressedYesNo			actionOnYesNo;

	//Objects
	[SerializeField]
	GameObject				m_ScaleObject;

	[SerializeField]
	UIPanel					m_CommonPanel;

	[SerializeField]
	GameObject				m_ButtonOK;
	[SerializeField]
	GameObject				m_ButtonYes;
	[SerializeField]
	GameObject				m_ButtonNo;
	[SerializeField]
	GameObject				m_ButtonBack;

	[SerializeField]
	UILabel					m_CommonMessage;

	/// <summary>
	/// Keeps its NONE value when the dialog closes without a button choice, as through OnPushClose,
	/// so the Yes/No callback can receive NONE.
	/// </summary>
	DIALOG_BUTTON			m_SelectedButton;

	void Start()
	{
	}

	public override void Open()
	{
		base.Open();

		m_SelectedButton			= DIALOG_BUTTON.NONE;
		m_ScaleObject.transform.localScale		= new Vector3( 0.1f, 0.1f, 1f );
		// With ignoretimescale set, the pop-in still plays while Time.timeScale is zero.
		iTween.ScaleTo( m_ScaleObject, iTween.Hash( "x", 1f, "y", 1f, "time", 0.3f, "islocal", true, "ignoretimescale", true ) );
	}

	public override void Close()
	{
		base.Close();
		// The OK callback runs only for an OK press, but the Yes/No callback below gets whatever
		// was chosen.
		if( actionOnOK != null )
		{
			if( m_SelectedButton == DIALOG_BUTTON.OK )
			{
				actionOnOK();
			}
		}
		if( actionOnYesNo != null )
		{
			actionOnYesNo( m_SelectedButton );
		}

		// Clearing both callbacks means each one fires at most once per Show call.
		actionOnOK = null;
		actionOnYesNo = null;

		ButtonLock = false;
	}


	/// <summary>
	/// 「NO」ボタンが押された
	/// </summary>
	void OnPushNo()
	{
		m_SelectedButton = DIALOG_BUTTON.NO;
		Close();
	}

	/// <summary>
	/// 「YES」ボタンが押された
	/// </summary>
	void OnPushYes()
	{
		m_SelectedButton = DIALOG_BUTTON.YES;
		Close();
	}

	/// <summary>
	/// 「OK」ボタンが押された
	/// </summary>
	void OnPushOK()
	{
		m_SelectedButton = DIALOG_BUTTON.OK;
		Close();
	}

	/// <summary>
	/// 「Close」ボタンが押された
	/// </summary>
	void OnPushClose()
	{
		OnButtonPush(() => {
			// Shrinks the dialog back to 0.1, and the tween's oncomplete then calls Close with the
			// choice still NONE.
			iTween.ScaleTo( m_ScaleObject, iTween.Hash( "x", 0.1f, "y", 0.1f, "time", 0.3f, "islocal", true, "oncomplete", "Close", "oncompletetarget", gameObject, "ignoretimescale", true ) );
		});
	}

	public void ShowOK( string message, OnPressedOK onOK = null )
	{
		Open();
		if( ( onOK != null ) )
		{
			actionOnOK = onOK;
		}
		m_CommonPanel.gameObject.SetActive( true );
		m_CommonMessage.text = message;
		m_ButtonYes.SetActive( false );
		m_ButtonNo.SetActive( false );
		m_ButtonOK.SetActive( true );
	}

	public void ShowYesNo( string message, OnPressedYesNo onYesNo = null )
	{
		Open();
		if( ( onYesNo != null ) )
		{
			actionOnYesNo = onYesNo;
		}
		m_CommonPanel.gameObject.SetActive( true );
		m_CommonMessage.text = message;
		m_ButtonYes.SetActive( true );
		m_ButtonNo.SetActive( true );
		m_ButtonOK.SetActive( false );
	}

	public void ShowMessage( string message )
	{
		Open();
		m_CommonPanel.gameObject.SetActive( true );
		m_CommonMessage.text = message;
		m_ButtonYes.SetActive( false );
		m_ButtonNo.SetActive( false );
		m_ButtonOK.SetActive( false );
	}

}
