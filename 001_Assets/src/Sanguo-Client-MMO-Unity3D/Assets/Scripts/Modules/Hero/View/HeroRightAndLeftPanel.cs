/*
 * Looks up Layout_HeroRightAndLeftPanel on its own GameObject the first time it is read and caches
 * the result in _mLayout.
 */
using Basic;
using Basic.Proxy;
using PureMVC.Patterns;
using UnityEngine;

public class HeroRightAndLeftPanel : MonoBehaviour
{
    private Layout_HeroRightAndLeftPanel _mLayout;
    private Layout_HeroRightAndLeftPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_HeroRightAndLeftPanel>();
            }
            return _mLayout;
        }
    }


}
