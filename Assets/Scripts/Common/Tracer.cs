/*
 * Appends text to a file, creating its folder first, after passing it through
 * TextUtil.EncryptDecryptStr.
 */
using System.IO;

public static class Tracer
{
    public static void Trace(string path, string text)
    {
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        File.AppendAllText(path, TextUtil.EncryptDecryptStr(text, 0));
    }
}
