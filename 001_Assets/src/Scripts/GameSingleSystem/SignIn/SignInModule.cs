/*
 * Wires the sign-in feature into the facade on start, registering its mediator, its proxy and the
 * two request notifications handled by SignInCmd, and removes the same entries on dispose.
 */
using Basic.Managers.Helper;

public class SignInModule : BaseModule {
    public SignInModule()
        : base(null) {
    }

    protected override void _Start() {
        facade.RegisterMediator(new SignMediator());
        facade.RegisterProxy(new SignInProxy());
        facade.RegisterCommand(SignInNote.GET_SIGNIN_DATA, typeof(SignInCmd));
        facade.RegisterCommand(SignInNote.GET_SIGNIN_REWARD, typeof(SignInCmd));
    }

    protected override void _Dispose() {
        facade.RemoveMediator(SignMediator.NAME);
        facade.RemoveProxy(SignInProxy.NAME);
        facade.RemoveCommand(SignInNote.GET_SIGNIN_DATA);
        facade.RemoveCommand(SignInNote.GET_SIGNIN_REWARD);
    }
}
