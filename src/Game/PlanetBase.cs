/*
 * Shared base for the animated planet backgrounds. InitSpace records the space object's rest
 * position. When SpaceShadowFlag is off, it starts a looping 1.1x bounce. When the flag is on, it
 * leaves the object to UpdateSpaceJump, which subclasses call every frame. After m_SpaceTimeMax
 * seconds, UpdateSpaceJump starts a ping-pong hop 70 units up with an x squash to 0.8. Once the
 * tweens' onstart callbacks have raised a shared counter to 6, it restores the object and restarts
 * the timer.
 */
using UnityEngine;

public class PlanetBase : MonoBehaviour
{
	public GameObject PlanetObj;
	public GameObject SpaceObj;
	public GameObject SpaceShadowObj;
	public bool SpaceShadowFlag;

	protected float m_Time;
	protected float m_SpaceTime;
	protected bool m_SpaceJumpFlag;
	protected int m_SpaceJumpCount;
	protected Vector3 m_SpacePosition = Vector3.zero;
	protected float m_SpaceTimeMax = 2.0f;

 	public virtual void Init()
 	{
		InitSpace();
 	}

 	public void InitSpace()
 	{
		if(SpaceObj != null){
			SpaceObj.transform.localScale = Vector3.one;
			// The rest position is stored so that the hop can target 70 units above it and the
			// reset can return to it.
			m_SpacePosition = SpaceObj.transform.localPosition;
			iTween.Init(SpaceObj);

			if(SpaceShadowFlag == false){
				iTween.ScaleTo(SpaceObj, iTween.Hash(
					"scale", Vector3.one * 1.1f,
					"time", 1.0f,
					"delay", 0.5f,
					"islocal", true,
					"looptype", iTween.LoopType.pingPong,
					"easetype", iTween.EaseType.easeOutBounce));
			}
		}
 	}

	public void ApplyAnim(GameObject obj)
	{
		iTween.ScaleTo(obj, iTween.Hash("scale", Vector3.one * 1.05f, "time", 1.0f, "delay", UnityEngine.Random.Range(0.5f, 1.0f), "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutBounce));
	}

 	public void UpdateSpaceJump()
	{
		if(SpaceShadowFlag == false){
			return;
		}

		m_SpaceTime += Time.deltaTime;
		// The flag makes sure the hop tweens are started only once per cycle, not on every frame
		// after the timer passes the limit.
		if(m_SpaceTimeMax <= m_SpaceTime && m_SpaceJumpFlag == false){

			m_SpaceJumpFlag = true;

			iTween.Stop(SpaceObj);
			iTween.Init(SpaceObj);

			// With the default m_SpaceTimeMax of 2, each leg of the hop and the squash lasts 1 s.
			iTween.MoveTo(SpaceObj, iTween.Hash(
				"position", m_SpacePosition + Vector3.up * 70,
				"time", m_SpaceTimeMax / 2,
				"islocal", true,
				"looptype",iTween.LoopType.pingPong,
				"easetype",iTween.EaseType.easeOutQuart,
				"onstart", ((System.Action)(() =>
					{
						m_SpaceJumpCount ++;
					}))
			));

			iTween.ScaleTo(SpaceObj, iTween.Hash(
				"x",0.8f,
				"time", m_SpaceTimeMax / 2,
				"islocal", true,
				"looptype",iTween.LoopType.pingPong,
				"easetype",iTween.EaseType.easeOutQuart,
				"onstart", ((System.Action)(() =>
					{
						m_SpaceJumpCount ++;
					}))
			));
		}

		// The move tween and the scale tween both feed this counter, so the reset comes after six
		// onstart calls counted across both of them.
		if(m_SpaceJumpCount >= 6)
		{
			iTween.Stop(SpaceObj);
			iTween.Init(SpaceObj);

			SpaceObj.transform.localPosition = m_SpacePosition;
			SpaceObj.transform.localScale = Vector3.one;

			m_SpaceJumpCount = 0;
			m_SpaceTime = 0;
			m_SpaceJumpFlag = false;
		}
	}
}
