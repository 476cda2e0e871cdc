/*
 * A PureMVC command that declares only an empty constructor and inherits SimpleCommand's behaviour
 * unchanged.
 */
using PureMVC.Interfaces;
using NetProtocol;
using Utils;


public class GuildFightRewardCmd : PureMVC.Patterns.SimpleCommand
{ 

    public GuildFightRewardCmd()
    { 
    }
}
