/*
 * Defines the serialized record for one battle tutorial step and a battle tutorial layout built on
 * Layout_BaseToturial. It also defines PosRecord, which groups five positions: icon, name
 * background, name, content background and content. Layout_BattleToturial holds two of these,
 * leftPos and rightPos.
 */
using UnityEngine;
using System;

[Serializable]
public class ToturialData
{
    public int turnID;
    public AppearTime appearTime;
    public ToturialType type;
    public int step;
    public bool overToturialAtOpen;
    public bool overToturialAtClose;
    /// <summary>
    /// This is the only field here with a true default. The initializer applies only to newly
    /// created entries; saved Inspector values override it.
    /// </summary>
    public bool canHitOtherArea = true;
    public bool canHitEveryThingToContinue;
    public ToturialType nextType;
    public int nextStep;
    public bool maskEnable;
    public Vector3 maskPosition;
    public Vector2 maskArea;
    public Vector2 hitArea;
    public string content;
    public Vector3 contentPosition;
    public Vector2 contentArea;
    public string name;
    public Vector3 namePosition;
    public bool isNameShow;
    public Vector3 nameBgPosition;
    public bool isNameBgShow;
    public string contentBg;
    public Vector3 imgContentPosition;
    public Vector3 imgContentRotation;
    public Vector2 imgContentArea;
    public string photo;
    public Vector3 photoPosition;
    public Vector3 photoScale;
    public Vector2 photoArea;
    public bool handEnable;
    public Vector3 handPosition;
    public Vector3 handRotation;
    public bool isAccossToturialEnable;
    public bool isHandAnchorEnable;
    public int handAnchorSide;
    public Vector2 handRelativeOffset;
    public Vector2 handPixelOffset;
    /// <summary>
    /// The mask anchor fields mirror the hand anchor fields above one for one: enable flag, int
    /// side, relative offset and pixel offset.
    /// </summary>
    public bool isMaskAnchorEnable;
    public int maskAnchorSide;
    public Vector2 maskRelativeOffset;
    public Vector2 maskPixelOffset;
}

public class Layout_BattleToturial : Layout_BaseToturial
{
    public UITexture texPhoto;
    public int turnID;
    public AppearTime appearTime;
    public PosRecord leftPos;
    public PosRecord rightPos;
    public UISprite imgSuffix;
}

[Serializable]
public class PosRecord
{
    public Vector3 iconPos;
    public Vector3 nameBgPos;
    public Vector3 namePos;
    public Vector3 contentBgPos;
    public Vector3 contentPos;
}
