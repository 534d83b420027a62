/*
 * play punches the object 0.2 units along x over 0.25 seconds. When the tween ends, it sends
 * finishShake to this object and its parents.
 */
using UnityEngine;

public class ShakeAnimation : MonoBehaviour {

	public ShakeAnimation () {
	}

	public void play() {
		float val = transform.localPosition.x;
		LeanTween.moveLocalX(gameObject, val + 0.2f, 0.25f).
			setEase(LeanTweenType.punch).setOnComplete(complete);
	}

	void complete() {
		this.SendMessageUpwards("finishShake");
	}
}
