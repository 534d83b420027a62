/*
 * Scrolls the child named "content" vertically when the first touch or the mouse drags it, but
 * only if the press begins inside this object's BoxCollider2D in world space. While dragging,
 * content follows the pointer from where it was at press time. On release a swipeEnd message is
 * sent, and content then either tweens back inside minYPos..maxYPos or keeps gliding with a speed
 * that decays each frame. Other components on the object receive moveSwipe and swipeEnd through
 * SendMessage.
 */
using UnityEngine;

public class SwipeBehaviour : MonoBehaviour {

	public float minSwipeLength=10;
	private Transform content;
	private bool move;
	private Vector2 touchDelta;
	private float swipeSmoothFactor=0.075f;
	private bool startTouch=false;
	private Rect bounds=new Rect(0f,0f,0f,0f);
	public float pageWidth;
	/// <summary>
	/// Counts the frames moved in the current drag; hitBounds resets it and checkSwipeDirection
	/// divides by it.
	/// </summary>
	private int timer=0;
	public float minYPos;
	public float maxYPos;
	private float smoothSpeed=0;
	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;
	private Vector3 contentPosition;
	public Camera cam;

	// Use this for initialization
	void Start () {

		content=this.transform.Find("content");
	}
	void onComplete(){
		move=false;
	}
	void Update () {
		// Inertia: each frame content moves by smoothSpeed, clamped to the range, and the speed is
		// lerped 7.5% toward zero until it falls to 0.01 or below.
		if (Mathf.Abs(smoothSpeed) > 0.01f) {
			float posy=content.localPosition.y+smoothSpeed;
			SpriteUtil.setY(content,Mathf.Clamp(posy,minYPos,maxYPos));
			smoothSpeed=Mathf.Lerp(smoothSpeed,0,swipeSmoothFactor);
		}
		if(!move){
			DetectSwipe();
		}
	}
	private void hitBounds(Vector2 position){

		startTouch=false;
		// A width of zero means the bounds are not yet built, so they are computed once, at the
		// first press, from the object's world position at that moment.
		if (bounds.width == 0) {
			BoxCollider2D collider = GetComponent<BoxCollider2D>();
			Vector3 p = transform.TransformPoint (collider.offset);
			bounds = new Rect (p.x-collider.size.x/2,p.y-collider.size.y/2,collider.size.x,collider.size.y);
		}
		
		if (bounds.Contains (cam.ScreenToWorldPoint(position))) {
			startTouch=true;
			contentPosition=content.transform.localPosition;
		}
		timer=0;
	}

	private void moveContent(){
		Vector3 firstPos=cam.ScreenToWorldPoint(firstPressPos);
		Vector3 secondPos=cam.ScreenToWorldPoint(secondPressPos);
		// This takes the pointer's move in world units: a press at world y 2.0 with the pointer
		// now at 3.0 gives contentPosition.y - (2.0 - 3.0), which is content's press-time y plus
		// 1.
		float posy=contentPosition.y-(firstPos.y-secondPos.y);
		Vector3 pos=content.transform.localPosition;
		pos.y=posy;
		content.transform.localPosition=pos;
		SendMessage("moveSwipe");
		timer++;
	}

	private void moveContentTo(float pos){
		// The duration is a tenth of the distance, so going from y 12 back to a maxYPos of 10
		// takes 0.2s, even while time is paused.
		float speed=Mathf.Abs((content.localPosition.y-pos)/10);
		LeanTween.moveLocalY(content.gameObject,pos ,speed).setIgnoreTimeScale(true).setEase(LeanTweenType.easeInOutSine);
	}
	private void checkSwipeDirection(){
		SendMessage("swipeEnd",currentSwipe);
		startTouch=false;
		if(content.localPosition.y < minYPos){
			moveContentTo(minYPos);
		}else if(content.localPosition.y>maxYPos){
			moveContentTo(maxYPos);
		}else{
			// The speed is the swipe's screen-pixel height per frame, scaled down: 300 pixels over
			// 20 frames gives 0.15 per frame. The timer is at least 1 here, because moveContent
			// always runs before release is checked.
			smoothSpeed=(currentSwipe.y/timer)*0.01f;
		}
	}
	public void DetectSwipe()
	{

		if (Input.touches.Length > 0)
		{
			
			Touch t = Input.GetTouch(0);
			
			// Only the first touch is used; each new press checks the bounds again, so a press
			// outside them clears startTouch.
			if(t.phase == TouchPhase.Began)
			{
				firstPressPos = new Vector2(t.position.x, t.position.y);
				hitBounds(firstPressPos);
			}
			
			if (startTouch)
			{
				secondPressPos = new Vector2(t.position.x, t.position.y);
				currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
				moveContent();  
			}
			
			// By this frame, the block above has already moved content to the release position.
			if (t.phase == TouchPhase.Ended && startTouch)
			{
				secondPressPos = new Vector2(t.position.x, t.position.y);
				currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
				
				checkSwipeDirection();  
			}
		}
		else
		{
			if (Input.GetMouseButtonDown(0))
			{
				firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				hitBounds(firstPressPos);
			}
			
			if (startTouch)
			{
				secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				moveContent();  
			}
			
			if (Input.GetMouseButtonUp(0) && startTouch)
			{
				secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
				
				checkSwipeDirection();  
			}
		}
		

	}

}
