/// <summary>
/// Ids of the LeanTween events that the game's parts send one another.
/// </summary>
public class GameEvents {
	public const int VIDEO_REWARD = 1;
	public const int VIDEO_REWARD_SHOP = 2;
	public const int VIDEO_REWARD_CONTINUE = 3;
	public const int VIDEO_REWARD_PRIZE = 4;
	public const int VIDEO_REWARD_INCOMPLETE = 5;
	public const int PURCHASE_COMPLETE = 6;
	public const int COLLECT_DAILY_BONUS = 7;
	public const int SHOW_NEW_BALL = 8;
	public const int UPDATE_PRIZE_TIME = 9;
}
