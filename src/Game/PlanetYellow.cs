/*
 * Yellow planet background. Each frame, Update drives four hops together: the base space hop, its
 * own rocket hop, and three PlanetJump hops for the cacti. The rocket hop repeats the PlanetJump
 * logic on RocketObj using the base m_SpaceTimeMax. Update also turns the planet once every 160 s.
 */
using UnityEngine;

public class PlanetYellow : PlanetBase
{
	public GameObject Saboten1Obj;
	public GameObject Saboten2Obj;
	public GameObject Saboten3Obj;

	public GameObject RocketObj;
	public GameObject PyramidObj;
	public GameObject ParmObj;

	bool m_RocketJumpFlag	= false;

	int m_RocketJumpCount	= 0;
	/// <summary>
	/// Starting at -2 with a limit of 2 delays the first rocket hop to 4 s. After each reset the
	/// rocket waits 2 s.
	/// </summary>
	float m_RocketTime		= -2;

	Vector3 m_RcoketPosition = Vector3.zero;

	PlanetJump m_Saboten1 = new PlanetJump();
	PlanetJump m_Saboten2 = new PlanetJump();
	PlanetJump m_Saboten3 = new PlanetJump();

 	public override void Init()
 	{
		// The rocket's rest position is read first, because hops and resets both use it.
		m_RcoketPosition = RocketObj.transform.localPosition;

		InitSpace();
		
		iTween.ShakePosition(PyramidObj, iTween.Hash(
			"x", 5.0f,
			"y", 5.0f,
			"time", 1.0f,
			"delay", UnityEngine.Random.Range(5.0f, 10.0f),
			"looptype",iTween.LoopType.loop,
			"easetype", iTween.EaseType.linear));
		
		// With a limit of 3 and start times of 0, -1 and -2, the cacti first hop at 3, 4 and 5 s,
		// so their hops are staggered.
		m_Saboten1.Init(Saboten1Obj, -0.0f, 3.0f);
		m_Saboten2.Init(Saboten2Obj, -1.0f, 3.0f);
		m_Saboten3.Init(Saboten3Obj, -2.0f, 3.0f);

		ApplyAnim(ParmObj);
		// The first hop on each cactus calls iTween.Stop, which also ends this bounce, and the
		// bounce is not started again after the reset.
		ApplyAnim(Saboten1Obj);
		ApplyAnim(Saboten2Obj);
		ApplyAnim(Saboten3Obj);
 	}
 	void Update()
	{
		UpdateSpaceJump();
		UpdateRocketJump();
		m_Saboten1.UpdateRocketJump();
		m_Saboten2.UpdateRocketJump();
		m_Saboten3.UpdateRocketJump();
		
		
		m_Time		+= Time.deltaTime;
		if(PlanetObj !=null){
			PlanetObj.transform.localRotation = Quaternion.Euler(
				0,
				0,
				m_Time /160 * 360
				);
		}
		
	}
 	public void UpdateRocketJump()
	{
		
		m_RocketTime		+= Time.deltaTime;
		if(m_SpaceTimeMax <= m_RocketTime && m_RocketJumpFlag == false){
			
			m_RocketJumpFlag = true;
			
			//post,scale
			iTween.Stop(RocketObj);
			iTween.Init(RocketObj);
			
			iTween.MoveTo(
				RocketObj,
				iTween.Hash(
				"position", m_RcoketPosition + Vector3.up * 70,
				"time", m_SpaceTimeMax / 2,
				"islocal", true,
				"looptype",iTween.LoopType.pingPong,
				"easetype",iTween.EaseType.easeOutQuart,
				"onstart",
					((System.Action)(() =>
						{
							m_RocketJumpCount ++ ;
						}))
				));
			
			iTween.ScaleTo(
				RocketObj,
				iTween.Hash(
				"x",0.8f,
				"time", m_SpaceTimeMax / 2,
				"islocal", true,
				"looptype",iTween.LoopType.pingPong,
				"easetype",iTween.EaseType.easeOutQuart,
				"onstart",
					((System.Action)(() =>
						{
							m_RocketJumpCount ++;
						}))
				));
		}
		
		// Six onstart calls across the move and scale tweens bring the rocket back to its rest
		// pose and restart the 2 s wait.
		if(m_RocketJumpCount >= 6)
		{
			iTween.Stop(RocketObj);
			iTween.Init(RocketObj);
			
			RocketObj.transform.localPosition = m_RcoketPosition;
			RocketObj.transform.localScale = Vector3.one;
			
			m_RocketJumpCount = 0;
			m_RocketTime = 0;
			m_RocketJumpFlag = false;
		}
	}
}
