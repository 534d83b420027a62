/*
 * Spins the ball mesh a little each frame. On show it applies the chosen skin's material and drops
 * the ball from y 3 to 1.57 with an elastic ease.
 */
using UnityEngine;

public class NewBallBehaviour : MonoBehaviour {

	public GameObject ball;
	public ParticleSystem particles;

	void Start () {
		
	}
	
	void Update () {
		ball.transform.Rotate (0, +0.4f, 0);
	}
 
	void showBallAnimation(int newBall) {
		show (newBall);
	}

	public void show(int newBall) {
		gameObject.SetActive (true);
		ball.GetComponent<MeshRenderer> ().material = WorldBehaviour.Instance.getSkin (newBall).material;
		SpriteUtil.setY(ball.transform, 3);
		LeanTween.moveLocalY (ball, 1.57f, 1f).setEase (LeanTweenType.easeOutElastic);
	}
}
