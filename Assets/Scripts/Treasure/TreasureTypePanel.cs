using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

// The mines of one kind to open (view GUI_TreasureTypePanel, opened by TreasureSelectPanel with the kind: 1 gold,
// 2 exp): a mine a row (name, speed, time); its button sets the mine team (formation 12), which the server is sent as
// the team that occupies that mine (TreasureManager.isMine, setMineId).
public class TreasureTypePanel : Panel
{
    // the table's speeds are in 1/100000 (TreasureMineTeamPanel's base)
    private const float SPEED_BASE = 100000f;
    private Phalanx _phalanx;
    private UIButton _btnClose;
    private MineTplItem[] _mines = new MineTplItem[0];

    protected override void _PreStart()
    {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init()
    {
        _phalanx = UIUtil.GetChildByName<Phalanx>(gameObject, "phalanx");
        _btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
    }

    public void UpdatePanel(int type)
    {
        if (_phalanx == null) _Init();
        _mines = System.Array.FindAll(TPLManager.instance.mineTplItems ?? new MineTplItem[0], m => m.type == type);
        _phalanx.Reset(1, _mines.Length, _mines.Length);
        for (int i = 0; i < _mines.Length; i++)
        {
            GameObject item = _phalanx.items[i];
            UIUtil.GetChildByName<UILabel>(item, "txtName").text = OTManager.Get(_mines[i].name);
            UIUtil.GetChildByName<UILabel>(item, "txtSpeed").text = (int)(_mines[i].mainResSpeed[0] / SPEED_BASE) + OTManager.Get("treasure_speed");
            UIUtil.GetChildByName<UILabel>(item, "txtTime").text = OTManager.Get("gui_treasure_lessTime", (_mines[i].lastTime / 3600).ToString(), (_mines[i].lastTime % 3600 / 60).ToString());
            Pool.GetComponent<UIEventListener>(UIUtil.GetChildByName<UIButton>(item, "btnOccupy")).onClick = _OnClickOccupy;
        }
    }

    private void _OnClickOccupy(GameObject go)
    {
        Audio.PlayClickOk();
        MineTplItem mine = _mines[_phalanx.items.IndexOf(go.transform.parent.gameObject)];
        TreasureManager.Instance.isMine = true;
        TreasureManager.Instance.setMineId = mine.id;
        Facade.Instance.SendNotification(TreasureNotes.HIDE_TREASURETYPEPANEL);
        Facade.Instance.SendNotification(TreasureNotes.HIDE_TREASURESELECTPANEL);
        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = FormationType.Treasure });
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification(TreasureNotes.HIDE_TREASURETYPEPANEL);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
    }
}
