using Basic.Managers.Helper;

public class EquipmentStrengthenModule : BaseModule
{
    public EquipmentStrengthenModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new EquipmentStrengthenMediator(_data as ItemGoods));
        facade.RegisterCommand(PANEL.STRENGTHEN_FORGE, typeof(EquipmentStrengthenCmd));
        facade.RegisterCommand(PANEL.STRENGTHEN_EQUIP, typeof(EquipmentStrengthenCmd));
        facade.RegisterProxy(new EquipmentStrengthenProxy());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(EquipmentStrengthenMediator.NAME);
        facade.RemoveProxy(EquipmentStrengthenProxy.NAME);
        facade.RemoveCommand(PANEL.STRENGTHEN_FORGE);
        facade.RemoveCommand(PANEL.STRENGTHEN_EQUIP);
    }
}
