/*
 * Forwards the forge and equip notifications to the equipment strengthen proxy; the same command
 * class is registered under both names.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class EquipmentStrengthenCmd : SimpleCommand
{
    public static string NAME = typeof(EquipmentStrengthenCmd).Name;

    public override void Execute(INotification notification)
    {
        EquipmentStrengthenProxy _proxy = (Facade.RetrieveProxy(EquipmentStrengthenProxy.NAME) as EquipmentStrengthenProxy);
        switch (notification.Name)
        {
            case EquipmentStrengthenNotes.STRENGTHEN_FORGE:
                // Forge needs a boxed int body, while equip needs an object array that is passed
                // on unchanged.
                _proxy.RequestToForge((int)notification.Body);
                break;
            case EquipmentStrengthenNotes.STRENGTHEN_EQUIP:
                _proxy.RequestToEquip(notification.Body as object[]);
                break;
        }
    }
}
