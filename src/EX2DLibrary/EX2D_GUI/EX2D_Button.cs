/*
 * Button component called by a GUI controller on a tap or touch. It can play a click sound, then
 * passes itself on, either through delegates bound to the callback object's EX2D_GUIController or
 * through SendMessage using MethodToInvoke. ButtonEnable gates every callback.
 */
using UnityEngine;
using System;

public class EX2D_Button : MonoBehaviour {
	
	public GameObject CallBackClass;
	public string MethodToInvoke;
	private OnButtonPressedDelegate MethodDelegate;
	private OnButtonTouchedDelegate OnTouchedDelegate;
	public UnityEngine.Object PayloadObject;
	public string AliasName;
	public bool UseClickSound;
	public string ClickSoundName;
	
	public bool ButtonEnable = true;
	public bool ButtonScaleEnable = true;
	
	public int id = 0;
	
	
	// Use this for initialization
	void Start () {
		// Delegates are bound only when no method name is given; a named method is reached later
		// through SendMessage instead.
		if (CallBackClass != null && MethodToInvoke == string.Empty)
		{
			MethodDelegate = new OnButtonPressedDelegate(CallBackClass.GetComponent<EX2D_GUIController>().OnButtonPressed);
			OnTouchedDelegate = new OnButtonTouchedDelegate(CallBackClass.GetComponent<EX2D_GUIController>().OnButtonTouched);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InvokeCallBack()
	{
		if (!ButtonEnable)
		{
			return;
		}
		
		if (UseClickSound && ClickSoundName!=string.Empty)
		{
			// MUSIT SE再生
			App.Sound.PlaySE( ClickSoundName  );
		}
		if (MethodDelegate != null)
		{
			// The delegate path wins when no method name is set. Otherwise the message is sent
			// with this button as its argument, and DontRequireReceiver keeps a missing method
			// from raising an error.
			if (MethodToInvoke == string.Empty || MethodToInvoke == null)
			{
				MethodDelegate.Invoke (this);
				return;
			}
		}
		if (CallBackClass != null && MethodToInvoke != null && MethodToInvoke != string.Empty)
		{
			CallBackClass.SendMessage(MethodToInvoke, this, SendMessageOptions.DontRequireReceiver);
		} 
	}	

	public void OnTouchBeganCallBack()
	{
		if (!ButtonEnable)
		{
			return;
		}		
		
		// Unlike InvokeCallBack, this does not check the sound name for empty.
		if(UseClickSound)
		{
			// MUSIT SE再生
			App.Sound.PlaySE( ClickSoundName );
		}
		
		if (OnTouchedDelegate != null)
		{
			OnTouchedDelegate.Invoke (this);
			return;
		}
	}	
	
	public void OnTouchMoveCallBack()
	{
		if (!ButtonEnable)
		{
			return;
		}		
		
		if(UseClickSound)
		{
			// MUSIT SE再生
			App.Sound.PlaySE( ClickSoundName );
		}
		
		if (OnTouchedDelegate != null)
		{
			OnTouchedDelegate.Invoke (this);
			return;
		}
	}		
}
