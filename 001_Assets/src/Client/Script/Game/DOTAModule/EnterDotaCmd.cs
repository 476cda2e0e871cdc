/*
 * Handles the enter-fight notification. For a simulation it calls LoadFlightHero and, once that is
 * done, switches to DotaModule with the same data. Fights that are not simulations are only
 * logged.
 */
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class EnterDotaCmd : SimpleCommand
{
    public override void Execute (INotification notification)
    {
        // A body that is not a MutualDotaData becomes null here.
        MutualDotaData data = notification.Body as MutualDotaData;

        if (data.isSimulation)
        {
            VersionHelper.instance.LoadFlightHero(data, () =>
            {
                ModuleManager.instance.GotoModule(typeof(DotaModule), data, null);
            });
        }
        else
        {
            Log.Debug("TODO: Send to Server to start dota fight.");
        }
    }
}
