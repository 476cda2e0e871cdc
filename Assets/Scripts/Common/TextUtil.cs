/*
 * Static text and file helpers. They format ten-thousandths as a percent, read and write whole
 * files as bytes, XOR each character of a string with an int key, and count name width.
 */
using System.IO;
using System.Text;

public static class TextUtil
{
    public static string NumberToPercentString(int tenThousandths)
    {
        // The value is divided by 100 and trailing zeros are dropped: 1250 gives "12.5%" and 10000
        // gives "100%".
        return (tenThousandths / 100f).ToString("0.##") + "%";
    }

    public static void Write(string path, byte[] data)
    {
        string dir = Path.GetDirectoryName(path);
        // A missing folder is created first, so writing to a new path does not fail for lack of a
        // directory.
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        File.WriteAllBytes(path, data);
    }

    public static byte[] Read(string path)
    {
        // A missing file reads as an empty array, not an exception.
        return File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
    }

    public static string EncryptDecryptStr(string text, int key)
    {
        StringBuilder sb = new StringBuilder(text.Length);
        // The same key applied twice gives back the original text.
        foreach (char c in text) sb.Append((char)(c ^ key));
        return sb.ToString();
    }

    // name length as the name rules count it: a CJK (non-ASCII) character counts 2
    public static int StrLength(this string text)
    {
        if (text == null) return 0;
        int n = 0;
        foreach (char c in text) n += c > 127 ? 2 : 1;
        return n;
    }
}
