/*
 * Inspector-filled references for the battle panel: a chapter list built with AsynPhalanx inside a
 * scroll view, navigation and mode buttons, background sprite names, a highlight color and timing
 * values. It extends Layout_Panel and holds no logic, so every reference has to be assigned in the
 * scene or prefab.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_BattlePanel : Layout_Panel {
    public string normalBackgroundStr;
    public string eliteBackgroundStr;

    public GameObject goArrow;
    public GameObject goFinger;
    public AsynPhalanx chaptersPhalanx;
    public UIScrollView scrollView;
    public UIButton btnRight;
    public UIButton btnLeft;
    public UIButton btnClose;
    public UIButton btnWebClose;

    /// <summary>
    ///  常规关卡按钮
    /// </summary>
    public UIButton btnNormal;

    /// <summary>
    /// 精英关卡按钮
    /// </summary>
    public UIButton btnElite;

    public UIButton btnTeamBattle; //团队boss按钮

    public UILabel labelTitle;  //我们修改为“选择副本”界面的文字

    public Color highLightColor;

    public List<UISprite> backgroundSprite;
    public UISprite normalShining;

    public UISprite eliteShining;

    public GameObject goTitle;

    public float durationSeconds;

    public int durationWidth;
    /// <summary>
    /// These default to the origin and unit scale when the inspector leaves them unset.
    /// </summary>
    public Vector3 webPosition = Vector3.zero;
    public Vector3 webScale = Vector3.one;

    public UISprite imgBgFrame1;

    public GameObject imgBgFrame2;

    public GameObject smallMask;

    public GameObject goTeamBattle;
}
