/*
 * Blue planet background. Init sets up the space object, gives Doom and Gate a bounce with random
 * delays, and rocks SnowMan with a looping value tween. Update runs the space hop, turns the
 * planet once every 160 s and spins both swirl objects once every 20 s.
 */
using UnityEngine;

public class PlanetBlue : PlanetBase
{
	public GameObject MoutainObj;
	public GameObject Gate;
	public GameObject Doom;
	public GameObject SnowMan;
	public GameObject UZU1;
	public GameObject UZU2;
	
 	public override void Init()
 	{
		InitSpace();
		
		
		iTween.ScaleTo(Doom, iTween.Hash("scale", Vector3.one * 1.05f, "time", 1.0f, "delay", UnityEngine.Random.Range(0.5f, 1.0f), "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutBounce));
		iTween.ScaleTo(Gate, iTween.Hash("scale", Vector3.one * 1.05f, "time", 1.0f, "delay", UnityEngine.Random.Range(0.5f, 1.0f), "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.easeOutBounce));
		
		//ë–˜ìq
		iTween.ValueTo(
			SnowMan,
			iTween.Hash(
				"from",0.0f,
				"to",40.0f,
				"time", 2.0f,
				"looptype",iTween.LoopType.loop,
				"easetype",iTween.EaseType.linear,
				"onupdate",((System.Action<float>)((c) =>{
				
						// Turns the 0 to 40 value, which takes 2 s, into a triangle wave. The
						// values 0, 10, 20, 30 and 40 give 0, 10, 0, -10 and 0 degrees, so SnowMan
						// rocks by up to 10 degrees either way.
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
						
						SnowMan.transform.localRotation = Quaternion.Euler(
							0,
							0,
							angle
						);




				}))	// Œ»İ‚Ì’l‚ªíCLbh‚ñ‚Eé‚ñ
			)	// ‚±‚±‚ğ•ÏX‚·‚ê‚ÎAlbh‚ñ‚é“ª‚Ì“­‚«Žá‚¦‚éi‚Í‚¦‚Éj
		);
 	}
 	void Update()
	{
		UpdateSpaceJump();
		m_Time		+= Time.deltaTime;
		if(PlanetObj !=null){
			// The angle grows with elapsed time. After 40 s the planet is at 90 degrees, and after
			// 160 s it has made one full turn.
			PlanetObj.transform.localRotation = Quaternion.Euler(
				0,
				0,
				m_Time /160 * 360
				);
		}
		
		if(UZU1 !=null){
			// At 360 degrees per 20 s, each swirl turns 18 degrees per second.
			UZU1.transform.localRotation = Quaternion.Euler(
				0,
				0,
				m_Time /20 * 360
			);
		}
		
		if(UZU2 !=null){
			UZU2.transform.localRotation = Quaternion.Euler(
				0,
				0,
				m_Time /20 * 360
			);
		}

	}
}
