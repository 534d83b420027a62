/*
 * Shared static screen and scene state. It holds scene names, the camera used for screen math, an
 * iPhone X flag read by other components, and the name of the scene loaded before the current one.
 * The align methods turn a screen edge or corner into a world point through the camera. They then
 * push the object's center inward by half its collider size plus the given offset. Loading a scene
 * through loadScene first records the active scene, so that loadPrevScene can go back.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour {
	// Name of application scenes
	public const string GAME = "gamescene";
	
	public const string BOSS1 = "boss1";
	public const string BOSS3 = "boss3";
	
	public const string UPGRADES = "upgrades"; 
	
	private static string prevScene = "titleScreen";
	
	public static string INTRO = "intro";
	public static string CREDITS = "credits";
	public static string MAIN_MENU = "mainmenu";
	
	/// <summary>
	/// Must be assigned before any align call. Otherwise Cam logs an error and falls back to
	/// Camera.main.
	/// </summary>
	public static Camera MainCamera;
	
	public static bool IsIphoneX;
	
	private static Camera Cam {
		get {
			if(MainCamera == null) {
				Debug.LogError("ScreenManager: camera not defined, used standartd");
				return Camera.main;	
			}
			return MainCamera;
		}
	}
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
	
	public static Vector3 getScreenTopLeft() {
		return Cam.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
	}
	
	public static Vector3 getScreenBottomRight() {
		return Cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
	}
	
	public static void alignBottom(Transform t, float dx, float dy) {
		// A z of 0 in ScreenToWorldPoint gives the screen edges only for an orthographic camera.
		Vector3 corner = Cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
		
		Bounds b = getBounds(t);
		
		// Example: bottom edge at y -5 with a collider half-height of 0.5 and dy 0.1 puts the
		// center at -4.4. The x and z of the object are kept.
		corner.y += b.extents.y + dy;
		
		
		corner.x = t.localPosition.x;
		corner.z = t.localPosition.z;
		
		t.localPosition = corner;
	}
	public static void alignBottomRight(Transform t, float dx, float dy) {
		Vector3 corner = Cam.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0));
		
		Bounds b = getBounds(t);
		
		corner.y += b.extents.y + dy;
		corner.x -= b.extents.x + dx;
		
		corner.z = t.position.z;
		
		t.position = corner;
	}
	public static void alignBottomLeft(Transform t, float dx, float dy) {
		Vector3 corner = Cam.ScreenToWorldPoint(new Vector3(0, 0, 0));
		
		Bounds b = getBounds(t);
		
		corner.y += b.extents.y + dy;
		corner.x += b.extents.x + dx;
		
		corner.z = t.position.z;
		
		t.position = corner;
	}
	
	/// <summary>
	/// The object needs a BoxCollider or a BoxCollider2D. A 3D collider is checked first and wins
	/// if both are present.
	/// </summary>
	private static Bounds getBounds(Transform t) {
		if(t.GetComponent<BoxCollider>() != null) {
			return t.GetComponent<BoxCollider>().bounds; 	
		} else {
			return t.GetComponent<BoxCollider2D>().bounds; 	
		}
	}
	
	public static void alignTop(Transform t, float dx, float dy) {
		Vector3 corner = Cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		
		Bounds b = getBounds(t);
		
		corner.y -= b.extents.y + dy;
		// Here dx becomes the x coordinate itself, not an inset from an edge.
		corner.x = dx;
		
		corner.z = t.localPosition.z;
		
		t.localPosition = corner;
	}
	public static void alignTopRight(Transform t, float dx, float dy) {
		Vector3 corner = Cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		
		Bounds b = getBounds(t);
		
		corner.y -= b.extents.y + dy;
		corner.x -= b.extents.x + dx;
		
		corner.z = t.localPosition.z;
		
		t.localPosition = corner;
	}
	public static void alignTopLeft(Transform t, float dx, float dy) {
		Vector3 corner = Cam.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
		Bounds b = getBounds(t);
		
		corner.y -= b.extents.y + dy;
		corner.x += b.extents.x + dx;
		
		corner.z = t.localPosition.z;
		
		t.localPosition = corner;
	}
	
	public static void alignRight(Transform t, float dx, float dy) {
		Vector3 corner = Cam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		Bounds b = getBounds(t);
		
		// Unlike the corner methods, y ignores the collider size: the center is placed dy below
		// the top edge.
		corner.y -= dy;
		corner.x -= b.extents.x + dx;
		
		corner.z = t.position.z; 
		
		t.localPosition = corner;
	}
	
	public static void alignLeft(Transform t, float dx, float dy) {
		Vector3 corner = Cam.ScreenToWorldPoint(new Vector3(0, Screen.height, 0));
		Bounds b = getBounds(t);
		
		corner.y -= dy;
		corner.x += b.extents.x + dx;
		
		corner.z = t.position.z; 
		
		t.localPosition = corner;
	}
	
	public static void alignTopLeft(Transform t) {
		// Defaults to an inset of 0.04 world units on both axes.
		alignTopLeft(t, 0.04f, 0.04f);
	}
	
	public static void alignTopRight(Transform t) {
		alignTopRight(t, 0.04f, 0.04f);
	}
	
	public static string getPrevScene() {
		return prevScene;
	}
	
	public static void loadScene(string name) {
		// The name is read before LoadScene replaces the active scene.
		prevScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		UnityEngine.SceneManagement.SceneManager.LoadScene(name);
	}
	
	public static void loadPrevScene() {
		// Because loadScene records the current scene first, repeated calls switch between the
		// last two scenes. For example, from menu to game, this returns to menu, and calling it
		// again goes back to game.
		loadScene(prevScene);
	}
}
