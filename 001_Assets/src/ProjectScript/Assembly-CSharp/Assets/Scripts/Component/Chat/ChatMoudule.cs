/*
 * Chat module setup: _Start registers ChatMediator, ChatProxy and the SHARE_REWARD command, and
 * _Dispose removes the same three by name.
 */
using UnityEngine;

public class ChatMoudule : Basic.Managers.Helper.BaseModule
{
	public ChatMoudule() : base(null)
	{

	}

	protected override void _Start()
	{

		facade.RegisterMediator(new ChatMediator());
		facade.RegisterProxy(new ChatProxy());
		facade.RegisterCommand(ChatNotes.SHARE_REWARD, typeof(ChatCmd));
	}

    protected override void _Dispose()
    {
        facade.RemoveMediator(ChatMediator.NAME);
		facade.RemoveProxy(ChatProxy.NAME);
        facade.RemoveCommand(ChatNotes.SHARE_REWARD);
    }
}
