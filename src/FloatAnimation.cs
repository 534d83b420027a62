/*
 * Lowers the object by delta, then after delay tweens it back up with an overshooting ease that
 * ignores time scale. The sprite animator plays once, the first time the object rises above its
 * starting height.
 */
using UnityEngine;

public class FloatAnimation : MonoBehaviour {
	public float time = 0.5f;
	public float delta = 0.5f;
	public float delay = 1;
	
	tk2dUISpriteAnimator anim;
	

	float finish; 
	bool isPlaying;
	
	// Use this for initialization
	void Start () {
		anim = GetComponent<tk2dUISpriteAnimator>();
		finish = this.transform.localPosition.y;
		doAnimation();
	}
	
	void doAnimation() {
		// The target height is read before the next line lowers the object, so the tween returns
		// the object to where it began.
		LeanTween.moveLocalY(gameObject, this.transform.localPosition.y, time).setEase(LeanTweenType.easeOutBack).setIgnoreTimeScale(true).setDelay(delay);
		SpriteUtil.setY(transform, transform.localPosition.y - delta);
	}
	
	void Update() {
		if (finish - transform.localPosition.y < 0 && !isPlaying) {
			anim.Play();
			isPlaying = true;
		}
	}
	
	public void stop() {
		LeanTween.cancel(gameObject);
	}
}
