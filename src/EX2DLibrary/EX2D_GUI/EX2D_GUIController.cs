/*
 * Base class for a GUI panel driven by touch or mouse. Each frame it runs OnUpdateMain, then, only
 * while ControllerEnabled is on, reads input and raycasts through GUICamera onto colliders in
 * GUILayerMask. It scales up the pressed EX2D_Button and, when the release lands on the same
 * button, invokes that button's callback. Open and Close move currentState between Closed,
 * Opening, Opened and Closing; subclasses override the animation hooks and call OnOpened or
 * OnClosed to finish a transition.
 */
using UnityEngine;
using System;

public class EX2D_GUIController : MonoBehaviour {
	
	public enum State
	{
		Idle,   		// nothing going on
		Opening,		// animating transition
		Opened,			// completely open
		Closing,		// animating transition
		Closed,     	// completely closed
	};
	
	State currentState = State.Closed;
	public Camera GUICamera;
	public LayerMask GUILayerMask;
	/// <summary>
	/// Pressed buttons are multiplied by this on press and divided by it on release, so a scale of
	/// 1 becomes 1.05 and then returns to 1.
	/// </summary>
	static Vector3 mPressedScale = new Vector3(1.05f, 1.05f, 1f);
	
	public bool ControllerEnabled;
	public bool BackKeyEnabled;
	
	public State GetState() { return currentState; }
	
	public bool CurrentFlag = false;
	
	private GameObject dummyBackKeyButton;

	protected UnityEngine.Object payloadObject;
	
	public Vector3 aInputPosition;
	protected Vector3 mBeginInputPosition;
	protected Vector3 mPrevInputPosition;
	protected string mBeginInputButton;
	
	protected EX2D_Button mPressedButton;
	
	/// <summary>
	/// True during an open or close animation; while it holds, CheckTouch fires no button callbacks
	/// on release.
	/// </summary>
	protected bool IsMoving()
	{
		return ((currentState == State.Opening) || (currentState == State.Closing));
	}	
	
	void Awake () {
		Initialize();
	}
	
	void Start() {
		// Creates a child button named ButtonBack whose callback object is this controller.
		dummyBackKeyButton = new GameObject("ButtonBack");
		EX2D_Button button = dummyBackKeyButton.AddComponent<EX2D_Button>();
		button.CallBackClass = this.gameObject;
		dummyBackKeyButton.transform.parent = this.gameObject.transform;
	}
	
	void Update () {
		
		// OnUpdateMain runs even while the controller is disabled; input handling and OnUpdateSub
		// do not.
		OnUpdateMain();
		
		if( ControllerEnabled == false )
		{
			return;
		}
		
		CheckTouch();
		
		OnUpdateSub();
	}
	
	protected void CheckTouch()
	{
		TouchPhase phase = TouchPhase.Canceled;
		if( Input.touchCount > 0 )
		{
			aInputPosition = Input.GetTouch(0).position;
			phase = Input.GetTouch(0).phase;
		}
		else
		{
			// Mouse emulation of a single touch. The press frame records the position so that it
			// does not also count as Moved. A held button that has moved since the last recorded
			// position counts as Moved, and a release overrides both as Ended.
			if(Input.GetMouseButtonDown(0))
			{
				phase = TouchPhase.Began;
				mPrevInputPosition = Input.mousePosition;
			}
			if (Input.GetMouseButton(0) && mPrevInputPosition != Input.mousePosition)
			{
				phase = TouchPhase.Moved;
			}
			if(Input.GetMouseButtonUp(0))
			{
				phase = TouchPhase.Ended;
			}
			aInputPosition = Input.mousePosition;
		}

		if( phase == TouchPhase.Began)
		{
			mBeginInputPosition = aInputPosition;
			mBeginInputButton = string.Empty;
			Ray ray = GUICamera.ScreenPointToRay( aInputPosition );
			RaycastHit hit;
			if (Physics.Raycast( ray, out hit, 1000, GUILayerMask.value ) )
			{
				EX2D_Button button = hit.collider.gameObject.GetComponent<EX2D_Button>();
				if( button != null )
				{
					mBeginInputButton = button.name;
					mPressedButton = button;
					if(mPressedButton.ButtonScaleEnable)
					{
						Vector3 scale = mPressedButton.gameObject.transform.localScale;
						mPressedButton.gameObject.transform.localScale = new Vector3(scale.x*mPressedScale.x, scale.y*mPressedScale.y,scale.z*mPressedScale.z);
					}
			
					// Touch-began callbacks fire only for buttons whose callback object has the
					// same name as this controller; other buttons under the ray are only scaled.
					if (mPressedButton.CallBackClass != null && mPressedButton.CallBackClass.name == this.gameObject.name)
					{
						mPressedButton.OnTouchBeganCallBack();
					}
				}
			}
			
			OnTouchBegan();
		}
		else if( phase == TouchPhase.Moved)
		{
			mPrevInputPosition = aInputPosition;
			OnTouchMoved();
		}
		else if( phase == TouchPhase.Ended)
		{
			bool res = OnTouchEnded();
			if(res)
			{
				Ray ray = GUICamera.ScreenPointToRay( aInputPosition );
				RaycastHit hit;
				if (Physics.Raycast( ray, out hit, 1000, GUILayerMask.value ) )
				{
					EX2D_Button button = hit.collider.gameObject.GetComponent<EX2D_Button>();
					// Comparing with the name stored at Began means that pressing one button and
					// releasing on another fires nothing. If OnTouchEnded returns false, this
					// check is skipped entirely.
					if( button != null && button.name == mBeginInputButton)
					{
						if (button.CallBackClass != null && !IsMoving()  && button.enabled && button.CallBackClass.name == this.gameObject.name)
						{
							button.InvokeCallBack();
						}
					}
				}
			}
			
			// The scale is restored whether or not a callback fired, and the reference is cleared
			// so the next press starts fresh.
			if( mPressedButton && mPressedButton.ButtonScaleEnable )
			{
				Vector3 scale = mPressedButton.gameObject.transform.localScale;
				mPressedButton.gameObject.transform.localScale = new Vector3(scale.x/mPressedScale.x, scale.y/mPressedScale.y, scale.z/mPressedScale.z);
			}
			mPressedButton = null;
		}
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			OnEscape();
		}		
	}
	
	private void CheckTransition()
	{
		// Check for state transition
		switch (currentState)
		{
		case State.Opening:
		{
			break;
		}
		
		case State.Closing:
		{
			break;
		}
		}
	}
	
	public virtual void Open(string animationName)
	{
		gameObject.SetActive(true);
		
		AssignLocalizedStrings();
		
		// The name "None" opens the panel at once; any other name enters Opening and leaves
		// completion to OnOpened.
		if(animationName.Equals("None"))
		{
			currentState = State.Opened;
			ControllerEnabled = true;
			OnOpened();
		}
		else
		{
			PlayOpenAnimation(animationName);
		}
	}	
	
	public virtual void Open(string animationName, UnityEngine.Object payload)
	{
		payloadObject = payload;
		this.Open( animationName );
	}	
	
	public virtual void Close(string animationName)
	{
		// Any payload given to Open is destroyed here, before either close path runs.
		if (payloadObject != null)
		{
			GameObject.Destroy(payloadObject);
			payloadObject = null;
		}
	
		if(animationName.Equals("None"))
		{
			currentState = State.Closed;
			ControllerEnabled = false;
			OnClosed();
			gameObject.SetActive(false);
		}
		else
		{
			ControllerEnabled = false;
			PlayCloseAnimation(animationName);
		}
	}
	
	protected virtual void AssignLocalizedStrings()
	{
	}
	
	protected virtual void PlayOpenAnimation(string animationName)
	{
		currentState = State.Opening;
	}
	
	protected virtual void PlayCloseAnimation(string animationName)
	{
		currentState = State.Closing;
	}
	
	public virtual void OnOpened()
	{
		currentState = State.Opened;
		ControllerEnabled = true;
	}
	
	public virtual void OnClosed()
	{
		currentState = State.Closed;
		ControllerEnabled = false;
		gameObject.SetActive(false);
	}
	
	public virtual void OnButtonPressed(EX2D_Button iButton) {}
	
	protected virtual void OnUpdateMain(){}
	
	protected virtual void OnUpdateSub(){}
	
	protected virtual bool OnTouchBegan() { return true; }
	
	protected virtual bool OnTouchMoved() { return true; }
	
	protected virtual bool OnTouchEnded() { return true; }
	
	public virtual void OnButtonTouched( EX2D_Button iButton ) {}
	
	public virtual void Initialize(){}
	
	public virtual void OnEscape()
	{
		// The back key pauses the game only when both the controller and BackKeyEnabled are on.
		if( ControllerEnabled == true)
		{
			if(BackKeyEnabled)
			{
				GameController.GetInstance().ApplyPause();
				return;
			}
		}
	}
	
	public Camera GetCamera()
	{
		return GUICamera;
	}
}
