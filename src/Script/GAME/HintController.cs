/*
 * Pulses this object's scale once a count reaches three. SetCount always stops running iTween
 * animations and resets the scale. A count of 3 or more starts an endless ping-pong to 1.2 times
 * the size, after a 0.2 s delay and taking 0.5 s each way.
 */
using UnityEngine;

public class HintController : MonoBehaviour {

    private bool m_NowAnimFlag;

	public HintController()
	{
	}

    public void SetCount(int count)
    {
		
		iTween.Stop( this.gameObject );
		iTween.Init( this.gameObject );
		this.gameObject.transform.localScale = Vector3.one;
		
        if (count >= 3)
        {
            m_NowAnimFlag = true;
            iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one * 1.2f, "time", 0.5f, "delay", 0.2f, "islocal", true, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
        }
        else
        {
            m_NowAnimFlag = false;
        }
    }
    public void Clear()
    {
		
		iTween.Stop( this.gameObject );
		iTween.Init( this.gameObject );
        m_NowAnimFlag = false;
    }
}
