using UnityEngine;
using FTRuntime;

/// <summary>
/// The level: the balls' skins, the player and the rings it rolls through.
/// </summary>
public class WorldBehaviour : MonoBehaviour {

	public enum CardTypes { normal, anim, gold }

	[System.Serializable]
	public struct BallStruct {
		public int skin;
		public bool isStatic;
		public Color color;
		public SwfClipAsset card;
		public Vector2 offset;
		public Material material;
		public CardTypes cardType;
	}

	public static WorldBehaviour Instance;
	public BallStruct[] balls;
	public int dailyBall;
	public Player player;
	public GameObject avatar;
	private bool inRing;

	public int totalMaterials {
		get { return balls.Length; }
	}

	void Awake () {
		Instance = this;
	}

	void Start () {
		// Rings are numbered from 0 again each time the level starts.
		BallCollider.OBSTACLE_NUMBER = 0;
		foreach (BallCollider ring in GetComponentsInChildren<BallCollider> (true)) {
			ring.init ();
		}
	}

	public BallStruct getSkin(int id){
		return balls [id];
	}

	public int getDailyBall(){
		return dailyBall;
	}

	private void collideEnter(bool current){
		if (current) {
			inRing = true;
		}
	}

	// Leaving the current ring after entering it scores one.
	private void collideExit(bool current){
		if (current && inRing) {
			inRing = false;
			GameModel.GetInstance ().Score++;
		}
	}
}
