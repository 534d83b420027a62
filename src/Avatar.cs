using UnityEngine;

public class Avatar : MonoBehaviour {
	// Set when a continue resumes the run, so the ball keeps its skin.
	public bool saveSkin;
}
