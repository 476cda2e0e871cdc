// Stand-in for the Facebook Unity SDK (FB, FBResult, FacebookDelegate, Facebook.HttpMethod): nobody is logged in,
// so FB.IsLoggedIn is false, FB.UserId is empty and a Graph API call answers with an error.
using Facebook;

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }
    public string Error { get; private set; }
}

public static class FB
{
    public static bool IsLoggedIn
    {
        get { return false; }
    }

    public static string UserId
    {
        get { return ""; }
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback)
    {
        // The callback runs before API returns; the SDK answers later.
        if (callback != null) callback(new FBResult("", "Not logged in"));
    }
}

namespace Facebook
{
    public enum HttpMethod
    {
        GET
    }
}
