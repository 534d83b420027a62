public class Options {
	// Coins of the seven prize cells, smallest first: a free gift spin wins one of the first four.
	public static readonly int[] PRIZE_COINS_VALUE = new int[]{ 5, 10, 15, 20, 30, 40, 50 };
	// Coins that a new ball costs.
	public const int BALL_PRICE = 100;
}
