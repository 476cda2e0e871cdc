/*
 * Stops both particle systems, rewinds them to time zero and plays them again, so each call
 * replays both effects from the start.
 */
using UnityEngine;

public class BaoQi : MonoBehaviour
{
    public ParticleSystem particle1;
    public ParticleSystem particle2;

    public void PlayParticle()
    {
        particle1.Stop();
        particle1.time = 0f;
        particle1.Play();
        particle2.Stop();
        particle2.time = 0f;
        particle2.Play();
    }
}
