/*
 * One slot in the my-mercenaries list. An entry with a nonzero heroId shows the dispatched hero's
 * level, icon, stars, grade frame, elapsed time and a recall button. A null entry or heroId 0
 * shows an empty slot with a dispatch button. Click handlers are attached in OnEnable and removed
 * in OnDisable, which also clears _data, the value the time loop checks. Recall is refused during
 * the first thirty minutes after dispatch; after that it opens an income panel with figures worked
 * out here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using NetProtocol;

public class GuildMyMercenaryItem : MonoBehaviour, IAsynPhalanxItem<NetProtocol.GuildMercenaryDown>
{
    UILabel _txtLevel;   // 英雄等级
    UILabel _txtTime;
    UISprite _imgFrame;    // 头像框
    UISprite _imgIcon;  // 英雄头像
    UIButton _btnRecall;   // 召回佣兵
    UIButton _btnDispatch; // 派遣
    Phalanx _phxStar;   // 英雄的星级
    Vector3 _originalPosition;

    NetProtocol.GuildMercenaryDown _data;

    GuildProxy _proxy { get { return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy; } }

    public NetProtocol.GuildMercenaryDown data
    {
        get { return _data; }
        set 
        {
            if (_data != value)
            {
                _data = value;
            }
            // heroId 0 is treated like null, so the slot is drawn empty.
            if (_data != null && _data.heroId != 0)
            {
                UpdateInfo(_data);
            }
            else
            {
                OriginalDisplay();
            }
        }
    }

    void Awake()
    {
        _txtLevel = UIUtil.GetChildByName<UILabel>(gameObject, "txtLevel", true);
        _txtTime = UIUtil.GetChildByName<UILabel>(gameObject, "txtTime", true);
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgHeroBg", true);
        _imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon", true);
        _btnDispatch = UIUtil.GetChildByName<UIButton>(gameObject, "btnDispatch2", true);
        _btnRecall = UIUtil.GetChildByName<UIButton>(gameObject, "btnRecall", true);
        _phxStar = UIUtil.GetChildByName<Phalanx>(gameObject, "phxStarLv", true);
        // Stored once so that star centring always starts from this position and does not drift
        // over repeated updates.
        _originalPosition = _phxStar.transform.localPosition;
    }

    void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(_btnDispatch).onClick += _OnClickDispatch;
        Pool.GetComponent<UIEventListener>(_btnRecall).onClick += _OnClickRecall;
    }

    void OnDisable()
    {
        _data = null;
        Pool.GetComponent<UIEventListener>(_btnDispatch).onClick -= _OnClickDispatch;
        Pool.GetComponent<UIEventListener>(_btnRecall).onClick -= _OnClickRecall;
    }

    public void UpdateInfo(NetProtocol.GuildMercenaryDown mercenary)
    {
        _txtLevel.gameObject.SetActive(true);
        _btnRecall.gameObject.SetActive(true);
        _imgIcon.gameObject.SetActive(true);
        _phxStar.gameObject.SetActive(true);
        _imgFrame.gameObject.SetActive(true);
        _txtTime.gameObject.SetActive(true);
        _data = mercenary;
        HeroTplItem heroTemplate = HeroManager.instance.GetHeroTplItem(data.heroId);
        _txtLevel.text = mercenary.heroLv.ToString();
        if (mercenary.skinName != 0)
        {
            // A nonzero skinName replaces the template icon, with the number itself used as the
            // sprite name.
            _imgIcon.spriteName = mercenary.skinName.ToString();
        }
        else
        {
            _imgIcon.spriteName =  heroTemplate.icon.ToString();
        }
        _btnDispatch.gameObject.SetActive(false);

        // One row holding heroStarLv stars.
        _phxStar.Reset(1, mercenary.heroStarLv, mercenary.heroStarLv);
        Vector3 temp = _phxStar.transform.localPosition;
        // Shifts the row left by half its width: spacing 20 and 5 stars put it 50 left of the
        // stored position.
        temp.x = _originalPosition.x - _phxStar.spacing * mercenary.heroStarLv / 2f;
        _phxStar.transform.localPosition = temp;

        // The grade colour number is padded to two digits for the sprite name, so 3 becomes 03.
        _imgFrame.spriteName = "bk_yingxiong_" + HeroManager.instance.GetHeroGradeColor(_data.heroGrade).ToString().PadLeft(2, '0');

        // Each UpdateInfo call starts another loop; every loop ends once _data is null.
        StartCoroutine(showTime());
    }

    public void OriginalDisplay()
    {
        _btnDispatch.gameObject.SetActive(true);
        _txtTime.gameObject.SetActive(true);
        _txtLevel.gameObject.SetActive(false);
        _btnRecall.gameObject.SetActive(false);
        _imgIcon.gameObject.SetActive(false);
        _txtTime.text = OTManager.Get("dispatch_desc");
        _phxStar.gameObject.SetActive(false);
        _imgFrame.gameObject.SetActive(false);
    }

    void _OnClickDispatch(GameObject go)
    {
        // Same capacity check as the panel's dispatch button.
        if (GuildManager.instance.myMercenaries.Count >= GuildManager.instance.mercenaryMaxAmount)
        {
            string tip = OTManager.Get("no_position_for_dispatching");
            Hint.Show(tip);
        }
        else
        {
            Facade.Instance.SendNotification("SHOW_SELECT_MERCENARY_PANEL");
        }
    }

    void _OnClickRecall(GameObject go)
    {
        // Times are in seconds, and recall is allowed once 30 * 60 = 1800 seconds have passed
        // since dispatchTime.
        if (TimeManager.instance.systemTime - _data.dispatchTime < 30 * 60)
        {
            // Remaining minutes: after 600 seconds this shows 30 - 600 / 60 = 20.
            string tip = OTManager.instance.GetOT("recall_after_some_time", (30 - ((TimeManager.instance.systemTime - _data.dispatchTime)) / 60).ToString());
            Hint.Show(tip);
            return;
        }

        // Payload for SHOW_MERCENARY_INCOME_PANEL: the hero id, 30% of fightIncome truncated, and
        // an income worked out from power and elapsed hours.
        int[] data = new int[3];
        data[0] = _data.heroId;
        data[1] = (int)(_data.fightIncome * 0.3);
        // Power 5230 after 7200 seconds gives 5230 / 5.23 * 2 * 7200 / 3600, which is about 4000;
        // the int cast truncates.
        int dayIncome = (int)(_data.power / 5.23f * 2 * (TimeManager.instance.systemTime - _data.dispatchTime) / 3600);
        data[2] = dayIncome;
        Facade.Instance.SendNotification("SHOW_MERCENARY_INCOME_PANEL", data);
    }

    IEnumerator showTime()
    {
        while (_data != null && _txtTime != null)
        {
            string txtTimeContent = OTManager.Get("protect_time", TimeManager.instance.ChangeTimeToString(TimeManager.instance.systemTime - _data.dispatchTime));
            _txtTime.text = txtTimeContent;
            // Refreshes the elapsed time twice a second.
            yield return new WaitForSeconds(0.5f);
        }
    }
}
