/*
 * Green planet background. Clouds drift left at random speeds and wrap around, and the planet
 * turns once every 160 s. A UFO repeats a cycle: InitUFO picks a flight length of 15 to 20 s and
 * starts a rock, a bob and a shadow drift. At 10 s BackUFO tweens the UFO and its shadow home.
 * When the flight length runs out, InitUFO starts the next cycle. Update does not call
 * UpdateSpaceJump, so with SpaceShadowFlag set the space object stays still.
 */
using UnityEngine;

public class PlanetGreen : PlanetBase
{
	public GameObject Wood1Obj;
	public GameObject Wood2Obj;
	public GameObject Cloud1Obj;
	public GameObject Cloud2Obj;
	public GameObject Cloud3Obj;
	public GameObject UFOObj;
	public GameObject UFOObjShadow;

	float m_Cloud1Speed;
	float m_Cloud2Speed;
	float m_Cloud3Speed;
	float m_UFOTime;
	float m_UFOFlyght;
	bool m_CompFlag = false;

	Vector3 m_UFOPos = Vector3.zero;
	Vector3 m_UFOShadowPos = Vector3.zero;

 	public override void Init()
 	{
		// The rest positions must be read before InitUFO, because InitUFO snaps both objects back
		// to them.
		m_UFOPos = UFOObj.transform.localPosition;
		m_UFOShadowPos = UFOObjShadow.transform.localPosition;

		InitSpace();

		//UFO”g
		InitUFO();

		//‰j‘¬“x
		m_Cloud1Speed = UnityEngine.Random.Range(4.0f, 8.0f);
		// The speeds are in local units per second. The ranges overlap, so the cloud order is not
		// fixed.
		m_Cloud2Speed = UnityEngine.Random.Range(6.0f, 10.0f);
		m_Cloud3Speed = UnityEngine.Random.Range(8.0f, 12.0f);

		//–Ø‘ÖŽü‚è
		ApplyWoodAnim(Wood1Obj);
		ApplyWoodAnim(Wood2Obj);
		
 	}
 	void Update()
	{
		var pos = Vector3.zero;
		m_Time		+= Time.deltaTime;
		if(PlanetObj !=null){
			PlanetObj.transform.localRotation = Quaternion.Euler(
				0,
				0,
				m_Time /160 * 360
				);
		}
		
		if(Cloud1Obj !=null){
			Cloud1Obj.transform.localPosition -= new Vector3( m_Cloud1Speed,0,0) * Time.deltaTime;
			
			// A cloud moving at 4 units per second from x 0 reaches -400 after 100 s. It then
			// jumps to x 400 and keeps its y and z.
			if(Cloud1Obj.transform.localPosition.x <=-400.0f){
				pos = Cloud1Obj.transform.localPosition;
				pos.x = 400.0f;
				Cloud1Obj.transform.localPosition = pos;
			}
		}
		
		if(Cloud2Obj !=null){
			Cloud2Obj.transform.localPosition -= new Vector3( m_Cloud2Speed,0,0) * Time.deltaTime;
			
			if(Cloud2Obj.transform.localPosition.x <=-400.0f){
				pos = Cloud2Obj.transform.localPosition;
				pos.x = 400.0f;
				Cloud2Obj.transform.localPosition = pos;
			}
		}
		
		if(Cloud3Obj !=null){
			Cloud3Obj.transform.localPosition -= new Vector3( m_Cloud3Speed,0,0) * Time.deltaTime;
			
			if(Cloud3Obj.transform.localPosition.x <=-400.0f){
				pos = Cloud3Obj.transform.localPosition;
				pos.x = 400.0f;
				Cloud3Obj.transform.localPosition = pos;
			}
		}
		
		
		



		m_UFOTime += Time.deltaTime;

		// When the flight length elapses, the cycle restarts and the one-shot flag is cleared so
		// that the next return can run.
		if(m_UFOTime >= m_UFOFlyght){
			InitUFO();
			m_UFOTime = 0;
			m_CompFlag = false;
		}

		// The flight length is always above 10 s, so this return runs exactly once in each cycle.
		if(m_UFOTime >= 10.0f && m_CompFlag == false){
			m_CompFlag = true;
			BackUFO();
		}

	}

	void BackUFO()
	{
		// Stopping the tweens first ends the rock, the bob and the drift, so the UFO stays at home
		// until the next InitUFO.
		iTween.Stop(UFOObjShadow);
		iTween.Stop(UFOObj);
		iTween.Init(UFOObjShadow);
		iTween.Init(UFOObj);


		iTween.RotateTo(UFOObj, iTween.Hash("z",0.0f,"time",1.0f, "islocal", true, "easetype",iTween.EaseType.easeInOutQuad));

		iTween.MoveTo(UFOObj, iTween.Hash(
			"position", m_UFOPos,
			"time", 1.0f,
			"islocal", true,
			"easetype",iTween.EaseType.easeInOutQuad
			));

		iTween.MoveTo(UFOObjShadow, iTween.Hash(
			"position", m_UFOShadowPos,
			"time", 1.0f,
			"islocal", true,
			"easetype",iTween.EaseType.easeInOutCubic
			));
	}
	void InitUFO()
	{
		m_UFOFlyght = UnityEngine.Random.Range(15.0f, 20.0f);

		// Snapping to the rest positions before the new tweens start means each cycle begins from
		// the same pose.
		UFOObjShadow.transform.localPosition = m_UFOShadowPos;
		UFOObj.transform.localPosition = m_UFOPos;
		
		iTween.Stop(UFOObjShadow);
		iTween.Stop(UFOObj);
		iTween.Init(UFOObjShadow);
		iTween.Init(UFOObj);


		iTween.ValueTo(
			UFOObj,
			iTween.Hash(
				"from",0.0f,
				"to",40.0f,
				"time", 2.0f,
				"looptype",iTween.LoopType.loop,
				"easetype",iTween.EaseType.linear,
				"onupdate",((System.Action<float>)((c) =>{
				
						// This is the same triangle wave used for the rock elsewhere: 0 to 40 over
						// 2 s maps to angles between -10 and 10 degrees.
						float angle = 0;
						if(c >=0 && c <=10){
							angle = c;
						}
						
						if(c >=10 && c <=20){
							angle = 20 - c;
						}
						
						if(c >=20 && c <=30){
							angle = 20 - c;
						}
						
						if(c >=30 && c <=40){
							angle = c - 40;
						}
						
						UFOObj.transform.localRotation = Quaternion.Euler(
							0,
							0,
							angle
						);




				}))	// Œ»İ‚Ì’l‚ªíCLbh‚ñ‚Eé‚ñ
			)	// ‚±‚±‚ð•ÏX‚·‚ê‚ÎAlbh‚ñ‚é“ª‚Ì“­‚«Žá‚¦‚éi‚Í‚¦‚Éj
		);

		// The UFO bobs to local y 40 and back every 2.5 s per leg. Meanwhile the shadow drifts 24
		// units left and back every 5 s per leg.
		iTween.MoveTo(UFOObj, iTween.Hash(
			"y", 40.0f,
			"time", 2.5f, 
			"islocal", true,
			"looptype",iTween.LoopType.pingPong,
			"easetype",iTween.EaseType.easeInOutQuad
			));


		iTween.MoveTo(UFOObjShadow, iTween.Hash(
			"position", m_UFOShadowPos- new Vector3(24.0f, 0, 0) * 1.0f,
			"time", 5.0f, 
			"islocal", true,
			"looptype",iTween.LoopType.pingPong,
			"easetype",iTween.EaseType.easeInOutCubic
			));


	}
	
	
	void ApplyWoodAnim(GameObject obj)
	{
		iTween.ScaleTo(obj, iTween.Hash("scale", Vector3.one * 1.05f, "time", 1.0f, "delay", UnityEngine.Random.Range(0.5f, 1.0f), "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutBounce));
	}
}
