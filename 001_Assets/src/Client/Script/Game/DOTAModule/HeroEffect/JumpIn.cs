/*
 * Coroutine that plays the hero's jump animation once and slides the hero jumpDistance units along
 * x over that animation's duration.
 */
using UnityEngine;
using System.Collections;

public class JumpIn : HeroEffect
{
    public HeroAnimation jumpAnimation;
    public int jumpDistance;
    
    private float _passedTime;
    
    public IEnumerator Jump()
    {
        float duration = mHero.SetAnimation(jumpAnimation, false);
        
        _passedTime = 0f;
        
        Vector3 homePos = transform.position;
        Vector3 targetPos = homePos;
        targetPos.x += jumpDistance;
        
        while (_passedTime < duration)
        {
            _passedTime += Time.deltaTime;
            
            // The last frame can push passed past duration, but Vector3.Lerp clamps t to 1, so the
            // hero ends exactly at targetPos.
            transform.position = Vector3.Lerp(homePos, targetPos, _passedTime / duration);
            
            yield return null;
        }
    }
}
