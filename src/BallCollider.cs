/*
 * Tracks which trigger objects, keyed by name, currently overlap this object and reports to its
 * parents through SendMessageUpwards: collideEnter on every entry, and collideExit only once none
 * remain inside. Both messages carry whether this object's number equals the current score. init
 * must run before any trigger event, because it creates the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

// разбираемся, когда игрок находиться в области кольца
public class BallCollider : MonoBehaviour
{

    Dictionary<string, bool> colliders;
    public static int OBSTACLE_NUMBER;
    int ballNumber;

    void Awake()
    {
    }

    void onEnable()
    {

    }

    public void init()
    {
        colliders = new Dictionary<string, bool>();
        // Takes the next shared static number; WorldBehaviour resets it when the level starts.
        ballNumber = OBSTACLE_NUMBER++;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        SendMessageUpwards("collideEnter", ballNumber == GameModel.GetInstance().Score);
        // Same-named objects share one entry, so one of them leaving clears it for all.
        string name = collider.gameObject.name;
        if (colliders.ContainsKey(name))
        {
            colliders[name] = true;
        }
        else
        {
            colliders.Add(name, true);
        }

    }
    void OnTriggerExit(Collider collider)
    {
        string name = collider.gameObject.name;
        if (colliders.ContainsKey(name))
        {
            colliders[name] = false;
        }
        bool isCollidedGround = true;

        // Exit is reported only when every entry is false.
        foreach (KeyValuePair<string, bool> entry in colliders)
        {
            if (entry.Value)
            {
                isCollidedGround = false;
            }
        }
        if (isCollidedGround)
        {
            SendMessageUpwards("collideExit", ballNumber == GameModel.GetInstance().Score);
        }
    }
}
