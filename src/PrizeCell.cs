/*
 * One cell of the prize reel, with an icon, a coin label and a background bar. PrizeList places it
 * with init, moves it every frame with move, and calls show on the winning cell. The winning
 * cell's Update then fades its icon from black to white and sends finishCellAnimation upward.
 */
using TMPro;
using UnityEngine;

public class PrizeCell : MonoBehaviour{

	public tk2dSprite icon;

	public TextMeshPro label;
	public tk2dSprite back;
	private float iconY;
	private int coins;
	private float labelY;
	private Vector3 localPos;
	private int position;
	public bool isPrize;
	private bool changeColor;


	void Awake(){
		// Captured before anything moves the cell, so init can restore the layout on every run.
		localPos = transform.localPosition;
	}

	void Start(){
		iconY = icon.transform.localPosition.y;
		labelY = label.transform.localPosition.y;
	}

	void Update(){
		if (changeColor) {
			icon.color = Color.Lerp (icon.color, Color.white, 0.1f);
			// Lerp only approaches white and never exactly reaches it, so the colours are compared
			// as printed text at three decimals. Starting from black, that takes about 73 frames.
			if (icon.color.ToString () == Color.white.ToString ()) {
				SendMessageUpwards ("finishCellAnimation");
				changeColor = false;
			}
		}
	}

	public void init(int _value, float d, int _pos){
		transform.localPosition = localPos;
		coins = _value;
		icon.SetSprite ((_pos+1).ToString());
		icon.color = Color.black;
		label.gameObject.SetActive (true);
		label.text = string.Empty + coins;
		SpriteUtil.setXY (transform, _pos*2+d, 0);
		position = _pos;
	}

	public void changeBG(bool b){
		back.SetSprite (b ? "bar2" : "bar1");
		float dy = 0.02f;
		if (b) {
			
			SpriteUtil.setY(icon.transform, iconY - dy);
			SpriteUtil.setY(label.transform, labelY - dy);
		} else {
			SpriteUtil.setY(icon.transform, iconY);
			SpriteUtil.setY(label.transform, labelY);
		}
	}


	public void show(){
		changeColor = true;
		label.transform.parent.gameObject.SetActive (false);
		SpriteUtil.setX (transform, 0);
		SpriteUtil.setScaleXY (transform, 1f, 1f);
	}

	private void showButton(){
		LeanTween.moveLocalY (gameObject, -5, 0.35f).setDelay(0.5f).setEase(LeanTweenType.easeInBack);
		SendMessageUpwards ("finishCellAnimation");
	}

	public bool checkPrize(){
		float dx = transform.localPosition.x;
		if (Mathf.Abs (dx) <= 0.05f && isPrize) {
			return true;
		} else {
			return false;
		}
	}

	public void move(float speed){
		float dx = transform.localPosition.x - speed;
		if (dx < -5) {
			dx += 14;
		} 
		// At x 0 the scale is 1 and y is 0.5; at x 2 the scale is 0.6 and y is 0.1; at x -5 both
		// reach 0 and -0.5. The wrap of 14 is in steps of the 2-unit spacing init uses.
		float scale = Mathf.Clamp (1f - Mathf.Abs (dx*0.2f), 0, 1.5f);
		float dy = scale - 0.5f;
		SpriteUtil.setXY(transform, dx, dy);
		float sc = Mathf.Clamp(scale, 0, 1f);
		SpriteUtil.setScaleXY(transform, sc, sc);

	}

}
