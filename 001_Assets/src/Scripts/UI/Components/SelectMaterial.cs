/*
 * Shows a material icon inside a frame chosen by grade, and can animate the icon between two
 * transforms with its tween.
 */
using UnityEngine;

public class SelectMaterial : MonoBehaviour
{
    Layout_SelectMaterial _mLayout;
    Layout_SelectMaterial _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SelectMaterial>();
            }
            return _mLayout;
        }
    }

    public UISprite imgIcon
    {
        get
        {
            return _layout.imgIcon;
        }
    }

    public UISprite imgFrame
    {
        get
        {
            return _layout.imgFrame;
        }
    }

    public TweenTransform tweenTs
    {
        get
        {
            return _layout.tweenTs;
        }
    }

    public void UpdateSelectMaterial(string icon, int grade)
    {
        imgIcon.spriteName = icon;
        // The frame sprite name comes from ItemManager by grade, not from the icon.
        imgFrame.spriteName = ItemManager.instance.GetHeroGradeFrame(grade);
    }

    public void PlayTween(Transform from, Transform to)
    {
        // Both endpoints are set before PlayForward, so the tween runs between the new transforms.
        tweenTs.from = from;
        tweenTs.to = to;
        tweenTs.PlayForward();
    }
}
