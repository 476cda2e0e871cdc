// value of AccountManager.fbBinded / platformBinded when the account is bound
public static class ACCOUNT_BINDED
{
    public const int BINDED = 1;
}
