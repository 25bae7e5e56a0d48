/*
 * Keeps particles advancing in real time while Time.timeScale is below 0.01, by simulating them
 * manually.
 */
using UnityEngine;

public class UnscaledTimeParticle : MonoBehaviour
{
    [SerializeField]
    public ParticleSystem _particleSystem;

    void Update()
    {
        if (Time.timeScale < 0.01f) // only used when the game's PAUSED
        {
            _particleSystem.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
