/*
 * Plays the title-screen entrance: it records each button's resting local position, moves the
 * buttons away, shows the title, and tweens each button back with an overshooting easeOutBack.
 */
using UnityEngine;

public class StartAnimation : MonoBehaviour {
	
	public GameObject bg;
	public GameObject btnSettings;
	public GameObject btnShop;
	public GameObject btnStart;
	public TitleBehaviour title;
	private float shopY;
	private float settingsY;
	private float startX;

	// Use this for initialization
	void Start () {
	}
	public void showAnimation(){
		shopY=btnShop.transform.localPosition.y;settingsY=btnSettings.transform.localPosition.y;startX=btnStart.transform.localPosition.x;
		// Shop and settings drop 4 units and start moves 5 units left, and the tweens below bring
		// them back to the recorded positions.
		btnShop.transform.Translate(0, -4, 0);btnSettings.transform.Translate(0, -4, 0);
		btnStart.transform.Translate(-5, 0, 0);
		
		title.showTitle();

		float d= 0.5f;
		float ease=0.5f;
		// With d=0.5 and ease=0.5, shop starts after 1.0s, settings after 1.125s and start after
		// 1.5s, and each tween lasts 0.5s.
		LeanTween.moveLocalY(btnShop, shopY, 0.5f).setDelay(d+ease).setEase(LeanTweenType.easeOutBack);
		LeanTween.moveLocalY(btnSettings, settingsY, 0.5f).setDelay(1.25f*d+ease).setEase(LeanTweenType.easeOutBack);
		LeanTween.moveLocalX(btnStart, startX, 0.5f).setDelay(2*d+ease).setEase(LeanTweenType.easeOutBack);
		
		

	}
	
	// Update is called once per frame
	void Update () {
	}
}
