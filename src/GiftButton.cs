/*
 * Drives a gift button that stays locked with a closed animation until the prize manager reports
 * the gift enabled, then unlocks and switches to an opening animation. Start subscribes to
 * UPDATE_PRIZE_TIME and OnDestroy unsubscribes; each event refreshes the timer label and this
 * state through updateLabel. show plays a slide-in that ends in finishMove, which either starts
 * the opening clip or passes control upward with finishShowButtons. The small void methods are
 * message receivers called by name.
 */
using UnityEngine;
using TMPro;
using FTRuntime;

public class GiftButton : MonoBehaviour {
	public TextMeshPro lblTimer;
	public Transform anim;
	public Transform animOpen;
	private Transform button;
	// Use this for initialization
	void Start () {
		GetComponent<tk2dButton> ().enabled = false;

		updateLabel (null);
		button = transform.Find ("Sprite2");
		LeanTween.addListener (GameEvents.UPDATE_PRIZE_TIME, updateLabel);
	}

	void OnDestroy(){
		LeanTween.removeListener (GameEvents.UPDATE_PRIZE_TIME, updateLabel);
	}

	private void updateLabel(LTEvent _event){
		lblTimer.text = PrizeManager.Instance.TimerText;

		if (PrizeManager.Instance.prize.giftEnable) {
			GetComponent<tk2dButton> ().enabled = true;
			GetComponent<Collider> ().enabled = true;
			anim.gameObject.SetActive (false);
			animOpen.gameObject.SetActive (true);
			// show parks the open animation at x -5, so x is 0 only when no slide-in is running.
			// During a slide, finishMove starts the clip instead, and this check keeps it from
			// starting twice.
			if (animOpen.transform.localPosition.x == 0) {
				animOpen.GetComponent<SwfClipController> ().Play (false);
				animOpen.GetComponent<JumpAnimation> ().enabled = true;
			}
			if (gameObject.activeSelf) {
				SendMessageUpwards("hideBottomButtons");
			}
		} else {
			GetComponent<tk2dButton> ().enabled = false;
			GetComponent<Collider> ().enabled = false;
			anim.gameObject.SetActive (true);
			animOpen.gameObject.SetActive (false);

		}
	}

	public void show(){

		animOpen.GetComponent<SwfClipController> ().GotoAndStop(0);
		SpriteUtil.setScaleY (transform, 0f);
		SpriteUtil.setX (anim, -5f);
		SpriteUtil.setX (animOpen, -5f);
		SpriteUtil.setX (lblTimer.transform, 7f);
		// The scale-up waits 0.5s and lasts 0.5s. The three slides then run 0.5s together, so the
		// label's completion stands for all of them.
		LeanTween.scaleY(gameObject , 1f, 0.5f).setDelay(0.5f).setOnComplete( () => {
			LeanTween.moveLocalX(anim.gameObject, 0f, 0.5f).setEase(LeanTweenType.easeOutSine);
			LeanTween.moveLocalX(animOpen.gameObject, 0f, 0.5f).setEase(LeanTweenType.easeOutSine);
			LeanTween.moveLocalX(lblTimer.gameObject, 3.12f, 0.5f).setOnComplete(finishMove).setEase(LeanTweenType.easeOutSine);
		}).setEase (LeanTweenType.easeOutSine);
		SoundManager.PlaySound (SoundManager.GameAudio.viezd_sredney_knopki);
	}

	void showMiddleButton(){
		show ();
	}

	void hideMiddleButton(){
		gameObject.SetActive (false);
	}

	void hidePrizeButton(){
		hideMiddleButton ();
	}

	private void finishMove(){
		if (PrizeManager.Instance.prize.giftEnable) {
			animOpen.GetComponent<SwfClipController> ().GotoAndPlay(0);
			animOpen.GetComponent<JumpAnimation> ().enabled = true;
			SoundManager.PlaySound (SoundManager.GameAudio.sunduk_prigaet);
		} else {
			SendMessageUpwards ("finishShowButtons");
		}
	}
}
