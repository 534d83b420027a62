/*
 * Keeps the particle system moving while the game is paused, by stepping it with unscaled time
 * whenever timeScale is below 0.01.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour
{

    private ParticleSystem ps;

    private void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    private void Update()
    {
        if (Time.timeScale < 0.01f)
        {
            // restart false advances from the current state, and withChildren true steps child
            // systems too.
            ps.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
