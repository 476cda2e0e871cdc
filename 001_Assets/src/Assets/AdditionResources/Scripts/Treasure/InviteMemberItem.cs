/*
 * One selectable guild member row in an invite list. When data is assigned, the row shows level,
 * name and icon, and its toggle is set from whether TreasureManager's invite list already holds
 * the player id. Clicking the toggle broadcasts its new state through SELECT_OR_NOT. A
 * SELECT_MEMBER_OPERATE event forces every listening row's toggle to the boolean it carries.
 */
using UnityEngine;
using Basic.Managers;
using NetProtocol;

public class InviteMemberItem : MonoBehaviour, IAsynPhalanxItem<Get_guild_memberDown> {

    private UILabel _txtLevel;
    private UILabel _txtName;
    private UISprite _imgPlayerIco;
    private UIToggle _toggle;

    private Get_guild_memberDown _data;
    public Get_guild_memberDown data { 
        get {
            return _data;
        }
        set {
            _data = value;
            UpdateMember ();
        }
    }

    public bool IsSelect() {
        return _toggle.value;
    }

    void Awake () {
        _InitReference ();
        // Registered in Awake and removed in OnDestroy, so the row reacts to the broadcast for its
        // whole lifetime, even while inactive.
        EventManager.instance.AddEventListener(TreasureManager.Instance, TreasureManager.SELECT_MEMBER_OPERATE, memberOperate);
    }

    void OnDestroy () {
        EventManager.instance.RemoveEventListener(TreasureManager.Instance, TreasureManager.SELECT_MEMBER_OPERATE, memberOperate);
    }

    private void memberOperate(params object[] args){
        // The first argument must be a bool, or the cast throws.
        bool opertateFlag = (bool)args [0];
        _toggle.value = opertateFlag;
    }

    private void _InitReference() {
        _txtLevel = UIUtil.GetChildByName<UILabel>(gameObject, "txtLevel");
        _txtName = UIUtil.GetChildByName<UILabel>(gameObject, "txtName");
        _imgPlayerIco = UIUtil.GetChildByName<UISprite> (gameObject, "imgPlayerIco");
        _toggle = UIUtil.GetChildByName<UIToggle> (gameObject, "btnToggle");
        Pool.GetComponent<UIEventListener>(_toggle).onClick += _OnClickToggle;
    }

    private void _OnClickToggle(GameObject go){
        EventManager.instance.DispatchEvent(TreasureManager.Instance, TreasureManager.SELECT_OR_NOT, _toggle.value);
    }

    private void UpdateMember() {
        _txtLevel.text = _data.player_lv.ToString();
        _txtName.text = _data.player_name;
        _imgPlayerIco.spriteName = _data.player_icon.ToString();
        // Selection is restored from the shared list, so a recycled row reflects that member's
        // state and not the previous occupant's.
        bool flag = TreasureManager.Instance.inviteMemberList.Contains(_data.player_id);
        _toggle.value = flag;
    }

}
