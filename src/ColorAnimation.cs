/*
 * Blends a tk2dSprite's color from each array entry into the next, one second per step, and wraps
 * from the last entry back to the first. Start reads two entries, so the array needs at least two
 * colors.
 */
using UnityEngine;

public class ColorAnimation : MonoBehaviour {
	
	public Color[] color;
	public int timer;
	private int cooldown;
	
	tk2dSprite obj;
	
	// Use this for initialization
	void Start () {
		cooldown = timer;
		obj = this.GetComponent<tk2dSprite>();
		c1 = color[colorPos];
		c2 = color[colorPos + 1];
		obj.color = color[colorPos];
	}
	
	private int colorPos;
	
	private Color c1, c2;

	private float dt = 0;
	
	// Update is called once per frame
	void Update () {
		dt += Time.deltaTime * 1f;
		obj.color = Color.Lerp(c1, c2, dt);
		if(dt >= 1.0f) {
			dt = 0f;
			c1 = c2;
			colorPos ++;
			if(colorPos + 1 >= color.Length) {
				// Setting -1 makes the next step start from color[0]. With three colors the steps
				// are 0→1, 1→2, 2→0, then 0→1 again.
				colorPos = -1;
				c2 = color[0];
			} else {
				c2 = color[colorPos + 1];
			}
		}
	}
}
