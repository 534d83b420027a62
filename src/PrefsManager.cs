/*
 * Keeps each saved setting and progress value under its own PlayerPrefs key, and every read has a
 * write on the same key. On/off values are ints: the no-ads, tutorial and ball flags count as set
 * only when they hold 1. Sound and vibration default to 1, the gift time to DateTime.MinValue, and
 * the rest to 0 or an empty string.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Every value the game saves, kept in PlayerPrefs.
/// </summary>
public class PrefsManager {

	public static int getPlayingGame(){
		return PlayerPrefs.GetInt ("playing_game", 0);
	}

	public static void addPlayingGame(){
		// A fresh install reads 0, so the first call stores 1.
		PlayerPrefs.SetInt ("playing_game", getPlayingGame () + 1);
	}

	public static bool isNoAds(){
		return PlayerPrefs.GetInt ("noads", 0) == 1;
	}

	public static void saveNoAds(){
		PlayerPrefs.SetInt ("noads", 1);
	}

	public static bool tutorialShowed(){
		return PlayerPrefs.GetInt ("tutorial", 0) == 1;
	}

	public static void finishTutorial(){
		PlayerPrefs.SetInt ("tutorial", 1);
	}

	public static int getSound(){
		return PlayerPrefs.GetInt ("sound", 1);
	}

	/// <summary>
	/// Any int is stored; SoundManager plays effects only when the value is 1.
	/// </summary>
	public static void saveSound(int v){
		PlayerPrefs.SetInt ("sound", v);
	}

	public static int getVibro(){
		return PlayerPrefs.GetInt ("vibro", 1);
	}

	public static void saveVibro(int v){
		PlayerPrefs.SetInt ("vibro", v);
	}

	public static int getCoins(){
		return PlayerPrefs.GetInt ("coins", 0);
	}

	public static void saveCoins(int v){
		PlayerPrefs.SetInt ("coins", v);
	}

	public static int getBestScore(){
		return PlayerPrefs.GetInt ("best_score", 0);
	}

	public static void saveBestScore(int v){
		PlayerPrefs.SetInt ("best_score", v);
	}

	public static int getScoreForMinigame(){
		return PlayerPrefs.GetInt ("minigame_score", 0);
	}

	public static void saveScoreForMinigame(int v){
		PlayerPrefs.SetInt ("minigame_score", v);
	}

	// Ball 0 is open from the start.
	public static bool isCharOpen(int id){
		return id == 0 || PlayerPrefs.GetInt ("char" + id, 0) == 1;
	}

	public static void openChar(int id){
		PlayerPrefs.SetInt ("char" + id, 1);
	}

	public static string getDailyDate(){
		return PlayerPrefs.GetString ("daily_date", string.Empty);
	}

	public static int getDailyIndex(){
		return PlayerPrefs.GetInt ("daily_index", 0);
	}

	public static void saveDaily(string date, int index){
		PlayerPrefs.SetString ("daily_date", date);
		PlayerPrefs.SetInt ("daily_index", index);
	}

	// With no gift taken yet, the first gift is ready at once.
	public static DateTime getNextGiftTime(){
		// The default string uses the same round-trip "o" format that saveNextGiftTime writes, and
		// RoundtripKind keeps a saved UTC time as UTC; a stored string that is not a date makes
		// Parse throw.
		return DateTime.Parse (PlayerPrefs.GetString ("next_gift", DateTime.MinValue.ToString ("o")), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}

	public static void saveNextGiftTime(DateTime time){
		PlayerPrefs.SetString ("next_gift", time.ToString ("o"));
	}
}
