using UnityEngine;

/// <summary>
/// The final view's new-ball button; its button sends showNewBall to the final view.
/// </summary>
public class NewBallButton : MonoBehaviour {

	public GameObject button;

	private void showNewBallButton(){
		button.SetActive (true);
		SpriteUtil.setScaleXY (button.transform, 0f, 0f);
		LeanTween.scale (button, Vector3.one, 0.5f).setEase (LeanTweenType.easeOutBack);
	}

	private void hideMiddleButton(){
		button.SetActive (false);
	}
}
