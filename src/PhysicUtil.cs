/*
 * Collects every 2D collider that overlaps the world-space bounds of a BoxCollider2D. It does this
 * by passing the bounds' top-left and bottom-right corners to Physics2D.OverlapAreaAll, so the
 * result can include the box itself.
 */
using UnityEngine;

public class PhysicUtil {
	
	public PhysicUtil() { 
	}
	
	public static Collider2D[] OverlapAreaAll (BoxCollider2D box) {
		Vector3 center = box.bounds.center;
		float halfHeight = box.bounds.size.y / 2;
		float halfWidth = box.bounds.size.x / 2;

		return Physics2D.OverlapAreaAll(new Vector2(center.x - halfWidth, center.y + halfHeight),
		                                new Vector2(center.x + halfWidth, center.y - halfHeight));
	}
}
