using UnityEngine;

public class JumpAnimation : MonoBehaviour {
	public float deltaX;
	public float time = 0.5f;
	public float deltaY = 0.5f;
	public float delay = 1;
	
	// Use this for initialization
	void Start () {
		doAnimation();
	}
	
	void doAnimation() {
		if (deltaY != 0) {
			// Completion calls doAnimation again, so the punch repeats with delay between until
			// stop cancels it.
			LeanTween.moveLocalY(gameObject, this.transform.localPosition.y + deltaY, time).
				setEase(LeanTweenType.punch).setDelay(delay).setOnComplete(doAnimation).setIgnoreTimeScale(true);
		}
		if (deltaX != 0) {
			// Where the y punch runs too, its completion alone starts the next round.
			LeanTween.moveLocalX(gameObject, this.transform.localPosition.x + deltaX, time).
				setEase(LeanTweenType.punch).setDelay(delay).setOnComplete(deltaY == 0 ? doAnimation : (System.Action)null).setIgnoreTimeScale(true);
		}
	}
	
	public void stop() {
		LeanTween.cancel(gameObject);
	}
}
