namespace NetProtocol
{
    // reply error codes of the server; 0 is success
    public enum ErrorCodes
    {
        OK = 0,
    }
}
