/*
 * Sends forge and equip requests to the server, and turns replies and game events into
 * notifications or sound. OnRegister subscribes to hero updates, forge success and the equip
 * reply. OnRemove unsubscribes the same three, so the proxy reacts only while it is registered
 * with the facade.
 */
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class EquipmentStrengthenProxy : Proxy
{
    public static string NAME = typeof(EquipmentStrengthenProxy).Name;
    public EquipmentStrengthenProxy()
        : base(NAME)
    {
    }

    private int isFroging = 0;

    public override void OnRegister()
    {
        EventManager.instance.AddEventListener<System.Action>(HeroManager.instance, HeroManager.UPDATE_HERO, _OnHeroUpdated);
        EventManager.instance.AddEventListener<System.Action>(ItemManager.instance, ItemManager.STRENGTHEN_EQUIPMENT_FORGING_SUCCESS, _OnForgingComplete);
        ProtocolManager.AddListener((int)ProtocolHead.WearEquipmentUp, _OnEquipComplete);
    }


    private void _OnHeroUpdated()
    {
        // This relays hero changes so the mediator can refresh both forging panels.
        SendNotification(EquipmentStrengthenNotes.STRENGTHEN_HERO_UPDATED);
    }

    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener<System.Action>(HeroManager.instance, HeroManager.UPDATE_HERO, _OnHeroUpdated);
        EventManager.instance.RemoveEventListener<System.Action>(ItemManager.instance, ItemManager.STRENGTHEN_EQUIPMENT_FORGING_SUCCESS, _OnForgingComplete);
        ProtocolManager.RemoveListener((int)ProtocolHead.WearEquipmentUp, _OnEquipComplete);
    }

    public void RequestToForge(int goodsId)
    {
        EquipmentForgingComplete missile = new EquipmentForgingComplete()
        {
            id = goodsId,
        };
        ProtocolManager.instance.SendMessage((int)ProtocolHead.EquipmentForgingComplete, missile);
    }

    public void RequestToEquip(object[] args)
    {
        int id = (int)args[0];
        // args[0] must hold a boxed int and args[1] a boxed byte, because unboxing a boxed int
        // straight to byte throws InvalidCastException.
        byte pos = (byte)args[1];
        WearEquipmentUp missile = new WearEquipmentUp()
        {
            id = id,
            pos = pos,
        };
        ProtocolManager.instance.SendMessage((int)ProtocolHead.WearEquipmentUp, missile);
    }

    private void _OnEquipComplete(params object[] args)
    {
        // The first reply argument is an error number: 0 closes both forging panels, and any other
        // value leaves them open.
        int errorNo = (int)args[0];
        if (errorNo == 0)
        {
            SendNotification(EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL_REAL);
            SendNotification(EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL);
        }
    }

    private void _OnForgingComplete()
    {
        // Forge success only plays a sound here.
        Audio.PlayClip("MakeEquit");
    }


}
