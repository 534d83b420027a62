/*
 * After delay, swings the object's Z rotation back and forth between start and end degrees without
 * end, spending time seconds on each direction.
 */
using UnityEngine;

public class RotateAnimation : MonoBehaviour {
	public float delay = 0;
	public float start = -30;
	public float end = 30;
	public float time = 0.5f;
	
	// Use this for initialization
	void Start () {
		LeanTween.rotateZ(gameObject, end, time).
		setFrom(start).setRepeat(-1).setLoopPingPong().setDelay(delay);
	}
	void Update() {
		
	}
}
