/*
 * Scrolls a strip of ball previews, one per material, to the left, slows it, then stops with a
 * randomly chosen ball near the centre. While finishX is negative, Update moves and wraps the
 * balls. Once the chosen ball is found, it starts a single tween of the whole strip, and every
 * frame it rescales each ball by its distance from the centre. onBallStop then sends the ID
 * upward.
 */
using UnityEngine;

public class NewBallsView: MonoBehaviour {

	public Transform character;
	private Transform[] obj;
	private const float dx = 1f;
	private int newBall;
	private float speed = 0.5f;
	private float acc = 0.98f;
	private float finishX = -1f;

	void Start () {
		showBalls ();
	}
	
	private void showBalls(){
		int len = WorldBehaviour.Instance.totalMaterials;
		obj = new Transform[len];
		for (int i = 0; i < len; i++) {
			Transform t = Instantiate (character);
			t.parent = this.transform;
			t.GetComponent<CharacterView>().init(i);
			t.name = "ball" + i;
			obj[i] = t;
			Vector3 v = new Vector3 (dx * i+3, 0f, 0f);		
			t.localPosition = v;
		}
		newBall = GameModel.GetInstance().getRandomCharID ();
	}




	void Update () {
		if (obj != null) {
		if (finishX < 0) {
			for (int i = 0; i < obj.Length; i++) {
				SpriteUtil.setX (obj [i], obj [i].localPosition.x - speed);
				if (obj [i].localPosition.x < -5) {					
					SpriteUtil.setX (obj [i], obj [i].localPosition.x + dx * obj.Length);
				}
				if (acc == 1f && i == newBall) {
					if (Mathf.Abs (obj [i].localPosition.x - 5f) < 0.21f) {
						finishX = obj [i].localPosition.x;						
					}
				}

			}

			speed = speed * acc;
			// Speed starts at 0.5 and shrinks 2% a frame; after 46 frames it falls below 0.2 and
			// then stays constant. The 0.21 window on each side is wider than that step, so the
			// chosen ball cannot skip past it.
			if (speed <= 0.2f && acc == 0.98f) {
				acc = 1f;
			}

		} else if(finishX > 0){
				// Shifts the whole strip left by the chosen ball's x, so that ball ends near x 0,
				// where the scale peaks at 1.4.
				LeanTween.moveLocalX (gameObject, -finishX, 3f).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInExpo).setOnComplete (onBallStop);
				finishX = 0;
		}

			for (int i = 0; i < obj.Length; i++) {
				float scale = Mathf.Clamp (1.4f - Mathf.Abs (obj [i].localPosition.x + transform.localPosition.x) * 0.6f, 0f, 2f);
				SpriteUtil.setScaleXY (obj [i], scale,scale);
			}
		}
	}

	void onBallStop(){
		obj [newBall].GetComponent<CharacterView> ().hideBall ();
		SendMessageUpwards ("showBallAnimation", newBall);
	}

}
