/*
 * Shows a fading, sliding hint marker for the swipe expected at one input step. SetDir gets the
 * direction from the stage's normal or star-mode hint list through GetDir, derives a start point
 * and an end point from the given position, and starts a looping iTween move between them. Update
 * drives a clock that fades the exSprite's alpha in while the clock is between 0.8 and 1.8 seconds
 * and out otherwise. Clear zeroes the clock and the alpha. SetDir calls Clear last, and the
 * tween's oncomplete callback calls it again.
 */
using UnityEngine;
/// <summary>
/// ƒqƒ“ƒg—p‚Ì‰~Œ`gizmo•\¦
/// </summary>
public class HintFinger : MonoBehaviour
{
	public const int HINT_MAX = 20;

	Player.DIR m_Direction= Player.DIR.NONE;//•ûŒü

	Vector3 m_StartPosition= Vector3.zero;//s‹A‹——£
	Vector3 m_EndPosition= Vector3.zero;//s—ˆ‹——£
	
	float m_Time= 0.0f;
	
	exSprite m_Sprite= null;
	bool m_Flag= false;
	float m_Alpha = 0.0f;
 	void Update()
	{
		m_Time += Time.deltaTime;
		// The clock stops at 2 instead of wrapping, so after 1.8 s the sprite stays faded out
		// until Clear resets the clock.
		if (2 <= m_Time)
		{
			m_Time = 2;
		}

		if (m_Time >= 0.8f && 1.8f >= m_Time)
		{
			m_Flag = true;
		}
		else
		{
			m_Flag = false;
		}
		
		if(m_Flag)
		{
			// Alpha changes by 4 per second, so a full fade takes 0.25 s. Starting from Clear, the
			// sprite is fully opaque at about 1.05 s.
			m_Alpha += Time.deltaTime * 4.0f;
			if (1 <= m_Alpha)
			{
				m_Alpha = 1;
			}
		}
		else
		{
			m_Alpha -= Time.deltaTime * 4.0f;
			if (0 >= m_Alpha)
			{
				m_Alpha = 0;
			}
		}
		
		if(m_Sprite != null){
			m_Sprite.color = new Color(1, 1, 1, m_Alpha);
		}
	}
	//************************************************************************
	/// <summary>
	/// ì¬
	/// </summary>
	//************************************************************************
	public void SetDir(StageDataList stageData,int inputCount,Vector3 pos)
	{
		// offset_x shifts the start point and moves the end point on its cross axis. offset_y is
		// the length of travel along the hinted direction.
		var offset_x = 30.0f;
		var offset_y = 160.0f;
		
		if (m_Sprite == null)
		{
			m_Sprite = gameObject.GetComponent<exSprite>();
		}
		// A null stageData returns before iTween.Stop, so any tween that is already running keeps
		// going.
		if (stageData == null)
		{
			return;
		}
		
		iTween.Stop(this.gameObject);
		iTween.Init(this.gameObject);
			
		//""""""""""""""""""""""""""""""""""""""""""""""""""""""""""""""""""""
		//seˆÊ’uİ’è
		//""""""""""""""""""""""""""""""""""""""""""""""""""""""""""""""""""""
		// Z—ñ
		pos.z = -30.0f;
		
		m_Direction = GetDir(stageData,inputCount);
		
		// Example: pos (0,0) with RIGHT gives start (-30,30) and end (160,30). NONE leaves both
		// points at pos with z set to -30, so the tween has no distance to cover.
		m_StartPosition	= pos;
		m_EndPosition	= m_StartPosition;
		
		if (m_Direction == Player.DIR.LEFT)
		{
			m_EndPosition.x		= m_EndPosition.x - offset_y;
			m_EndPosition.y		= m_EndPosition.y + offset_x;	
			m_StartPosition.x	= m_StartPosition.x - offset_x;
			m_StartPosition.y	= m_StartPosition.y + offset_x;
		}
		if (m_Direction == Player.DIR.RIGHT)
		{
			m_EndPosition.x		= m_EndPosition.x + offset_y;
			m_EndPosition.y		= m_EndPosition.y + offset_x;	
			m_StartPosition.x	= m_StartPosition.x - offset_x;
			m_StartPosition.y	= m_StartPosition.y + offset_x;
		}
		if (m_Direction == Player.DIR.UP)
		{
			m_EndPosition.y = m_EndPosition.y + offset_y;
			m_EndPosition.x = m_EndPosition.x - offset_x;
			m_StartPosition.x = m_StartPosition.x - offset_x;
			m_StartPosition.y = m_StartPosition.y + offset_x;
		}
		if (m_Direction == Player.DIR.DOWN)
		{
			m_EndPosition.y = m_EndPosition.y - offset_y;
			m_EndPosition.x = m_EndPosition.x - offset_x;
			m_StartPosition.x = m_StartPosition.x - offset_x;
			m_StartPosition.y = m_StartPosition.y + offset_x;
		}
		
		transform.position = m_StartPosition;
			
		// Each pass waits 1 s and then moves for 1 s, so the marker starts moving shortly after
		// the fade-in window opens at 0.8 s on the clock.
		iTween.MoveTo(this.gameObject, iTween.Hash(
			"position", m_EndPosition,
			"time", 1.0f, 
			"delay", 1.0f,
			"looptype",iTween.LoopType.loop, 
			"easetype",iTween.EaseType.easeOutQuad,
			"oncomplete", ((System.Action)(() =>{
					Clear();
				}))
			));
		
		
			// Zeroing the clock here lines the fade up with the start of the new tween's delay.
			Clear();
	}
	//************************************************************************
	/// <summary>
	/// ÁŒ¸
	/// </summary>
	//************************************************************************
	public void Clear()
	{
		if(m_Sprite != null){
			m_Sprite.color = new Color(1,1,1,0);
		}
		
		m_Time				= 0.0f;
		m_Flag				= false;
		m_Alpha				= 0.0f;
	}
	//************************************************************************
	/// <summary>
	/// “ü—Í‚³‚ê‚é•ûŒü‚ÌŒˆ’è
	/// </summary>
	//************************************************************************
	public static Player.DIR GetDir(StageDataList stageData,int inputCount)
	{
		// A count of HINT_MAX (20, the length the hint arrays are created with) or more gives
		// NONE. A negative count throws on the array index.
		if(inputCount>= HINT_MAX){
			return Player.DIR.NONE;
		}else{
			// The save flag chooses between the star-mode hint sequence and the normal one.
			if(CustomSaveData.save_field.starModeFlag == true){
				return stageData.starHintData[inputCount].dir;
			}else{
				return stageData.hintData[inputCount].dir;
			}
		}
	}

}
