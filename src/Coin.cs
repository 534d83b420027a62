/*
 * Collecting plays a sound, adds one coin, floats it two units up over 0.5 s, then deactivates it.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	public void startCollect(){
		SoundManager.PlaySound (SoundManager.GameAudio.collect_coin);
		GameModel.GetInstance ().debitCrystals (1);
		LeanTween.moveLocalY (gameObject, transform.localPosition.y + 2f, 0.5f).setEase (LeanTweenType.easeOutQuad).setOnComplete (() => {
			gameObject.SetActive (false);
		});
	}
}
