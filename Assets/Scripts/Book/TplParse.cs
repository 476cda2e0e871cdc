/*
 * Three splitters over the same separators. Ints flattens every value into one list, Entries keeps
 * the ';' or '|' groups as separate arrays, and Strings returns the trimmed pieces. Null or empty
 * input gives an empty result.
 */
using System;
using System.Collections.Generic;

// parses the list strings of the tpl tables ("1,2,3", "1:2;3:4", "1,2|3,4")
public static class TplParse
{
    static readonly char[] ENTRY = { ';', '|' };
    static readonly char[] VALUE = { ',', ':', '_' };

    public static List<int> Ints(string s)
    {
        List<int> list = new List<int>();
        if (string.IsNullOrEmpty(s))
            return list;
        // Grouping is lost and parts that do not parse are dropped, so "1:2;x;3" gives [1,2,3].
        // '_' is not a separator here, so "1_2" fails to parse and is skipped.
        foreach (string p in s.Split(new char[] { ',', ';', '|', ':' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int v;
            if (int.TryParse(p.Trim(), out v))
                list.Add(v);
        }
        return list;
    }

    public static List<int[]> Entries(string s)
    {
        List<int[]> list = new List<int[]>();
        if (string.IsNullOrEmpty(s))
            return list;
        foreach (string e in s.Split(ENTRY, StringSplitOptions.RemoveEmptyEntries))
        {
            // "1:2:3;4" gives the groups [1,2,3] and [4].
            string[] ps = e.Split(VALUE, StringSplitOptions.RemoveEmptyEntries);
            int[] vs = new int[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                int.TryParse(ps[i].Trim(), out vs[i]);
            list.Add(vs);
        }
        return list;
    }

    public static string[] Strings(string s)
    {
        if (string.IsNullOrEmpty(s))
            return new string[0];
        string[] ps = s.Split(new char[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < ps.Length; i++)
            ps[i] = ps[i].Trim();
        return ps;
    }
}
