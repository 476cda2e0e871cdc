/*
 * Routes guild-management notifications to the guild proxy. Each recognised notification name
 * selects one GuildProxy method, and the notification body is cast to the argument that method
 * takes. Names not listed fall through to the default branch and do nothing.
 */
using PureMVC.Interfaces;
using NetProtocol;

public class GuildChairmanCmd : PureMVC.Patterns.SimpleCommand
{
    public static string NAME = "GuildChairmanCmd";
    public override void Execute(INotification notification)
    {
        // The proxy is fetched on every execution with a direct cast, so an object of another type
        // registered under GuildProxy.NAME throws here before any case runs.
        GuildProxy guildProxy = (GuildProxy)Facade.RetrieveProxy(GuildProxy.NAME);
        switch(notification.Name)
        {
            // The two text cases expect a string body. The remaining cases expect a boxed long,
            // and a body boxed as another numeric type, such as int, makes the unboxing cast
            // throw.
            case "CREAT_GUILD":
                {
                    guildProxy.CreatGuild((string)notification.Body);
                    break;
                }
            case "PUBLIC_NOTICE":
                {
                    guildProxy.PulibshNotice((string)notification.Body);
                    break;
                }
            case "GET_APPLIED_MEMBER":
                {
                    guildProxy.GetAppliedMember();
                    break;
                }
            case "ADD_GUILD_MEMBERS":
                {
                    
                    guildProxy.AddGuildMember((long)notification.Body);
                    break;
                }
            case "REFUSAL_GUILD_MEMBER":
                {   
                    guildProxy.RefusalGuildMember((long)notification.Body);
                    break;
                }
            case "DELETE_GUILD_MEMBERS":
                {
                    guildProxy.DeleteGuildMember((long)notification.Body);
                    break;
                }
            case "SET_GUILD_MANAGER":
                {
                    guildProxy.SetGuildManager((long)notification.Body);
                    break;
                }
            case "CANCEL_GUILD_MANAGER":
                {
                    guildProxy.CancelGuildManager((long)notification.Body);
                    break;
                }
            case "TRANSFER_GUILD":
                {
                    guildProxy.TransferOwer((long)notification.Body);
                    break;
                }
            // Unrecognised names are ignored without logging.
            default:
                break;
        }
    }
}
