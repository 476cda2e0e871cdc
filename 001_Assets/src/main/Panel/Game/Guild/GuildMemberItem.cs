/*
 * Renders one row of a guild list, either as an applicant with accept and refuse buttons or as a
 * member with an office label. The protocol overload of MemberInfo packs the member packet into a
 * nine-element object array. The array overload reads that array by index and toggles widgets by
 * type. Start hooks the refuse, accept and details buttons, and each sends a notification carrying
 * the row's playerId. OnDestroy removes those handlers.
 */
using System;
using System.Linq;
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;
using Basic;
using Basic.Data;
using Exception = System.Exception;

public class GuildMemberItem : MonoBehaviour
{
	/// <summary>
	/// Looks up the layout component on first access and caches it, so the widget properties below
	/// cost one GetComponent call at most.
	/// </summary>
	Layout_GuildMemberItem _mLayout;
	private Layout_GuildMemberItem _layout
	{
		get
		{
			if (_mLayout == null)
				_mLayout = GetComponent<Layout_GuildMemberItem>();
			return _mLayout;
		}
	}
	public UIButton detailsBtn { get { return _layout.detailsBtn; } }
	public UIButton determineBtn { get { return _layout.determineBtn; } }
	public UIButton refuseBtn { get { return _layout.refuseBtn; } }

	public UILabel playerName { get { return _layout.playerName; } }
	public UILabel playerLevel { get { return _layout.playerLevel; } }
	public UILabel playerPower { get { return _layout.playerPower; } }
	public UILabel officeLabel { get { return _layout.officeLabel; } }

	public UISprite playerIcon { get { return _layout.playerIcon; } }
	public UILabel playerVipLabel { get { return _layout.playerVipLabel; } }
	public GameObject vipGameObject { get { return _layout.vipGameObject; } }
	public UISprite bg { get { return _layout.bg; } }
	public UISprite bgBlue { get { return _layout.bgBlue; } }

    private UISprite _imgFrame;


    void Awake()
    {
        // MemberInfo also looks up the frame again, so the field is filled on either call path.
        _imgFrame = UIUtil.GetChildByName<UISprite>(this.gameObject, "frame", true);
    }

    /// <summary>
    /// 公会成员信息
    /// </summary>
    public void MemberInfo(NetProtocol.Get_guild_memberDown down,int type = 3)
    {
        // The packing order has to match the indexes read below: office 0, id 1, name 2, level 3,
        // power 4, icon 5, vip 6, frame 7, active 8. The default type 3 reaches the default
        // branch, which hides the office label.
        MemberInfo(new object[] { down.office, down.player_id, down.player_name, down.player_lv, down.player_power, down.player_icon, down.player_vip, down.player_frame, down.guild_active }, type);
        
    }

    /// <summary>
    /// The id sent with every notification from this row; it is set only by MemberInfo.
    /// </summary>
    private long playerId;

    /// <summary>
    /// Any other value, such as the default 3, takes the default branch. The type is also sent with
    /// the id when details are requested.
    /// </summary>
    private int _type; // 1 to require member,2 to guild member

    /// <summary>
    /// 公会成员信息
    /// </summary>
    /// <param name="data">职位，id，名字，等级，战力，头像，vip，头像框，活跃度</param>
    /// <param name="type">1 申请的成员，2 公会成员</param> 
    public void MemberInfo(object[] data, int type =3)
    {
        _imgFrame = UIUtil.GetChildByName<UISprite>(this.gameObject, "frame", true);

        this._type = type;
        // Only a nine-element array takes the full layout. Any other length is read as id, name,
        // level and power at indexes 0 to 3, and the icon, frame and vip widgets are left as they
        // were. Each cast is an unbox, so data[1] must be a boxed long and data[6] and data[7]
        // boxed ints, or an InvalidCastException is thrown.
        if (data.Length == 9)
        {
            playerId = (long)data[1];
            playerName.text = (string)data[2];
            playerLevel.text = data[3].ToString();
            playerPower.text = data[4].ToString();
            playerIcon.spriteName = data[5].ToString();
            GoodsEntity ge = ItemManager.instance.GetGoodsEntity((int)data[7]);
            // An unknown frame id gives no goods entity, and the frame sprite is set to an empty
            // name.
            _imgFrame.spriteName = ge == null? string.Empty : ge.icon;
            // VIP 0 hides the badge; VIP 5, for example, shows it with the text 5.
            if ((int)data[6] != 0)
            {
                vipGameObject.SetActive(true);
                playerVipLabel.text = data[6].ToString();
            }
            else
            {
                vipGameObject.SetActive(false);
            }
        }
        else
        {
            playerId = (long)data[0];
            playerName.text = (string)data[1];
            playerLevel.text = data[2].ToString();
            playerPower.text = data[3].ToString();
        }

        switch (type)
        {
            // Applicant rows show accept and refuse, hide the office label and use the plain
            // background.
            case 1://申请的成员
                determineBtn.gameObject.SetActive(true);
                refuseBtn.gameObject.SetActive(true);
                officeLabel.gameObject.SetActive(false);
                bg.gameObject.SetActive(true);
                bgBlue.gameObject.SetActive(false);
                break;
            case 2://公会成员
                officeLabel.gameObject.SetActive(true);
                // Type 2 needs data[0] to be a boxed byte; it is unboxed to byte first and only
                // then converted to the office enum.
                _office = (GuildManager.GuildMemberOffice)(byte)data[0];
                switch (_office)
                {
                    case GuildManager.GuildMemberOffice.GUILD_COMMON_MEMBER:
                        officeLabel.text = OTManager.Get("guild_office_member");
                        break;
                    case GuildManager.GuildMemberOffice.GUILD_MANAGER:
                        officeLabel.text = OTManager.Get("guild_office_manager");
                        break;
                    case GuildManager.GuildMemberOffice.GUILD_OWNER:
                        officeLabel.text = OTManager.Get("guild_office_owner");
                        break;
                    default:
                        //出错
                        break;
                }
                Log.Debug("Data length: " + data.Length);
                // The local player's own row uses the blue background, and every other row uses
                // the plain one.
                if (playerId != PlayerManager.me.playerId)
                {
                    bg.gameObject.SetActive(true);
                    bgBlue.gameObject.SetActive(false);
                }
                else
                {
                    bg.gameObject.SetActive(false);
                    bgBlue.gameObject.SetActive(true);
                }
                break;
            default:           //出错

                // An unrecognised type hides only the office label; the buttons and backgrounds
                // keep their previous state.
                officeLabel.gameObject.SetActive(false);
                break;

        }
    }

    public void Start()
    {
        Log.Debug("start guild member item");
        // Buttons are hooked in Start rather than in MemberInfo, so repeated MemberInfo calls do
        // not add duplicate handlers.
        _AddButtonEvents();
    }

    public void OnDestroy()
    {
        _RemoveButtonEvents();
    }


    #region Info

    /// <summary>
    /// 同意帮派申请
    /// </summary>
    public void OnClickDetermine(GameObject go)
    {
        _PlayClickBtnSound();
        Facade.Instance.SendNotification("ADD_GUILD_MEMBERS", playerId);
    }

    /// <summary>
    /// 拒绝帮派申请
    /// </summary>
    public void OnClickRefusal(GameObject go)
    {
        _PlayClickBtnSound();
        Facade.Instance.SendNotification("REFUSAL_GUILD_MEMBER", playerId);
    }

    /// <summary>
    /// 查看成员信息
    /// </summary>
    public void OnClickInquiry(GameObject go)
    {
        _PlayClickBtnSound();
        // The type is widened to long so it fits in the same array as the id, e.g. {id, 2} for a
        // member row.
        Facade.Instance.SendNotification("GUILD_PLAYER_INFO", new long[]{playerId,_type});
    }
    /// <summary>
    /// 删除帮派成员
    /// </summary>
    public void OnClickRemoveBtn(GameObject go)
    {
        _PlayClickBtnSound();
        Facade.Instance.SendNotification("DELETE_GUILD_MEMBERS", playerId);
    }

    /// <summary>
    /// Set only in the type 2 branch of MemberInfo; for other types it keeps its previous value.
    /// </summary>
    private GuildManager.GuildMemberOffice _office;
    void _OnClickSetManager(GameObject go)
    {
        if (_office == GuildManager.GuildMemberOffice.GUILD_MANAGER)
        {
            _PlayClickBtnSound();
            Facade.Instance.SendNotification("CANCEL_GUILD_MANAGER", playerId);
        }
        else
        {
            // Applies the same limit as the member info panel: promotion needs fewer than 2
            // entries in guildManagersData, or a hint is shown instead.
            if (GuildManager.instance.guildManagersData.Count < 2)
            {
                _PlayClickBtnSound();
                Facade.Instance.SendNotification("SET_GUILD_MANAGER", playerId);
            }
            else
            {
                Hint.Show(OTManager.Get("guild_manager_limit_str"));
            }
        }

    }

    /// <summary>
    /// 播放点击按钮的声音
    /// </summary>
    private void _PlayClickBtnSound()
    {
        Audio.PlayClickOk();
    }

    private void _AddButtonEvents()
    {
        // Each button may be missing from the layout, so each one is hooked only when present;
        // _RemoveButtonEvents uses the same checks so every += has a matching -=.
        if (refuseBtn != null)
        {
            Pool.GetComponent<UIEventListener>(refuseBtn).onClick += this.OnClickRefusal;
        }
        if (determineBtn != null)
        {
            Pool.GetComponent<UIEventListener>(determineBtn).onClick += this.OnClickDetermine;
        }
        if (detailsBtn != null)
        {
            Pool.GetComponent<UIEventListener>(detailsBtn).onClick += this.OnClickInquiry;
        }
    }

    private void _RemoveButtonEvents()
    {
        if (refuseBtn != null)
        {
            Pool.GetComponent<UIEventListener>(refuseBtn).onClick -= this.OnClickRefusal;
        }
        if (determineBtn != null)
        {
            Pool.GetComponent<UIEventListener>(determineBtn).onClick -= this.OnClickDetermine;
        }
        if (detailsBtn != null)
        {
            Pool.GetComponent<UIEventListener>(detailsBtn).onClick -= this.OnClickInquiry;
        }
    }
    #endregion
}
