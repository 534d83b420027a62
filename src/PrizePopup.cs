/*
 * Runs the prize reveal. show stores firstRun and activates the popup, and its OnEnable starts the
 * PrizeList. When the list sends showPrizeButton, the prize button drops in and waits for a press.
 * openPrize then plays a pulse, collects the reward, bursts particles and flies the coin label up,
 * and finally tells the final popup the prize was claimed.
 */
using UnityEngine;


public class PrizePopup : MonoBehaviour {

	public PrizeList prizeList;
	public GameObject btnPrize;
	public ParticleSystem particle;
	public GameObject lblCoins;
	public GameObject bg;
	private GameModel gameModel;
	public FinalView finalPopup;
	private int num;
	void Awake(){
	
		gameModel = GameModel.GetInstance ();
		// The button stays disabled until its drop tween lands, so the prize cannot be opened
		// mid-animation.
		btnPrize.GetComponent<tk2dButton> ().enabled = false;
	}

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
		prizeList.setActive ();
	}

	void showPrizeButton(int prize){
		btnPrize.SetActive (true);
		SpriteUtil.setY (btnPrize.transform, -0.5f);
		SpriteUtil.setScaleXY (btnPrize.transform, 1f, 1f);
		PrizeManager.Instance.prize.setReward (prize);
		// num is 1-based: prize 0 uses image 1 and sound prizes[0].
		num = prize + 1;
		SpriteUtil.updateImage (btnPrize.transform, string.Empty + (num));
		LeanTween.moveLocalY (btnPrize, -1.8f, 0.5f).setEase(LeanTweenType.easeOutBounce).setOnComplete (() => {
			btnPrize.GetComponent<tk2dButton> ().enabled = true;
			SoundManager.PlaySound (SoundManager.GameAudio.padenie_sverhu);
		});
		LeanTween.scale (btnPrize, new Vector3 (1.2f, 0.8f, 1f), 0.2f).setDelay(0.4f).setLoopPingPong(1);
	}

	private void prizeAnimation(){
		SoundManager.PlaySound (SoundManager.GameAudio.prizes[num-1]);
		LeanTween.scale (btnPrize, new Vector3 (0.97f, 0.97f, 1f), 0.1f).setEase (LeanTweenType.linear);
		// Three ping-pong pulses between 0.97 and 0.93, followed by a grow to 1.3 that leads into
		// showParticles.
		LeanTween.scale (btnPrize, new Vector3 (0.93f, 0.93f, 1f), 0.1f).setDelay (0.1f).setEase (LeanTweenType.linear).setLoopPingPong (3).setOnComplete(() => {

			LeanTween.scale (btnPrize, new Vector3 (1.3f, 1.3f, 1f), 0.1f).setOnComplete (showParticles).setEase (LeanTweenType.linear);
		});

	}

	void showParticles(){
		// Read before collectReward, so the label shows the amount being collected.
		int coins = PrizeManager.Instance.prize.getReward ();
		SpriteUtil.updateText (lblCoins.transform, "+"+coins);
		PrizeManager.Instance.collectReward ();
		SoundManager.PlaySound (SoundManager.GameAudio.vzryv_priza);
		SoundManager.PlaySound (SoundManager.GameAudio.coin_move_up);
		btnPrize.SetActive (false);
		particle.gameObject.SetActive (true);
		lblCoins.SetActive (true);
		LeanTween.moveLocal (lblCoins, new Vector3(1.09f, 1.91f, 2f), 0.5f).setEase (LeanTweenType.easeOutQuad).setDelay (1.5f).setOnComplete( () => {
			finishPrizeAnimation();
		});
	}

	void finishPrizeAnimation(){
		finalPopup.prizeClaimed ();
		SoundManager.PlaySound (SoundManager.GameAudio.collect_coin);
		gameObject.SetActive (false);
	}

	private void openPrize(){
		prizeAnimation ();
		btnPrize.GetComponent<tk2dButton> ().enabled = false;
	}

	public void show(bool firstRun){
		// Set before SetActive, because activation runs OnEnable, which makes PrizeList read
		// firstRun.
		prizeList.firstRun = firstRun;
		gameObject.SetActive (true);
		particle.gameObject.SetActive (false);
		SpriteUtil.setXY (lblCoins.transform, 0.34f, 0);
		lblCoins.SetActive (false);

	}
}
