using System;
using UnityEngine;

/// <summary>
/// The gift timer and the prize wheel's claim.
/// </summary>
public class PrizeManager : MonoBehaviour {

	public static PrizeManager Instance;
	public Prize prize = new Prize ();
	[HideInInspector]
	public string TimerText;
	private float timer;

	void Awake () {
		Instance = this;
		updateTimer ();
	}

	void Update () {
		timer += Time.unscaledDeltaTime;
		if (timer >= 1f) {
			timer -= 1f;
			updateTimer ();
		}
	}

	private void updateTimer(){
		TimeSpan left = prize.timeLeft ();
		TimerText = string.Format ("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
		LeanTween.dispatchEvent (GameEvents.UPDATE_PRIZE_TIME);
	}

	public void collectReward(){
		GameModel.GetInstance ().debitCrystals (prize.getReward ());
		prize.setReward (-1);
	}

	public class Prize {
		// Hours from one free gift to the next.
		public const int GIFT_HOURS = 6;
		private int reward = -1;
		private bool giftSpin;

		public bool giftEnable {
			get { return timeLeft () == TimeSpan.Zero; }
		}

		public TimeSpan timeLeft(){
			TimeSpan left = PrefsManager.getNextGiftTime () - DateTime.UtcNow;
			return left > TimeSpan.Zero ? left : TimeSpan.Zero;
		}

		/// <summary>
		/// A free gift spin wins one of the four smaller cells, a video spin any of them.
		/// </summary>
		public int getPrizeNumber(bool firstRun){
			giftSpin = firstRun;
			return UnityEngine.Random.Range (0, firstRun ? 4 : Options.PRIZE_COINS_VALUE.Length);
		}

		public void setReward(int cell){
			reward = cell;
		}

		public int getReward(){
			return reward < 0 ? 0 : Options.PRIZE_COINS_VALUE [reward];
		}

		public void addReward(){
			if (giftSpin) {
				PrefsManager.saveNextGiftTime (DateTime.UtcNow.AddHours (GIFT_HOURS));
			}
			giftSpin = false;
			reward = -1;
		}
	}
}
