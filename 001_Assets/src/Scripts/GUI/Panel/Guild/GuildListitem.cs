/*
 * One row in a guild search list. Assigning data fills the labels and sets the button through
 * AddGuildBaseInfo. A button click sends either JOIN_GUILD or CANEL_JOIN_GUILD through the PureMVC
 * facade, carrying the row's guild id. IsClicked then blocks further clicks until
 * AfterJoinComplete or AfterCancelJoinComplete clears it and switches the button. Whether the row
 * counts as applying, and the cap on new applications, both come from GuildProxy.appliedGuildIds.
 */
using System.Linq;
using UnityEngine;
using Config;
using Basic.Components;
using Basic.Managers;
using Basic;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class GuildListitem : MonoBehaviour, IAsynPhalanxItem<Search_guildDown>
{
    const int ONE_DAY_SECONDS = 86400;

    /// <summary>
    /// When appliedGuildIds holds this many ids, new applications are refused, but cancelling is
    /// still allowed.
    /// </summary>
    const int MAX_APPLIED_NUM = 3;

    Layout_GuildListitem _mLayout;

    UISprite _imgIcon;

    UISprite _imgFrame;

    long _guildId;

    bool _isApplying;

    bool _isClicked = false;

    int _guildNum = 0;

    Search_guildDown _data;

    /// <summary>
    /// The layout is fetched once and cached. All the pass-through properties below read through
    /// it.
    /// </summary>
    Layout_GuildListitem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildListitem>();
            }
            return _mLayout;
        }
    }

    public UILabel guildFullLabel
    {
        get
        {
            return _layout.guildFullLabel;
        }
    }

    public UILabel guildName
    {
        get
        {
            return _layout.guildName;
        }
    }

    public UILabel guildIdLabel
    {
        get
        {
            return _layout.guildIdLabel;
        }
    }

    public UILabel guildMember
    {
        get
        {
            return _layout.guildMember;
        }
    }

    public UIButton btn
    {
        get
        {
            return _layout.btn;
        }
    }

    public UILabel btnLabel
    {
        get
        {
            return _layout.btnLabel;
        }
    }

    public UILabel power
    {
        get
        {
            return _layout.power;
        }
    }

    public UILabel noticeLabel
    {
        get
        {
            return _layout.noticeLabel;
        }
    }

    /// <summary>
    /// The proxy is fetched again from the facade on every access rather than cached.
    /// </summary>
    GuildProxy _proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
        }
    }

    public Search_guildDown data
    {
        get { return _data; }
        // The row is re-rendered even when the same reference is assigned again, so reassigning
        // picks up changes in the proxy's applied list.
        set
        {
            if (_data != value)
            {
                _data = value;
            }
            if (_data != null)
            {
                AddGuildBaseInfo(_data);
            }
        }
    }

    void Awake()
    {
        _imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon", true);
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgFrame", true);
    }

    void Start()
    {
        // The handler is added in Start and removed in OnDestroy, so disabling and re-enabling a
        // pooled row keeps a single subscription.
        Pool.GetComponent<UIEventListener>(btn).onClick += _OnClickBtn;
    }

    void OnEnable()
    {
        // Re-enabling a row clears the click lock, so a reused row whose request never finished
        // does not stay stuck.
        IsClicked = false;
    }

    void _OnClickBtn(GameObject go)
    {
        // The limit is checked only when joining. For example, with 3 ids already applied, tapping
        // Join shows the notice, while tapping on an applying row still cancels.
        if (_proxy.appliedGuildIds.Count >= MAX_APPLIED_NUM && (!_isApplying))
        {
            GameObject notifyObj = Pool.GetUI("GUI_Notify");
            Pool.GetComponent<Notify>(notifyObj).SetNotify(OTManager.Get("apply_guild_num_limit"), null);
            return;
        }
        // Other clicks are ignored until one of the After...Complete methods clears the lock.
        if (!IsClicked)
        {
            IsClicked = true;
            if (_isApplying)
            {
                _CancelJoin();
            }
            else
            {
                _Join();
            }
        }
    }

    void _Join()
    {
        Facade.Instance.SendNotification("JOIN_GUILD", _guildId);
    }

    void _CancelJoin()
    {
        Facade.Instance.SendNotification("CANEL_JOIN_GUILD", _guildId);
    }

    public void AddGuildBaseInfo(Search_guildDown data)
    {
        guildName.text = data.guild_name;
        // Despite its name, guildIdLabel shows the required level.
        guildIdLabel.text = OTManager.Get("gui_needteamlevel") + " " + data.needLv.ToString();
        _guildNum = data.member_count;
        // The member count is shown against a fixed 25, for example "12/25".
        guildMember.text = _guildNum.ToString() + "/" + 25;
        _guildId = data.guild_id;
        // [f16a2e]…[-] is NGUI colour markup that colours only the power value.
        power.text = OTManager.Get("gui_guild_atk") + "[f16a2e]" + data.power.ToString() + "[-]";
        _imgIcon.spriteName = data.icon;
        // The notice is kept to at most 22 characters. A 30-character notice shows its first 22,
        // and "abc" stays "abc".
        noticeLabel.text = data.notice.Substring(0, Mathf.Min(22, data.notice.Length));
        GoodsEntity entity1 = ItemManager.instance.GetGoodsEntity(data.frameId);
        // The frame is set only when a goods entry is found. Otherwise a reused row keeps the
        // frame from its previous guild.
        if (entity1 != null)
        {
            _imgFrame.spriteName = entity1.icon;
        }
        // At 25 or more members the full label shows, and SetApplyingBtn and SetJoinBtn hide the
        // button at the same count.
        guildFullLabel.gameObject.SetActive(_guildNum >= 25);
        // The applying state comes from the proxy's list, so it survives when rows are rebuilt.
        if (_proxy.appliedGuildIds.Contains(_guildId))
        {
            SetApplyingBtn();
        }
        else
        {
            SetJoinBtn();
        }
    }

    /// <summary>
    /// Clears the lock that _OnClickBtn set and switches the button to show the applying state.
    /// </summary>
    public void AfterJoinComplete()
    {
        SetApplyingBtn();
        IsClicked = false;
    }

    public void AfterCancelJoinComplete()
    {
        SetJoinBtn();
        IsClicked = false;
    }

    /// <summary>
    /// _isApplying decides which notification the next click sends, and it exempts the row from the
    /// application limit.
    /// </summary>
    public void SetApplyingBtn()
    {
        _isApplying = true;
        btnLabel.text = OTManager.Get("applying_str");
        if (_guildNum >= 25)
        {
            btn.gameObject.SetActive(false);
        }
        else
        {
            btn.gameObject.SetActive(true);
        }
    }

    public void SetJoinBtn()
    {
        _isApplying = false;
        btnLabel.text = OTManager.Get("apply_join_guild_str");
        if (_guildNum >= 25)
        {
            btn.gameObject.SetActive(false);
        }
        else
        {
            btn.gameObject.SetActive(true);
        }
    }

    public long guildId
    {
        get { return _guildId; }
    }

    public bool IsClicked
    {
        get { return _isClicked; }
        set { _isClicked = value; }
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(btn).onClick -= _OnClickBtn;
    }
}
