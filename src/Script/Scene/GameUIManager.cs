/*
 * GameUI is the in-game button panel. Its Press methods play a confirm or cancel sound and call
 * into GameController, and each frame it switches the hint button between a numbered look and a
 * covered look based on the saved hint count. GameUIManager is an EX2D_GUIController whose
 * back-key handling does nothing.
 */
using UnityEngine;

public class GameUI : EX2D_GUIController
{
	public exSprite m_HintFrame;
	public exSpriteFont m_HintFont;
	public exAtlas m_Atlas;
	
    public GameObject m_Ad;
	public GameObject m_HintCover;
	public Collider m_HintCollision;

    // Use this for initialization
    public override void Initialize()
    {
		// Initialize runs from the base Awake, so in release builds m_Ad is hidden before the
		// panel is first shown.
		if( Property.release )
		{
	        // Debugのみ表示
	        if (m_Ad != null)
	        {
	            m_Ad.SetActive(false);
	        }
		}
    }

    public override void Open(string animationName)
    {
        base.Open(animationName);
    }

    public override void Close(string animationName)
    {

        base.Close(animationName);
    }

    protected override void PlayOpenAnimation(string animationName)
    {
        base.PlayOpenAnimation(animationName);
    }

    protected override void PlayCloseAnimation(string animationName)
    {

        base.PlayCloseAnimation(animationName);
    }



    public override void OnOpened()
    {
        base.OnOpened();
    }

    public override void OnClosed()
    {
        base.OnClosed();
    }
	
	public void PressPause()
	{
		App.Sound.PlaySE( "OK" );
		GameController.GetInstance().ApplyPause();
	}
	
	public void PressRetry()
	{
		// Raised before the retry so the next stage entry hands a higher lose count to the hint
		// pulse, which starts at three.
		GameController.GetInstance().ContiLoseCount++;
		App.Sound.PlaySE( "OK" );
		GameController.GetInstance().RetryStage();
	}
	
	public void PressHint()
	{
		// The hint is refused with the cancel sound while CheckInputState is true, while hint mode
		// is on, or outside the PLAYER_WAIT and PLAYER_SWIPE states.
		if( GameController.CheckInputState() )
		{
			App.Sound.PlaySE( "CANCEL" );
			return;
		}
		
		if( GameController.GetInstance().GetHintMode() )
		{
			App.Sound.PlaySE( "CANCEL" );
			return;
		}
		
		if ( GameController.GetInstance().GetCurrentStateNo() == GameController.STATE.PLAYER_WAIT ||
			 GameController.GetInstance().GetCurrentStateNo() == GameController.STATE.PLAYER_SWIPE
			 )
		{
			App.Sound.PlaySE( "OK" );
			GameController.GetInstance().ChangeState( GameController.STATE.HINT_USE );	
			return;
		}
		
		App.Sound.PlaySE( "CANCEL" );
	}
	
	public void PressStageSelect()
	{
		App.Sound.PlaySE( "OK" );
        GameController.GetInstance().StageSelect();
	}
	
	protected override void OnUpdateMain()
	{
		// Runs even while the panel is disabled. With no hints left, the collider is turned off so
		// the GUI raycast cannot reach the button.
		if ( CustomSaveData.save_field.hintCount > 0 )
		{
			m_HintCover.gameObject.SetActive( false );
			m_HintFrame.SetSprite( m_Atlas , m_Atlas.GetIndexByName( "button_hint_num" ) , false );
			m_HintFont.text = CustomSaveData.save_field.hintCount.ToString();
			m_HintFont.gameObject.SetActive( true );
			m_HintCollision.enabled = true;
		}
		else
		{
			m_HintCover.gameObject.SetActive( true );
			m_HintFrame.SetSprite( m_Atlas , m_Atlas.GetIndexByName( "button_hint" ) , false );
			m_HintFont.gameObject.SetActive( false );
			m_HintCollision.enabled = false;
		}
	}
	
}

public class GameUIManager : EX2D_GUIController
{
	void Awake()
	{
	}

	public override void OnEscape()
	{
	}

	public void Pause()
	{
	}
}
