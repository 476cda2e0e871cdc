/*
 * Reads one language's texts from a Resources TextAsset into a dictionary and looks them up by
 * key, running string.Format only when arguments are given. _Load clears the table before reading,
 * so a missing asset leaves it empty and every lookup returns its key. ReplaceLanguage also stores
 * the language in GameConfig and refreshes JZLocalize; CoroutineLoadTplLanguage loads at once and
 * then yields one frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Basic.Managers
{
    // The game's texts ("OT") per language: Resources "Language/<LANGUAGE>" (Assets/Resources/Language/EN_US.txt),
    // one "key=value" a line; '#' starts a comment line, "\n" in a value is a line break. Get(key, args…) fills
    // {0}, {1} … with the arguments; a missing key gives the key itself.
    public class OTManager : IOTManager
    {
        public const string FOLDER = "Language";

        private static OTManager _instance;

        public static OTManager instance
        {
            get
            {
                if (_instance == null) _instance = new OTManager();
                return _instance;
            }
        }

        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public Language language { get; private set; }

        public static string Get(string key, params object[] args)
        {
            return instance.GetOT(key, args);
        }

        public string GetOT(string key, params object[] args)
        {
            if (key == null) return "";
            string text;
            // An unknown key comes back unchanged, e.g. GetOT("NO_SUCH") gives "NO_SUCH".
            if (!_texts.TryGetValue(key, out text)) return key;
            if (args == null || args.Length == 0) return text;
            // Placeholders that don't fit the arguments, e.g. "{2}" with two arguments, throw
            // FormatException, and the raw text is returned instead.
            try
            {
                return string.Format(text, args);
            }
            catch (FormatException)
            {
                return text;
            }
        }

        string IOTManager.GetOT(string key)
        {
            return GetOT(key);
        }

        public IEnumerator CoroutineLoadTplLanguage(Language lang)
        {
            _Load(lang);
            yield return null;
        }

        public void ReplaceLanguage(Language lang)
        {
            _Load(lang);
            GameConfig.LANGUAGE = lang;
            JZLocalize.Refresh();
        }

        private void _Load(Language lang)
        {
            language = lang;
            _texts.Clear();
            TextAsset asset = UnityEngine.Resources.Load<TextAsset>(FOLDER + "/" + lang);
            if (asset == null)
            {
                Log.Warning("OTManager: no texts for " + lang + " (Resources " + FOLDER + "/" + lang + ")");
                return;
            }
            foreach (string raw in asset.text.Split('\n'))
            {
                string line = raw.TrimEnd('\r');
                // Only a '#' in the first column marks a comment; "  #x=1" is read as the key
                // "#x".
                if (line.Length == 0 || line[0] == '#') continue;
                int eq = line.IndexOf('=');
                // eq <= 0 drops lines with no '=' and lines with an empty key. Only the first '='
                // splits, so "A=b=c" maps A to "b=c"; keys are trimmed, values are not, and a
                // repeated key keeps its last value.
                if (eq <= 0) continue;
                _texts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
            }
        }
    }
}
