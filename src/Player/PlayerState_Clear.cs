/*
 * On entry, plays clear_start only when star mode is off or the current object has at least 3
 * stars; Update then restarts clear_loop whenever no clip is playing.
 */
using UnityEngine;

public class PlayerState_Clear : State<Player>
{
	bool m_Flag = true;

	public override void OnEnter()
	{
		if ( CustomSaveData.save_field.starModeFlag )
		{
			m_Flag = ( GameController.GetInstance().CurrentObject.StarCount >= 3 );
		}
		else
		{
			m_Flag = true;
		}
		
		if ( m_Flag )
		{
			Owner.ApplyAnimation( "clear_start" );
		}
	}

	public override void OnExit()
	{
	}

	void Update()
	{
		if ( m_Flag )
		{
			if ( Owner.IsAnimComplete( "clear_start" ) )
			{
				Owner.ApplyAnimation( "clear_loop" );
			}
		}
	}
}
