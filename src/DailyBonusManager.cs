using System;
using System.Globalization;

/// <summary>
/// One bonus a calendar day; the card steps on after a collection yesterday and starts over otherwise.
/// </summary>
public class DailyBonusManager {

	public static readonly int[] REWARD = new int[]{ 10, 20, 30, 40, 50, 60, 100 };
	public const float DELAY = 0.5f;

	public DailyBonusManager(){
		LeanTween.addListener (GameEvents.COLLECT_DAILY_BONUS, onCollect);
	}

	public bool ballAvailable(){
		return !PrefsManager.isCharOpen (WorldBehaviour.Instance.getDailyBall ());
	}

	public bool bonusAvailable(){
		return PrefsManager.getDailyDate () != day (0);
	}

	public int getBonusIndex(){
		if (PrefsManager.getDailyDate () == day (-1)) {
			return Math.Min (PrefsManager.getDailyIndex () + 1, REWARD.Length - 1);
		}
		return 0;
	}

	private void onCollect(LTEvent _event){
		PrefsManager.saveDaily (day (0), getBonusIndex ());
	}

	private static string day(int offset){
		return DateTime.Today.AddDays (offset).ToString ("yyyy-MM-dd", CultureInfo.InvariantCulture);
	}
}
