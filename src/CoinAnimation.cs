/*
 * Shows a "+amount" coin reward: it plays a sound, shows itself, then after 1.5 s moves the coin
 * label to a fixed point over 0.5 s. When the move ends, it plays the collect sound, re-enables UI
 * input and hides itself. It then passes the amount to GameModel.debitCrystals and raises
 * AnimationComplete.
 */
using UnityEngine;

public class CoinAnimation : MonoBehaviour {

    public ParticleSystem particle;
    public GameObject lblCoins;
    public TMPro.TextMeshPro coinsText;
    public event System.Action AnimationComplete;

    void Start()
    {
       
    }

    void setCoinsAmount(int n)
    {
        coinsText.text = "+"+n;
    }
	
	// Update is called once per frame
	void Update () {

	}

    

    public void show(int _amount)
    {
        setCoinsAmount(_amount);
        SoundManager.PlaySound(SoundManager.GameAudio.vzryv_priza);
        gameObject.SetActive(true);
        // Resetting the start position makes every call animate from the same point.
        lblCoins.transform.localPosition = new Vector3(0.34f, 0, -4);
        LeanTween.moveLocal(lblCoins, new Vector3(1.3f, 1.1f, -4f), 0.5f).setEase(LeanTweenType.easeInBack).setDelay(1.5f).setOnComplete(() => {
            SoundManager.PlaySound(SoundManager.GameAudio.collect_coin);
            SpriteUtil.enableUI(true);
            gameObject.SetActive(false);
            GameModel.GetInstance().debitCrystals(_amount);
            // The event is null while nothing is subscribed.
            if(AnimationComplete != null)        {
                AnimationComplete();
            }
        });
    }
}
