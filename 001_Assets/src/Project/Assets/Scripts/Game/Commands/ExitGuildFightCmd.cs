/*
 * A PureMVC command that, when executed, writes a debug log line and retrieves the guild proxy.
 */
using PureMVC.Interfaces;

public class ExitGuildFightCmd : PureMVC.Patterns.SimpleCommand
{    
    public override void Execute(INotification notification)
    {
        Log.Debug("ExitGuildFightCmd***********");
        GuildProxy proxy = Facade.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
    }
}
