/*
 * String extension methods that turn delimited text into ints, floats, bools, vectors and lists,
 * mostly splitting on '|' by default. All parsing goes through int.Parse or float.Parse, so
 * malformed text throws FormatException rather than returning a default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class ValueParseTool
{
    public static int ToInt(this string str)
    {
        return int.Parse(str);
    }
    public static float ToFloat(this string str)
    {
        // float.Parse uses the invariant culture, so '.' is always the decimal separator.
        return float.Parse(str, CultureInfo.InvariantCulture);
    }
    public static Vector3 ToVector(this string str, char separator = '|')
    {
        // Needs at least three parts; "1|2|3" gives (1, 2, 3), and any extra parts are ignored.
        string[] ss = str.Split(separator);
        Vector3 vector = Vector3.zero;
        vector.x = ss[0].ToFloat();
        vector.y = ss[1].ToFloat();
        vector.z = ss[2].ToFloat();
        return vector;
    }
    public static string[] ToStrs(this string str, char separator = '|')
    {
        return str.Split(separator);
    }
    public static bool ToBool(this string str)
    {
        // Only text that parses to 1 is true; "0" or "2" is false, and non-numeric text throws.
        return str.ToInt() == 1;
    }
    public static int[] ToInts(this string str,char separator='|')
    {
        string[] ss = str.Split(separator);
        int[] ints = new int[ss.Length];
        for (int i = 0; i < ss.Length; i++)
        {
            ints[i] = ToInt(ss[i]);
        }
        return ints;
    }
    public static List<int> ToIntList(this string str, char separator = '|')
    {
        string[] ss = str.Split(separator);
        List<int> ints = new List<int>();
        for (int i = 0; i < ss.Length; i++)
        {
            ints.Add(ToInt(ss[i]));
        }
        return ints;
    }
    public static float[] ToFloats(this string str, char separator = '|')
    {
        string[] ss = str.Split(separator);
        float[] ints = new float[ss.Length];
        for (int i = 0; i < ss.Length; i++)
        {
            ints[i] = ToFloat(ss[i]);
        }
        return ints;
    }

    /// <summary>
    /// Adds each inclusive range in text such as "1_3;7_8" as 1, 2, 3, 7, 8, skipping values the
    /// list already holds. Null or empty input leaves the list unchanged, and empty entries between
    /// ';' are dropped. A start greater than its end adds nothing.
    /// </summary>
    public static void AddIntRanges(this string str, ref List<int> list, char split = ';', char separator = '_')
    {
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        string[] ss = str.Split(new char[] { split }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < ss.Length; i++)
        {
            int[] ints = ToInts(ss[i], separator);
            for (int j = ints[0]; j <= ints[1]; j++)
            {
                if (!list.Contains(j))
                {
                    list.Add(j);
                }
            }
        }
    }
}
