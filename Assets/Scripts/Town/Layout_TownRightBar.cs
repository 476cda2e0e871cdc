/*
 * Extends Layout_Panel with serialized references for the town's right bar: its buttons, the
 * goShow objects and one TweenPosition for each bar part. maskOffset and shieldSomeFunction are
 * inspector values that this class never reads.
 */
using UnityEngine;

public class Layout_TownRightBar : Layout_Panel
{
    public GameObject goShowMain;
    public GameObject goShowActivity;
    public GameObject goShowHero;
    public GameObject goShowTask;
    public UIButton btnUp;
    public UIButton btnHero;
    public UIButton btnBackPack;
    public UIButton btnActivity;
    public UIButton btnTask;
    public TweenPosition tweenBg;
    public TweenPosition tweenHero;
    public TweenPosition tweenBackPackage;
    public TweenPosition tweenTask;
    public TweenPosition tweenActivity;
    public Vector2 maskOffset;
    public bool shieldSomeFunction;
}
