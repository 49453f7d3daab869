using UnityEngine;

public class EX2D_AnimateSpriteColor : MonoBehaviour {

	public exSprite target;
	public Color color;

	// Use this for initialization
	void Start () {
		if (target == null)
		{
			target = gameObject.GetComponent<exSprite>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (target == null)
		{
			return;
		}	
		
		// The color is written every frame, overriding any other change to the sprite color.
		target.color = color;
	}
}
