/*
 * Collecting starts the linked coin's collection, then hides this object.
 */
using UnityEngine;

public class CoinCollider : MonoBehaviour
{

    public Coin coin;

    public void collect()
    {
        coin.startCollect();
        gameObject.SetActive(false);
    }
}
