/*
 * Shows or hides its own GameObject each time the Spine skeleton starts an animation. The object
 * stays active only while the skeleton's current animation name equals the text of one of the
 * legalShow entries. The handler is attached in Start and removed in OnDestroy.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections.Generic;

public class AnimationFXShower : MonoBehaviour
{
    public SkeletonAnimation mAnimation;
    public List<HeroAnimation> legalShow;

    void Start()
    {
        mAnimation.state.Start += this.state_Start;
    }

    void state_Start(Spine.AnimationState state, int trackIndex)
    {
        bool legal = this.legalShow.Exists(l => l.ToString() == this.mAnimation.AnimationName);
        if (legal && !this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        else if (!legal && this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        this.mAnimation.state.Start -= this.state_Start;
    }
}
