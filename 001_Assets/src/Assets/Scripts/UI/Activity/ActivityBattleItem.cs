/*
 * A pooled list entry for one activity chapter. Setting its data fills in the name and icon,
 * colours the entry by whether today is an open day, and shows a red dot while fights remain. A
 * click on an open day requests the level data and opens the details panel; on any other day it
 * shows a notice with the chapter's open days.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class ActivityBattleItem : MonoBehaviour, IAsynPhalanxItem<ActivityBattleItem.Data>
{
    private Data _data;
    private UIButton _btnItem;
    private UILabel _txtItemName;
    private UISprite _imgredSprite;
    private List<BookChapter> _chapter;
    private int _index;
    private ActivityData _down;

    /// <summary>
    /// Fetched from the facade on every access, not cached.
    /// </summary>
    public ActivityProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy; }
    }

    /// <summary>
    /// Assigning data redraws the entry at once. The icon name is looked up in activityLevelNameDic
    /// by the chapter's activity type, which must have an entry.
    /// </summary>
    public Data data
    {
        get { return _data; }
        set
        {
            _data = value;
            UpdateActivityBattleItem(_data.chapter.chapter.name, BookManager.instance.activityLevelNameDic[_data.chapter.chapter.activityType], _data.chapters.chapters, _data.index);
        }
    }

    /// <summary>
    /// Child widgets are found once by name; the null checks skip the lookup if they are already
    /// set.
    /// </summary>
    void Awake()
    {
        if (null == _btnItem) { _btnItem = UIUtil.GetChildByName<UIButton>(gameObject, "btnItem"); }
        if (null == _txtItemName) { _txtItemName = UIUtil.GetChildByName<UILabel>(gameObject, "txtItemName"); }
        if (null == _imgredSprite) { _imgredSprite = UIUtil.GetChildByName<UISprite>(gameObject, "imgredSprite"); }
    }

    /// <summary>
    /// Subscribing here and removing in OnDisable keeps exactly one click handler while a pooled
    /// item is enabled and disabled over and over. Removing a handler that is not attached does
    /// nothing, so the extra removal in OnDestroy is harmless.
    /// </summary>
    private void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(_btnItem.gameObject).onClick += _OnClickBattleItem;

    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(_btnItem.gameObject).onClick -= _OnClickBattleItem;

    }

    private void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(_btnItem.gameObject).onClick -= _OnClickBattleItem;

    }

    private void _OnClickBattleItem(GameObject go)
    {
        Audio.PlayClickOk();

        // Open days are compared with BookManager's current day as integers.
        if (_chapter[_index].chapter.openDay.Exists(item => (int)item == BookManager.instance.today))
        {
            // The activity type is narrowed to a byte for the request.
            proxy.SendToGetActivityLevelData((byte)(int)_chapter[_index].chapter.activityType);
            Facade.Instance.SendNotification(ActivityNotes.SHOW_ACTIVITY_DETAILS_PANEL, _chapter[_index]);
        }
        else
        {
            // The notice text is taken from the first turn, which must be an ActivityTurn.
            Pool.GetUI<ActivityNoticePanel>("GUI_ActivityNoticePanel").UpdateActivityNoticePanel(((ActivityTurn)_chapter[_index].chapter.turns[0]).desc, _chapter[_index].chapter.openDay, _chapter[_index].chapter.name, null, false);
        }
    }

    public void UpdateActivityBattleItem(string name, string icon, List<BookChapter> bookChapter, int index)
    {
        _chapter = bookChapter;
        _index = index;
        _txtItemName.text = name;
        // _down is replaced only when data exists for this activity type. Otherwise it keeps
        // whatever an earlier call set.
        if (BookManager.instance.GetActivityData((int)_chapter[_index].chapter.activityType) != null)
        {
            _down = BookManager.instance.GetActivityData((int)_chapter[_index].chapter.activityType);
        }
        ActivityTurn activityTurn = _chapter[_index].chapter.turns[0] as ActivityTurn;
        int remainingTimes = 0;
        if (_down != null)
        {
            // Remaining fights are the turn's maxTimes minus fightcount: maxTimes 3 and fightcount
            // 1 give 2, so the red dot shows. With no activity data the count stays 0 and the dot
            // is hidden.
            remainingTimes = (int)(activityTurn.maxTimes - _down.fightcount);
        }
        if (_chapter[_index].chapter.openDay.Contains((Week)BookManager.instance.today))
        {
            _btnItem.gameObject.GetComponent<UITexture>().mainTexture = Resourcer.Get<Texture2D>("PICTURE", icon );
            _imgredSprite.gameObject.SetActive(remainingTimes > 0);
            UILabel[] txtItemName = GetComponentsInChildren<UILabel>();
            for (int i = 0; i < txtItemName.Length; i++)
            {
                txtItemName[i].color = Color.white;
            }
        }
        else
        {
            // On a closed day the "_gray" version of the icon is loaded, the red dot is hidden and
            // every child label is turned gray.
            _btnItem.gameObject.GetComponent<UITexture>().mainTexture = Resourcer.Get<Texture2D>("PICTURE", icon + "_gray");
            _imgredSprite.gameObject.SetActive(false);
            UILabel[] txtItemName = GetComponentsInChildren<UILabel>();
            for (int i = 0; i < txtItemName.Length; i++)
            {
                txtItemName[i].color = Color.gray;
            }
        }
    }

    /// <summary>
    /// Greys out a texture by swapping its shader by name, and restores it with the unlit
    /// transparent-colored shader.
    /// </summary>
    public void ChangeUITextureToGary(UITexture texture, bool toGray)
    {
        if (toGray)
        {
            texture.shader = Shader.Find("Unlit/GrayShader");
        }
        else
        {
            texture.shader = Shader.Find("Unlit/Transparent Colored");
        }
    }


    /// <summary>
    /// The payload for one entry: its chapter, the full chapter list and the entry's index in that
    /// list.
    /// </summary>
    public class Data
    {
        public BookChapter chapter;
        public BookChapters chapters;
        public int index;
    }
}
