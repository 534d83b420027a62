/*
 * Positions this object once, when it starts, against a screen edge or corner through
 * ScreenManager, passing dx and dy as offsets. The center option ignores both offsets and puts the
 * object at 0,0 through SpriteUtil instead.
 */
using UnityEngine;

public class Aligner : MonoBehaviour {
	public bool topLeft;
	public bool topCenter;
	public bool topRight;
	
	public bool middleLeft;
	public bool center;
	public bool middleRight;
	
	public bool bottomLeft;
	public bool bottomCenter;
	public bool bottomRight;
	
	public float dx;
	public float dy;
	
	// Use this for initialization
	void Start () {
		
		// Only the first true flag in this chain is used, in the order top-left through
		// bottom-right. With no flag set, the object keeps its position.
		if (topLeft) {
			ScreenManager.alignTopLeft(transform, dx, dy);
		} else if (topCenter) {
			ScreenManager.alignTop(transform, dx, dy);
		} else if (topRight) {
			ScreenManager.alignTopRight(transform, dx, dy);
		} else if (middleLeft) {
			ScreenManager.alignLeft(transform, dx, dy);
		} else if (center) {
			SpriteUtil.setXY(transform, 0, 0);
		} else if (middleRight) {
			ScreenManager.alignRight(transform, dx, dy);
		} else if (bottomLeft) {
			ScreenManager.alignBottomLeft(transform, dx, dy);
		} else if (bottomCenter) {
			ScreenManager.alignBottom(transform, dx, dy);
		} else if (bottomRight) {
			ScreenManager.alignBottomRight(transform, dx, dy);
		}

	}
}
