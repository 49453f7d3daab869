/*
 * Red planet background. Init sets up the space object, shakes the mountain and the stone on loops
 * that start after random delays of 5 to 10 s, and moves the machine back and forth to local
 * (-120, 30) over 10 s per leg. Update runs the space hop and turns the planet once every 160 s.
 */
using UnityEngine;

public class PlanetRed : PlanetBase
{
	public GameObject MoutainObj;
	public GameObject MachineObj;
	public GameObject Stone;
	
 	public override void Init()
 	{
		InitSpace();
		
		iTween.ShakePosition(MoutainObj, iTween.Hash("x", 5.0f, "y", 5.0f, "time", 1.0f, "delay", UnityEngine.Random.Range(5.0f, 10.0f),"looptype",iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
		
		iTween.ShakePosition(Stone, iTween.Hash("x", 5.0f, "y", 5.0f, "time", 1.0f, "delay", UnityEngine.Random.Range(5.0f, 10.0f),"looptype",iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
		
		
		iTween.MoveTo(
			MachineObj,
			iTween.Hash(
				"position",new Vector3(-120.0f, 30.0f, 0),
				"time", 10.0f,
				"delay", UnityEngine.Random.Range(5.0f, 10.0f),
				"islocal", true,
				"looptype",iTween.LoopType.pingPong,
				"easetype",iTween.EaseType.easeInOutQuad
			)
		);
 	}
 	void Update()
	{
		UpdateSpaceJump();
		
		
		m_Time		+= Time.deltaTime;
		if(PlanetObj !=null){
			PlanetObj.transform.localRotation = Quaternion.Euler(
				0,
				0,
				m_Time /160 * 360
				);
		}
		
	}
}
