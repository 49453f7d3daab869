using UnityEngine;

public class AutoRemover : MonoBehaviour {

	private ParticleSystem m_Particle = null;
	// Use this for initialization
	void Start () 
	{
		m_Particle = this.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The object is destroyed once its particles stop playing. Without a ParticleSystem it is
		// never removed here.
		if(m_Particle != null && m_Particle.isPlaying == false){
			Destroy (this.gameObject);
		}
	}
}
