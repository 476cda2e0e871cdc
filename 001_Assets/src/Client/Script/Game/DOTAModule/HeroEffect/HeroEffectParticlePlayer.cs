/*
 * Plays this object's particle system each time the linked hero effect raises occur. It subscribes
 * in Start and unsubscribes on destroy.
 */
using UnityEngine;

public class HeroEffectParticlePlayer : MonoBehaviour
{
    public HeroEffect effect;
    
    void Start()
    {
        effect.occur += Play;
    }
    
    void OnDestroy()
    {
        effect.occur -= Play;
    }
    
    void Play()
    {
        particleSystem.Play();
    }
}
