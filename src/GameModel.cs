/*
 * A lazily created singleton holding the run's score and the values kept through PrefsManager. The
 * Score setter notifies ScoreBinding and raises the best score, flagging newBest; the Coins setter
 * saves first, then notifies CrystalBinding. Construction builds the ad, daily bonus, locale and
 * billing managers and listens for finished purchases: the no-ads product turns ads off and any
 * other opens a random locked ball.
 */
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

/// <summary>
/// The game's state that lives across scenes: score, coins, balls and the managers of ads, bonus and store.
/// </summary>
public class GameModel {

	// Data of VIDEO_REWARD_INCOMPLETE: which flow's video was not watched to the end.
	public enum RESULT_VIDEOREWARD { INCOMPLETE, PRIZE_INCOMPLETE, REWARD_INCOMPLETE, SHOP_INCOMPLETE }

	public delegate void ScoreBindingDelegate(int score);
	public event ScoreBindingDelegate ScoreBinding;
	public event System.Action<int> CrystalBinding;

	private static GameModel instance;

	public HeyzapManager heyzapManager;
	public DailyBonusManager dailyBonus;
	public Locale locale;
	public BillingManager billingManager;
	public bool newBest;
	public bool isMinigame;
	private int score;

	public static GameModel GetInstance(){
		if (instance == null) {
			instance = new GameModel ();
		}
		return instance;
	}

	private GameModel(){
		heyzapManager = new HeyzapManager ();
		dailyBonus = new DailyBonusManager ();
		locale = new Locale ();
		billingManager = new BillingManager ();
		LeanTween.addListener (GameEvents.PURCHASE_COMPLETE, onPurchaseComplete);
	}

	public int Score {
		get { return score; }
		set {
			score = value;
			if (ScoreBinding != null) {
				ScoreBinding (score);
			}
			// With a best of 5, setting 6 saves 6 and sets newBest; newBest then stays set until
			// resetScore clears it.
			if (score > bestScore) {
				bestScore = score;
				newBest = true;
			}
		}
	}

	public int bestScore {
		get { return PrefsManager.getBestScore (); }
		set { PrefsManager.saveBestScore (value); }
	}

	public int Coins {
		get { return PrefsManager.getCoins (); }
		set {
			PrefsManager.saveCoins (value);
			if (CrystalBinding != null) {
				CrystalBinding (value);
			}
		}
	}

	public int scoreForMinigame {
		get { return PrefsManager.getScoreForMinigame (); }
		set { PrefsManager.saveScoreForMinigame (value); }
	}

	/// <summary>
	/// Adds n: a collected coin calls this with 1 and raises Coins by one.
	/// </summary>
	public void debitCrystals(int n){
		Coins += n;
	}

	public void resetScore(){
		newBest = false;
		Score = 0;
	}

	public void openCharByID(int id){
		PrefsManager.openChar (id);
	}

	public bool newCharAvailable(){
		return lockedChars ().Count > 0 && Coins >= Options.BALL_PRICE;
	}

	/// <summary>
	/// Pays the ball price and opens a random locked ball.
	/// </summary>
	public int getRandomCharID(){
		// The price is taken before the pick is made.
		Coins -= Options.BALL_PRICE;
		return openRandomChar ();
	}

	private int openRandomChar(){
		List<int> locked = lockedChars ();
		// With no locked ball, nothing is opened and 0 is returned.
		if (locked.Count == 0) {
			return 0;
		}
		// Random.Range with ints excludes the upper bound, so with locked ids {2, 5, 9} the index
		// is 0, 1 or 2 and each id is equally likely.
		int id = locked [Random.Range (0, locked.Count)];
		openCharByID (id);
		return id;
	}

	private List<int> lockedChars(){
		List<int> locked = new List<int> ();
		// Scans ids 0 to totalMaterials - 1 and keeps those not yet open.
		for (int i = 0; i < WorldBehaviour.Instance.totalMaterials; i++) {
			if (!PrefsManager.isCharOpen (i)) {
				locked.Add (i);
			}
		}
		return locked;
	}

	private void onPurchaseComplete(LTEvent _event){
		BillingTransaction transaction = (BillingTransaction)_event.data;
		// A failed transaction changes nothing.
		if (transaction.TransactionState == eBillingTransactionState.FAILED) {
			return;
		}
		if (transaction.ProductIdentifier == BillingManager.NOADS) {
			heyzapManager.SetNoAds ();
		} else {
			openRandomChar ();
		}
	}
}
