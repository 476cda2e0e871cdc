/*
 * Sets up and tears down the equipment strengthen feature. _Start registers its mediator, proxy
 * and the command under both notification names, and _Dispose removes each of them by name.
 */
using Basic.Managers.Helper;

public class EquipmentStrengthenModule : BaseModule
{
    public EquipmentStrengthenModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        // _data is cast with as, so any value that is not ItemGoods reaches the mediator as null.
        facade.RegisterMediator(new EquipmentStrengthenMediator(_data as ItemGoods));
        facade.RegisterCommand(EquipmentStrengthenNotes.STRENGTHEN_FORGE, typeof(EquipmentStrengthenCmd));
        facade.RegisterCommand(EquipmentStrengthenNotes.STRENGTHEN_EQUIP, typeof(EquipmentStrengthenCmd));
        facade.RegisterProxy(new EquipmentStrengthenProxy());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(EquipmentStrengthenMediator.NAME);
        facade.RemoveProxy(EquipmentStrengthenProxy.NAME);
        facade.RemoveCommand(EquipmentStrengthenNotes.STRENGTHEN_FORGE);
        facade.RemoveCommand(EquipmentStrengthenNotes.STRENGTHEN_EQUIP);
    }
}
