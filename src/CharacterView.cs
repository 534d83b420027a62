/*
 * Gives the ball child skin i's material, or hides it.
 */
using UnityEngine;

public class CharacterView : MonoBehaviour {

	public GameObject ball;

	public void init(int i){
		ball.GetComponent<MeshRenderer> ().material = WorldBehaviour.Instance.getSkin (i).material;
	}

	public void hideBall(){
		ball.SetActive (false);
	}
}
