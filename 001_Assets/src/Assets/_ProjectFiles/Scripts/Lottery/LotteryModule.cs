/*
 * Registers the lottery mediator, proxy and command on the facade when the module starts, and
 * removes the same entries by name on dispose. The three request notifications all map to
 * LotteryCmd.
 */
using System;
using Basic.Managers;
using Basic.Managers.Helper;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>  
/// 模块. 
/// </summary>   
public class LotteryModule : BaseModule
{
    public LotteryModule()
        : base(null)
    {
    }
    protected override void _Start()
    {
        facade.RegisterMediator(new LotteryMediator());
        // Registering the proxy runs its OnRegister, which adds the listener for response 23002;
        // removing the proxy runs OnRemove, which detaches it.
        facade.RegisterProxy(new LotteryProxy());
        facade.RegisterCommand(LotteryNotes.GET_LOTTERY_DATA, typeof(LotteryCmd));
        facade.RegisterCommand(LotteryNotes.BUY_LOTTERY_GOODS, typeof(LotteryCmd));
        facade.RegisterCommand(LotteryNotes.GET_INTERSTELLAR_LOTTERY_DATE, typeof(LotteryCmd));
    }

 
    protected override void _Dispose()
    {
        facade.RemoveMediator(LotteryMediator.Name);
        facade.RemoveProxy(LotteryProxy.NAME);
        facade.RemoveCommand(LotteryNotes.GET_LOTTERY_DATA);
        facade.RemoveCommand(LotteryNotes.BUY_LOTTERY_GOODS);
        facade.RemoveCommand(LotteryNotes.GET_INTERSTELLAR_LOTTERY_DATE);
    }
}
