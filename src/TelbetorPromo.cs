using UnityEngine;

public class TelbetorPromo {

	private static int showCount = 0;

	public static void RequestTelbetorPromo()
	{
		if (showCount != 0)
			return;
		++showCount;
		
		TelbetorPromotionAndroid.Show();
	}
	
	public static void FetchTelbetorSquare()
	{
	}

	public static void ShowTelbetorSquare(float positionX, float positionY) {
	}

	public static void RemoveTelbetorSquare() {
	}

	public void interstitielDidLoad(string parameter) {
	}

	public void interstitielDidFailToLoad(string parameter) {
	}

	public void interstitielDidClose(string parameter) {
	}

	public void squareIsReady(string parameter) {
	}

}

class TelbetorPromotionAndroid {
	public static void Show() {
		#if UNITY_ANDROID
		using (AndroidJavaClass jc = new AndroidJavaClass ("com.telbetor.promotion.Unity3d.Unity3dHelper")) {
			jc.CallStatic ("showPromotion");
		}
		#endif
	}
}
