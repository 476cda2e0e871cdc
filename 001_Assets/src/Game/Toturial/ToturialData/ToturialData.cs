/*
 * Serializable data for tutorial steps. Each ToturialData describes one step: when it appears, its
 * mask and hit area, its text, name, image and icon layout, a pointing hand, optional anchoring,
 * and which type and step follow. PosRecord stores positions for a step's icon, name and content
 * widgets.
 */
using UnityEngine;
using System;


[Serializable]
public class ToturialData{

    public int turnID;
    public AppearTime appearTime;
    public ToturialType type;
    public int step;

    public bool overToturialAtOpen;
    public bool overToturialAtClose;
    public bool canHitEveryThingToContinue;
    /// <summary>
    /// The only field given a default (true); the other bools start false.
    /// </summary>
    public bool canHitOtherArea = true;

    /// <summary>
    /// Together with nextStep, this names the step shown after this one finishes.
    /// </summary>
    public ToturialType nextType;
    public int nextStep;

    #region MaskData
    public bool maskEnable;
    public Vector3 maskPosition;
    public Vector2 maskArea;

    public Vector2 hitArea;
    #endregion


    #region ContentData
    //文字
    public string content;
    public Vector3 contentPosition;
    public Vector2 contentArea;
    //名字
    public string name;
    public Vector3 namePosition;
    public bool isNameShow;
    public Vector3 nameBgPosition;
    public bool isNameBgShow;
    //图片
    public string contentBg;
    public Vector3 imgContentPosition;
    public Vector3 imgContentRotation;
    public Vector2 imgContentArea;
    //图标
    public string photo;
    public Vector3 photoPosition;
    public Vector3 photoScale;
    public Vector2 photoArea;
    #endregion

    #region HandData
    public bool handEnable;
    public Vector3 handPosition;
    public Vector3 handRotation;
    public bool isAccossToturialEnable;

    //anchor - leftTop = 1, topLeft = 2, topRight = 3, rightTop = 4, rightBottom = 5, bottomRight = 6, bottomLeft = 7, leftBottom = 8, center = 9
    public bool isHandAnchorEnable;
    /// <summary>
    /// Uses the 1–9 side codes listed above; it has no effect unless isHandAnchorEnable is set.
    /// </summary>
    public int handAnchorSide;
    /// <summary>
    /// The relative offset and the pixel offset are stored separately from each other.
    /// </summary>
    public Vector2 handRelativeOffset;
    public Vector2 handPixelOffset;

    //上下屏默认anchor为上下屏界面的对角顶点
    public bool isMaskAnchorEnable;
    /// <summary>
    /// Uses the same 1–9 side codes as the hand anchor; it has no effect unless isMaskAnchorEnable
    /// is set.
    /// </summary>
    public int maskAnchorSide;
    public Vector2 maskRelativeOffset;
    public Vector2 maskPixelOffset;
    #endregion

}


[Serializable]
public class PosRecord{
    public Vector3 iconPos;

    public Vector3 nameBgPos;
    public Vector3 namePos;

    public Vector3 contentBgPos;
    public Vector3 contentPos;
}
