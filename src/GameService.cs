/*
 * Reports full progress for each score goal the best score reaches; a best of 30 reports score10
 * and score25.
 */
using UnityEngine;

public class GameService {

	// Best scores that unlock an achievement.
	private static readonly int[] SCORE_ACHIEVEMENTS = new int[]{ 10, 25, 50, 100 };

	public static void reportScoreAchieve(){
		int best = GameModel.GetInstance ().bestScore;
		foreach (int goal in SCORE_ACHIEVEMENTS) {
			if (best >= goal) {
				Social.ReportProgress ("score" + goal, 100.0, (bool success) => {});
			}
		}
	}
}
