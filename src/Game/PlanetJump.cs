/*
 * Gives one object a periodic hop. The hop is a ping-pong rise of 70 units with an x squash to
 * 0.8, and the object is restored after six onstart callbacks. Because this is a plain class and
 * not a component, Unity does not call its Update, so the owner must call UpdateRocketJump every
 * frame after Init.
 */
using UnityEngine;

public class PlanetJump
{
	float SpaceTimeMax		= 2.0f;
	Vector3 m_RcoketPosition = Vector3.zero;
	
	GameObject m_Obj = null;
	bool m_RocketJumpFlag	= false;
	float m_RocketTime		= 0;
	int m_RocketJumpCount	= 0;
	
	
 	
 	public void Init(GameObject obj,float time,float timeMax)
	{
		m_Obj = obj;
		// A negative starting time delays the first hop. With a time of -1 and a limit of 3, the
		// first hop comes after 4 s. After each reset the time is 0, so later hops wait the full
		// limit.
		m_RocketTime = time;
		SpaceTimeMax = timeMax;
		m_RcoketPosition = m_Obj.transform.localPosition;
	}
 	void Update()
	{
		UpdateRocketJump();
	}
	
 	public void UpdateRocketJump()
	{
		
		m_RocketTime		+= Time.deltaTime;
		// Each leg of the hop lasts half the limit, so a limit of 3 gives legs of 1.5 s.
		if(SpaceTimeMax <= m_RocketTime && m_RocketJumpFlag == false){
			
			m_RocketJumpFlag = true;
			
			//post,scale
			iTween.Stop(m_Obj);
			iTween.Init(m_Obj);
			
			iTween.MoveTo(m_Obj, iTween.Hash(
				"position", m_RcoketPosition + Vector3.up * 70,
				"time", SpaceTimeMax / 2,
				"islocal", true,
				"looptype",iTween.LoopType.pingPong,
				"easetype",iTween.EaseType.easeOutQuart,
				"onstart", ((System.Action)(() =>
					{
						m_RocketJumpCount ++ ;
					}))
			));
			
			iTween.ScaleTo(m_Obj, iTween.Hash(
				"x",0.8f,
				"time", SpaceTimeMax / 2,
				"islocal", true,
				"looptype",iTween.LoopType.pingPong,
				"easetype",iTween.EaseType.easeOutQuart,
				"onstart", ((System.Action)(() =>
					{
						m_RocketJumpCount ++;
					}))
			));
		}
		
		// The move and scale callbacks share this counter. Reaching 6 restores the object's rest
		// position and scale and rearms the timer.
		if(m_RocketJumpCount >= 6)
		{
			iTween.Stop(m_Obj);
			iTween.Init(m_Obj);
			
			m_Obj.transform.localPosition = m_RcoketPosition;
			m_Obj.transform.localScale = Vector3.one;
			
			m_RocketJumpCount = 0;
			m_RocketTime = 0;
			m_RocketJumpFlag = false;
		}
	}
}
