using UnityEngine;

public class TransformRotator : MonoBehaviour {
    
	private Transform t;
    [SerializeField]
    private	float speed;

    // Use this for initialization
    void Awake () {
        // The transform is cached once so Update does not fetch it every frame.
        this.t = this.transform;
	}
	
	// Update is called once per frame
	void Update () {
        // speed is degrees per second around Z. Multiplying by deltaTime keeps the rate
        // independent of frame rate.
        t.Rotate(0f, 0f, this.speed * Time.deltaTime);
	}
}
