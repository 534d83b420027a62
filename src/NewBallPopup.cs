/*
 * Presents a newly gained ball: a card drops in, then settles into a float, and then the 3D ball
 * and the close button appear. ShowRandom and ShowDaily differ in how the ball ID is picked and in
 * which popup receives the close button's message. Both then run show, whose drop tween ends in
 * floating. For static skins, a delayed call sets changeColor, and Update then blends the card
 * tint from grey to the skin colour.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class NewBallPopup : MonoBehaviour {

	public Transform btnNewBall;
	public GameObject card;
	public GameObject key;
	public NewBallBehaviour ball;
	public SpriteRenderer bgAnim;
	private GameModel gameModel;

	private int newBallID;
	private Transform anim;
	private Transform staticCard;
	private Transform staticCardOff;
	private Vector3 animPosition;
	private WorldBehaviour.BallStruct ballStruct;

	private bool changeColor;
	private float dt;
	private Color c1;
	private Color c2;

	void Awake () {
		animPosition = card.transform.Find ("card").localPosition;

	}

	public void ShowRandom(){
		gameObject.SetActive (true);
		gameModel = GameModel.GetInstance ();
		// This path only picks the ID; openCharByID is called here only on the daily path.
		newBallID = gameModel.getRandomCharID ();
		btnNewBall.GetComponent<tk2dButton> ().messageName = "closeNewBallPopup";
		btnNewBall.GetComponent<tk2dButton> ().targetObject = GUIManager.Instance.final_popup.gameObject;
		show ();
	}

	public void ShowDaily(){
		gameObject.SetActive (true);
		gameModel = GameModel.GetInstance ();
		newBallID = WorldBehaviour.Instance.getDailyBall();
		gameModel.openCharByID (newBallID);
		btnNewBall.GetComponent<tk2dButton> ().messageName = "close";
		btnNewBall.GetComponent<tk2dButton> ().targetObject = GUIManager.Instance.dailybonus_popup.gameObject;
		show ();
	}

	void show(){
		anim = card.transform.Find ("card");
		staticCard = card.transform.Find ("staticcard");
		staticCardOff = card.transform.Find ("staticcardgrey");
		tk2dSprite statCard = staticCard.GetComponent<tk2dSprite> ();
		tk2dSprite statCardOff = staticCardOff.GetComponent<tk2dSprite> ();


		Analytics.CustomEvent("final_menu", new Dictionary<string, object>
			{
				{ "new_ball", "ball" + newBallID }
			});

		ballStruct = WorldBehaviour.Instance.getSkin (newBallID);

		// Static skins cross-fade a grey card into the coloured one; animated skins play a clip
		// instead.
		// Each kind turns its own cards back on, since the popup may have shown the other kind before.
		if (ballStruct.isStatic) {
			anim.gameObject.SetActive (false);
			staticCard.gameObject.SetActive (true);
			staticCardOff.gameObject.SetActive (true);
			statCard.SetSprite ("card"+ballStruct.skin);
			statCard.color = new Color (1, 1, 1, 0);

			statCardOff.SetSprite ("card"+ballStruct.skin+"_off");
			card.GetComponent<tk2dSprite> ().color = Color.gray;

			c1 = Color.gray;
			c2 = ballStruct.color;
			// Timeline from show: the colour blend starts at 2s and runs about 1s. The grey card
			// fades out and the coloured card fades in from 2.5s to 4s.
			int sec = 2;
			LeanTween.alpha (staticCard.gameObject, 1f, 1.5f).setDelay(sec+.5f).setSprite (statCard);
			LeanTween.alpha (staticCardOff.gameObject, 0f, 1.5f).setDelay(sec+.5f).setSprite (statCardOff);
			LeanTween.delayedCall (sec, () => {
				changeColor = true;
				Debug.Log("start");
			});
		} else {
			anim.GetComponent<FTRuntime.SwfClip> ().clip = ballStruct.card;
			Vector3 l = animPosition;
			l.x += ballStruct.offset.x;
			l.y += ballStruct.offset.y;
			// The offset is added to the clip's place in the editor, so each show puts it at the same spot.
			anim.localPosition = l;
			anim.gameObject.SetActive (true);
			staticCard.gameObject.SetActive (false);
			staticCardOff.gameObject.SetActive (false);
			card.GetComponent<tk2dSprite> ().color = ballStruct.color;
		}


		SpriteUtil.setY(card.transform, 12.09f);
		// The card drops from y 12.09 to -0.12 over 1.8s after a 0.2s delay. floating runs next,
		// so the ball and button appear about 2s in.
		LeanTween.moveLocalY (card, -0.12f, 1.8f).setOnComplete(floating).setDelay(0.2f).setEase (LeanTweenType.easeOutElastic);
		int[] lightGreen = new int[]{20,2,12,14,16,1,28,24,27};
		// Skin IDs in this list set the background animation's tint to the hex colour below.
		foreach(int i in lightGreen) {
			if (i == ballStruct.skin) {
				bgAnim.color = ColorUtil.hexToColor ("4fd445");
			}
		}
		SoundManager.PlaySound (SoundManager.GameAudio.new_card);
	}

	void floating(){
		// Ping-pongs between the landing height -0.12 and 0 every 1.3s without end. The clip is
		// played even for static skins, whose clip object show made inactive.
		LeanTween.moveLocalY (card, 0f, 1.3f).setEase (LeanTweenType.linear).setLoopPingPong ();
		anim.GetComponent<FTRuntime.SwfClipController> ().Play (false);
		ball.show (newBallID);
		btnNewBall.gameObject.SetActive (true);
	}



	void Update () {

		if (changeColor) {			
			// dt counts seconds since the blend began, so Lerp goes from grey to the skin colour
			// in 1s; at dt 0.5 the tint is halfway. Resetting dt lets the next blend start from
			// zero.
			dt = dt + Time.deltaTime*1f;

			card.GetComponent<tk2dSprite> ().color = Color.Lerp (c1, c2, dt);
			if (dt >= 1) {
				dt = 0f;
				changeColor = false;
			}

		}
	}
}
