/*
 * After delay, starts an endless ping-pong scale tween between the object's current scale and
 * (scaleX, scaleY, 1) that ignores time scale.
 */
using UnityEngine;

public class PulseAnimation : MonoBehaviour {
	public float delay = 0;
	public float scaleX = 1.1f;
	public float scaleY = 1.1f;
	public float time = 0.5f;
	
	// Use this for initialization
	void Start () {
		LeanTween.scale(gameObject, new Vector3(scaleX, scaleY, 1), time).
			setRepeat(-1).setLoopPingPong().setDelay(delay).setIgnoreTimeScale(true);
	}
	void Update() {

	}
	
	public void stop() {
		// Cancels every LeanTween on this game object, not only the pulse.
		LeanTween.cancel(gameObject);
	}
}
