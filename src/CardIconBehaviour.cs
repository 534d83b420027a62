/*
 * Sets a card icon's sprite and the tint of its child "fire" animation from a card type. Awake
 * must run before init, since it fetches the sprite and animator that init uses. Normal gives
 * bronze without starting the fire, anim gives silver with the fire playing, and any other type
 * gives gold with a different tint and the fire playing.
 */
using UnityEngine;

public class CardIconBehaviour : MonoBehaviour {

    tk2dSprite sprite;
    tk2dSpriteAnimator anim;
	// Use this for initialization
	void Awake () {
        sprite = GetComponent<tk2dSprite>();
        // Needs a direct child named "fire"; without one, Find returns null and this line throws.
        anim = transform.Find("fire").GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void init(WorldBehaviour.CardTypes type)
    {
        if (type == WorldBehaviour.CardTypes.normal)
        {
            sprite.SetSprite("firefootbronze");
            anim.Sprite.color = new Color(0.9254902f, 0.6745098f, 0.20392157f);
        }
        else if (type == WorldBehaviour.CardTypes.anim)
        {
            sprite.SetSprite("firefootsilver");
            anim.Sprite.color = new Color(0.9254902f, 0.6745098f, 0.20392157f);
            anim.Play();
        }
        else
        {
            sprite.SetSprite("firefootgold");
            anim.Sprite.color = new Color(0.5882353f, 0.67058825f, 1f);
            anim.Play();
        }
    }
}
