// the account of this device: its udid, the user id and mail bound to it
public class Account
{
    public string udid;
    public long userId;
    public string mail;
}
