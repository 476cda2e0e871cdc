/*
 * Declares a serializable tutorial step record and a base tutorial panel. Unity serializes the
 * public fields of both and shows them in the Inspector; neither class has logic.
 * Layout_BaseToturial keeps its steps as ToturialData entries, a type declared beside
 * Layout_BattleToturial. Layout_BattleToturial and Layout_Toturial derive from it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GUI_ToturialData
{
    public int type;
    public int step;
    public bool overToturialAtOpen;
    public bool overToturialAtClose;
    public bool canHitOther;
    public bool canHitOtherContinue;
    public int nextType;
    public int nextStep;
    public float dirRotateZ;
    public float dirRotateW;
    /// <summary>
    /// Only this array is explicitly null when the class is constructed with new. None of the area
    /// arrays has a length enforced here.
    /// </summary>
    public Vector2[] dirArea = null;
    public Vector2[] hitRectArea;
    public Vector2[] maskArea;
    public string photo;
    public Vector3 photoScale;
    public Vector2[] photoArea;
    public string content;
    public Vector2[] contentArea;
    public string name;
    public Vector2[] nameArea;
    public Vector2[] nameBGArea;
    public string contentBG;
    public Vector3 contentBGScale;
    public Vector2[] contentBGArea;
    public Vector3 handRotation;
    public Vector2[] handArea;

    public List<GameObject> activeGameObjects;
    /// <summary>
    /// Starts as an empty string rather than null.
    /// </summary>
    public string hintGoPath = string.Empty;
}

public class Layout_BaseToturial : Layout_Panel
{
    public int step;
    public bool overToturialAtOpen;
    public bool overToturialAtClose;
    public bool canHitOtherArea;
    public int nextStep;
    public bool canHitEveryThingToContinue;
    public int hitWidth;
    public UISprite imgMask;
    public UISprite imgPhoto;
    public UILabel txtContent;
    public UILabel txtName;
    public UISprite imgNameBg;
    public UISprite imgContent;
    public UISprite imgHand;
    /// <summary>
    /// The list order comes from the Inspector; no ordering or uniqueness of step is enforced here.
    /// </summary>
    public List<ToturialData> toturialData;

}
