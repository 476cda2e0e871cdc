/*
 * Declares a Panel subclass whose only member finds the Layout_SocialPanel component on the same
 * GameObject on first access and caches it.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using Basic;

public class QzoneSocialPanel : Panel
{
    Layout_SocialPanel _mLayout;

    Layout_SocialPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SocialPanel>();
            }
            return _mLayout;
        }
    }
}
