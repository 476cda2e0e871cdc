/*
 * Builds telemetry GET URLs and sends them without waiting. HttpRequest adds an action code and
 * the current unix time; LORVARAHttpRequest turns the public fields of a request object into a
 * query and keeps only the path of the given url. Both go through _Host and then _Get, which
 * shares one HttpClient and runs each request on a task. MD5Util and NetUtil are small helpers for
 * hashing text and resolving host names.
 */
using System;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Basic.Managers;
using UnityEngine;

// Player-action and payment telemetry over HTTP. Goes to the web address of the settings (GameConfig.HOST);
// with none set nothing is sent. Fire and forget: failures are only logged.
public static class HttpHelper
{
    public const string LogPlayer = "log_player_action";

    /// <summary>
    /// Created on the first send and then shared by all later requests.
    /// </summary>
    private static HttpClient _client;

    private static string _Host()
    {
        string host = "" + GameConfig.HOST;
        return host.TrimEnd('/');
    }

    public static void HttpRequest(int code, string action)
    {
        string host = _Host();
        if (host.Length == 0) return;
        // Code 5 with action LogPlayer gives host/log_player_action?code=5&time=<unix seconds>.
        _Get(host + "/" + action + "?code=" + code + "&time=" + DateTimeOffset.UtcNow.ToUnixTimeSeconds());
    }

    // url's path and the public fields of data as the query, sent to the settings' address
    public static void LORVARAHttpRequest<T>(string url, T data)
    {
        string host = _Host();
        if (host.Length == 0 || data == null) return;
        var query = new StringBuilder();
        foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (query.Length > 0) query.Append('&');
            // Values are formatted with the invariant culture, so 1.5 stays "1.5" on any locale,
            // and then escaped; a null field becomes an empty value.
            query.Append(f.Name).Append('=').Append(Uri.EscapeDataString(Convert.ToString(f.GetValue(data), System.Globalization.CultureInfo.InvariantCulture) ?? ""));
        }
        string path = url;
        Uri uri;
        if (Uri.TryCreate(url, UriKind.Absolute, out uri)) path = uri.AbsolutePath.TrimStart('/');
        path = path.TrimEnd('?');
        _Get(host + "/" + path + "?" + query);
    }

    private static void _Get(string url)
    {
        // The 5-second timeout bounds how long a background task can wait for an answer.
        if (_client == null) _client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        // Task.Run returns to the caller at once; the response status is never checked, and any
        // exception, a timeout included, is only logged.
        Task.Run(async () =>
        {
            try
            {
                using (var r = await _client.GetAsync(url)) { }
            }
            catch (Exception e)
            {
                Debug.Log("HttpHelper: " + url + " failed: " + e.Message);
            }
        });
    }
}

/// <summary>
/// Its public fields become query parameters of the same names when passed to LORVARAHttpRequest.
/// </summary>
public class LORVARAChargeRequest
{
    public int gameId;
    public string ip;
    public string account;
    public string orderId;
    public string serverId;
    public string payChannel;
    public string payCurrency;
    public int itemAmount;
    public string itemName;
    public double payAmount;
    public string sign;
}

public class LORVARAFinishChargeRequest
{
    public int gameId;
    public string orderId;
    public string txnId;
    public string sign;
}

public class LORVARAChargeItemRequest
{
    public int gameId;
    public string orderId;
    public int deliverId;
    public string payChannel;
    public string txnId;
    public string sign;
}

public static class MD5Util
{
    public static string Encrypt(string text, bool upperCase = false)
    {
        // Hashes the UTF-8 bytes of the text, with null hashed as empty text.
        var hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text ?? ""));
        var s = Convert.ToHexString(hash);
        // Convert.ToHexString produces uppercase, so lowercase is the default and upperCase keeps
        // the output as it is.
        return upperCase ? s : s.ToLowerInvariant();
    }
}

namespace Helper.Config
{
    public static class HttpProtocal
    {
        public const int Proto_Load_Program_Assets_End = 4013;
    }
}

namespace Basic.Net
{
    public static class NetUtil
    {
        // host name or address -> IPv4 address text (the name itself when it does not resolve)
        public static string GetIPByDns(string host)
        {
            System.Net.IPAddress ip;
            // Empty text and text that is already an address are returned unchanged, with no DNS
            // lookup.
            if (string.IsNullOrEmpty(host) || System.Net.IPAddress.TryParse(host, out ip)) return host;
            try
            {
                // Returns the first IPv4 address in the order DNS gives; an IPv6-only answer or a
                // failed lookup falls back to the host text.
                foreach (var a in System.Net.Dns.GetHostAddresses(host))
                    if (a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) return a.ToString();
            }
            catch (Exception e)
            {
                Debug.LogWarning("NetUtil: " + host + " does not resolve: " + e.Message);
            }
            return host;
        }
    }
}
