/*
 * String utilities: ordinal and case-insensitive comparisons, lowercase and path hashes, and
 * parsing of dotted version strings into a packed 64-bit number. The hashes fold characters into a
 * shared char buffer picked by string length, from a pool of 256 filled by the static constructor.
 * Strings shorter than 256 characters therefore need no new allocation.
 */
using System;

internal static class StringHelper
{
    /// <summary>
    /// Entry i has length i, for i from 0 to 255.
    /// </summary>
    static private char[][] ms_CharArrayPool = null;

    #region      static
    static StringHelper()
    {
        ms_CharArrayPool = new char[256][];
        for (int i = 0; i < ms_CharArrayPool.Length; ++i)
        {
            ms_CharArrayPool[i] = new char[i];
        }
    }
    #endregion

    #region 字符串工作函数
    /// <summary>
    /// str1 must not be null, while str2 may be.
    /// </summary>
    static public bool Equals(string str1, string str2)
    {
        return str1.Equals(str2, StringComparison.Ordinal);
    }

    static public bool IEquals(string str1, string str2)
    {
        return str1.Equals(str2, StringComparison.OrdinalIgnoreCase);
    }

    static public bool Contains(string str1, string str2)
    {
        return str1.IndexOf(str2, StringComparison.Ordinal) >= 0;
    }

    static public bool IContains(string str1, string str2)
    {
        return IIndexOf(str1, str2) >= 0;
    }

    static public int IIndexOf(string str1, string str2)
    {
        return str1.IndexOf(str2, StringComparison.OrdinalIgnoreCase);
    }
    static public bool IStartsWith(string str, string val)
    {
        return str.StartsWith(val, StringComparison.OrdinalIgnoreCase);
    }

    static public bool IEndsWith(string str, string val)
    {
        return str.EndsWith(val, StringComparison.OrdinalIgnoreCase);
    }

    static public int LowerHashCode(string str)
    {
        // Strings of 256 or more characters are logged and hashed in a new buffer, as the pool
        // has none that long.
        if (str.Length >= ms_CharArrayPool.Length)
        {
            DebugHelper.LogException(new Exception("str out of range " + ms_CharArrayPool.Length + " count."));
        }

        // Only ASCII A-Z are lowered, so "AbC" hashes like "abc" while other letters stay as they
        // are.
        char[] array = str.Length < ms_CharArrayPool.Length ? ms_CharArrayPool[str.Length] : new char[str.Length];

        Array.Clear(array, 0, array.Length);
        for (int i = 0; i < str.Length; ++i)
        {
            char ch = str[i];
            if (ch >= 'A' && ch <= 'Z')
            {
                array[i] = (char)(ch + 32);
            }
            else
            {
                array[i] = ch;
            }
        }

        return ArrayHashCode(array);
    }

    /// <summary>
    /// Also maps backslashes to slashes, so "Dir\File.TXT" and "dir/file.txt" get the same hash.
    /// </summary>
    static public int PathHashCode(string str)
    {
        if (str.Length >= ms_CharArrayPool.Length)
        {
            DebugHelper.LogException(new Exception("str out of range " + ms_CharArrayPool.Length + " count."));
        }

        char[] array = str.Length < ms_CharArrayPool.Length ? ms_CharArrayPool[str.Length] : new char[str.Length];

        Array.Clear(array, 0, array.Length);
        for (int i = 0; i < str.Length; ++i)
        {
            char ch = str[i];
            if (ch >= 'A' && ch <= 'Z')
                array[i] = (char)(ch + 32);
            else if (ch == '\\')
                array[i] = '/';
            else
                array[i] = ch;
        }

        return ArrayHashCode(array);
    }

    /// <summary>
    /// Computes hash = hash * 31 + ch over the array, two characters per pass, then adds any odd
    /// last one. Example "ab": 97, then 97 * 31 + 98 = 3105. An empty array gives 0, and overflow
    /// wraps in the default unchecked context.
    /// </summary>
    static public int ArrayHashCode(char[] array)
    {
        int i = 0;
        int len = array.Length - 1;
        int hash = 0;

        while (i < len)
        {
            hash = ((hash << 5) - hash) + array[i];
            hash = ((hash << 5) - hash) + array[i + 1];

            i += 2;
        }

        ++len;
        if (i < len)
        {
            hash = ((hash << 5) - hash) + array[i];
        }

        return hash;
    }

    static public bool IsNeedRedownload(string version)
    {
        int index = version.LastIndexOf('.');
        string str = version.Substring(index + 1);

        sbyte val = 0;
        if (!sbyte.TryParse(str, out val))
            return false;

        return val != 0;
    }

    static public string CorrectVersion(string version)
    {
        // 修正版本号，只取，"1.1.1.0"前四位; 1.1.1.0.a  "1.1.1.0"
        string[] strArray = version.Split(new char[] { '.' });
        // Fewer than four fields are kept as they are, e.g. "1.2" stays "1.2".
        int length = Math.Min(strArray.Length, 4);
        string resVersion = string.Empty;

        for (int i = 0; i < length; ++i)
        {
            if (i != 0)
            {
                resVersion += ".";
            }

            resVersion += strArray[i];
        }

        return resVersion;
    }

    static public ulong GetVersionNumber(string version)
    {
        if (version == null || version == string.Empty)
            return 0;

        string versionStr = CorrectVersion(version);
        string[] strArray = versionStr.Split(new char[] { '.' });
        int len = strArray.Length;
        ulong versionNumber = 0;

        for (int i = 0; i < len; ++i)
        {
            string str = strArray[i];
            ushort val = 0;

            if (!ushort.TryParse(str, out val))
            {
                DebugHelper.LogWarning("The version number parsing failed: " + versionStr);
                return 0;
            }

            versionNumber |= (ulong)val << ((len - i - 1) * 16);
        }

        return versionNumber;
    }

    #endregion

}
