/*
 * Drives the heart particle effects that show results. Init looks up the ring system, the two
 * glitter systems under it and the two halo transforms, then deactivates the object. Init must run
 * before SetStar, because SetStar uses the particle fields without null checks. In star mode the
 * effects grow with the star count; otherwise all three play.
 */
using UnityEngine;

public class ResultEffect : MonoBehaviour
{
	private ParticleSystem m_HeartRing;
	private ParticleSystem m_HeartGlitter;
	private ParticleSystem m_HeartGlitterColor;

	private Transform m_Halo1;
	private Transform m_Halo2;
	
 	public void Init()
 	{
		Transform obj = null;
		
		obj = transform.FindChild("Effect_HeartRing");
		if(obj != null){
			m_HeartRing = obj.GetComponent<ParticleSystem>();
		}
		
		if(m_HeartRing != null){
			obj = m_HeartRing.transform.FindChild("Effect_HeartGlitter");
		}
		if(obj != null){
			m_HeartGlitter = obj.GetComponent<ParticleSystem>();
		}
		
		if(m_HeartRing != null){
			obj = m_HeartRing.transform.FindChild("Effect_HeartGlitterColor");
		}
		if(obj != null){
			m_HeartGlitterColor = obj.GetComponent<ParticleSystem>();
		}

		m_Halo1 = transform.FindChild("Halo1");
		m_Halo2 = transform.FindChild("Halo2");

		gameObject.SetActive(false);
 	}
	

 	public void SetStar(int star)
 	{
		if(CustomSaveData.save_field.starModeFlag == true){
			
			// In star mode, existing ring particles, including those of its children, are cleared
			// and all three systems stopped. A star count outside 1 to 3 therefore leaves every
			// effect off.
			m_HeartRing.Clear(true);
			
			m_HeartRing.Stop(false);
			m_HeartGlitter.Stop(false);
			m_HeartGlitterColor.Stop(false);
			
			// One star keeps everything stopped, two stars play only the glitter, and three stars
			// add the ring.
			if(star == 1){
				m_HeartRing.Stop(false);
				m_HeartGlitter.Stop(false);
				m_HeartGlitterColor.Stop(false);
			}
			if(star == 2){
				m_HeartRing.Stop(false);
				m_HeartGlitter.Play(false);
				m_HeartGlitterColor.Play(false);
			}
			if(star == 3){
				m_HeartRing.Play(false);
				m_HeartGlitter.Play(false);
				m_HeartGlitterColor.Play(false);
			}
		}else{
			// Outside star mode the star count is ignored and all three systems play.
			m_HeartRing.Play(false);
			m_HeartGlitter.Play(false);
			m_HeartGlitterColor.Play(false);
		}
 	}
}
