/*
 * Shows the coin count and keeps it current through GameModel.CrystalBinding. On each change it
 * sets the text, scales the label to 1.2 and tweens it back to 1 over 0.25 s. OnDestroy
 * unsubscribes so that the model keeps no handler pointing at a destroyed label.
 */
using UnityEngine;

public class CrystalLabel : MonoBehaviour {

    public TMPro.TextMeshPro text;

	// Use this for initialization
	void Start () {
        GameModel.GetInstance().CrystalBinding += changeScore;
        text.text = GameModel.GetInstance().Coins.ToString();
    }

    void changeScore(int v)
    {
        text.text = v.ToString();
        SpriteUtil.setScaleXY(this.transform, 1.2f, 1.2f);
        LeanTween.scale(gameObject, Vector3.one, 0.25f);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnDestroy()
    {
        GameModel.GetInstance().CrystalBinding -= changeScore;
    }

}
