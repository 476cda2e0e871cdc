/*
 * Battle-time tutorial panel. Show looks up the entry for a turn, appear time and step, pauses the
 * match and lays the entry out, drawing the speaker as a loaded half-body texture instead of the
 * base sprite. Update waits for a left-button release inside hitRect. It then resumes the match
 * and sends notifications that either chain to the entry named by nextStep or end the sequence.
 * Entries come from the layout's toturialData list through GetToturialData.
 */
using System;
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;

public class BattleToturial : BaseToturial
{
    private Layout_BattleToturial _mLayout;

    private Layout_BattleToturial _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_BattleToturial>();
            }

            return _mLayout;
        }
    }

    public UITexture texPhoto
    {
        get
        {
            return _layout.texPhoto;
        }
    }

    public int turnID
    {
        get
        {
            return _layout.turnID;
        }
    }

    public AppearTime appearTime
    {
        get
        {
            return _layout.appearTime;
        }
    }

    public PosRecord leftPos
    {
        get
        {
            return _layout.leftPos;
        }
    }

    public PosRecord rightPos
    {
        get
        {
            return _layout.rightPos;
        }
    }

    public UISprite imgSuffix
    {
        get
        {
            return _layout.imgSuffix;
        }
    }


    /// <summary>
    /// hasMask and isPopup are set before base.Awake() runs; _hitRect starts as the empty
    /// rectangle, so no release counts as a tap until Show has laid out an entry.
    /// </summary>
    void Awake()
    {
        hasMask = false;
        isPopup = false;
        base.Awake();

        _hitRect = _disableHitRect;
    }

    /// <summary>
    /// Show the specified turnId, appearTime and step.
    /// 脚本数据已存在 不显示
    /// </summary>
    /// <param name="turnId">Turn identifier.</param>
    /// <param name="appearTime">Appear time.</param>
    /// <param name="step">Step.</param>
    public void Show(int turnId, AppearTime appearTime, int step)
    {
        // An already passed turn and appear time hides the panel without pausing the match.
        if (DotaModule.IsToturialPassed(turnId, appearTime))
        {
            Log.Debug("该剧情已经显示过");
            gameObject.SetActive(false);
            return;
        }
        ToturialData data = GetToturialData(turnId, appearTime, step);
        if (data != null)
        {
            MatchManager.instance.Pause();
            _InitUI(data);
        }
        else
        {
            // Missing entry: nothing is laid out and the match is not paused.
            Log.Error("不存在该向导");
        }
    }

    protected override void _InitUI(ToturialData data)
    {
        base._InitUI(data);

        imgPhoto.gameObject.SetActive(false);

        texPhoto.transform.localPosition = data.photoPosition;
        texPhoto.transform.localScale = data.photoScale;
        Pool.GetComponent<NoticeMove>(imgSuffix).initPos = imgSuffix.transform.localPosition;

        // Side follows the sign of the configured x position. An x above 0 anchors right and
        // negates the x scale to mirror the portrait, e.g. photoScale (1, 1, 1) becomes (-1, 1,
        // 1).
        if (texPhoto.transform.localPosition.x > 0)
        {
            // 是右边的英雄
            texPhoto.GetComponent<UIAnchor>().side = UIAnchor.Side.Right;
            texPhoto.GetComponent<UIAnchor>().enabled = true;
            texPhoto.transform.localScale = new Vector3(texPhoto.transform.localScale.x * (-1), data.photoScale.y, data.photoScale.z);
        }
        else
        {
            // 是左边的英雄
            texPhoto.GetComponent<UIAnchor>().side = UIAnchor.Side.Left;
            texPhoto.GetComponent<UIAnchor>().enabled = true;
            texPhoto.transform.localScale = new Vector3(texPhoto.transform.localScale.x, data.photoScale.y, data.photoScale.z);
        }

        Facade.Instance.SendNotification("DOTA_HIDE_HERO_PHOTO");
        // The texture is assigned in the callback once loading finishes; only exceptions thrown
        // while LoadHeroHalfPhoto itself is running reach this catch.
        try
        {
            VersionHelper.instance.LoadHeroHalfPhoto(data.photo, () =>
            {
                texPhoto.mainTexture = Resourcer.Get<Texture>("HEROHALFPHOTO", data.photo);
            });
        }
        catch (Exception)
        {
            UnityEngine.Debug.LogError("缺少资源" + data.photo);
        }
    }

    void Update()
    {
        // The release position is turned into a world point by the 2D UI camera, then into this
        // panel's local space, the same space _hitRect was built in.
        if (Input.GetMouseButtonUp(0) && hitRect.Contains(this.transform.InverseTransformPoint(Scene.Instance.uiCamera2D.ScreenToWorldPoint(Input.mousePosition))))
        {
            Facade.Instance.SendNotification("HIDE_DOTA_TOTURIAL");
            MatchManager.instance.Resume();
            // Ending and chaining are separate checks: with overToturialAtClose set and a valid
            // nextStep, both the over and the show notifications are sent.
            if (_data.overToturialAtClose || GetToturialData(_data.turnID, _data.appearTime, _data.nextStep) == null)
            {
                justHide = false;
                Facade.Instance.SendNotification("OVER_DOTA_TOTURIAL");
            }
            // A nextStep of 0 never chains; the body carries only appearTime and step, not turnID.
            if (_data.nextStep != 0 && GetToturialData(_data.turnID, _data.appearTime, _data.nextStep) != null)
            {
                object[] body = new object[] { _data.appearTime, _data.nextStep };
                Facade.Instance.SendNotification("SHOW_DOTA_TOTURIAL", body);
            }
            else
            {
                Facade.Instance.SendNotification("DOTA_SHOW_HERO_PHOTO");
            }
        }
    }
    public ToturialData GetToturialData(int turnId, AppearTime appearTime, int step = 1)
    {
        ToturialData tempData = null;
        // In simulator mode no entry is ever returned, so Show logs an error and nothing is shown.
        if (!GameConfig.ISSIMULATOR)
        {                               // 判断当前是否是模拟战斗
            // Returns the first entry matching all three fields, or null when none match.
            tempData = toturialData.Find((ToturialData td) =>
            {
                return td.turnID == turnId && td.appearTime == appearTime && td.step == step;
            });
        }
        return tempData;
    }
}
