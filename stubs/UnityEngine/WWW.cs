// Stand-in for UnityEngine.WWW/WWWForm: no network; a request is done at once with an error (a coroutine yielding it resumes next frame).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { _fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        internal string Describe()
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, string> kv in _fields) parts.Add(kv.Key + "=" + kv.Value);
            return string.Join("&", parts);
        }
    }

    public sealed class WWW : IDisposable
    {
        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            Debug.Log("[device] WWW " + (form != null ? "POST " : "GET ") + url + (form != null ? " " + form.Describe() : "") + " -> no network");
        }

        public bool isDone { get { return true; } }
        public string error { get { return "no network (stand-in)"; } }
        // Unity hands a small placeholder texture when the download failed.
        public Texture2D texture { get { return new Texture2D(8, 8) { name = "www-error" }; } }

        public void Dispose() { }
    }
}
