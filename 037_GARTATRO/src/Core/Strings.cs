using System;
using System.Globalization;

namespace GARTATRO
{
    /// <summary>
    /// The string functions of the old script pages. Positions count from 0 as in String (InStr
    /// gives -1 when the text is not found), and a null string reads as empty.
    /// </summary>
    public static class Strings
    {
        /// <summary>The position of find in text, or -1.</summary>
        public static int InStr(string text, string find)
        {
            return (text ?? "").IndexOf(find ?? "", StringComparison.Ordinal);
        }

        /// <summary>The first length characters, or all of a shorter text.</summary>
        public static string Left(string text, int length)
        {
            text = text ?? "";
            return length >= text.Length ? text : text.Substring(0, Math.Max(length, 0));
        }

        /// <summary>The text from position start on, or empty past its end.</summary>
        public static string Mid(string text, int start)
        {
            text = text ?? "";
            return start >= text.Length ? "" : text.Substring(Math.Max(start, 0));
        }

        public static string Replace(string text, string find, string replacement)
        {
            return string.IsNullOrEmpty(find) ? text ?? "" : (text ?? "").Replace(find, replacement ?? "");
        }

        public static string Trim(string text)
        {
            return (text ?? "").Trim();
        }

        public static string LCase(string text)
        {
            return (text ?? "").ToLower();
        }

        public static string UCase(string text)
        {
            return (text ?? "").ToUpper();
        }

        /// <summary>The text with its first letter in capitals.</summary>
        public static string UCaseFirst(string text)
        {
            return string.IsNullOrEmpty(text) ? text ?? "" : char.ToUpper(text[0]) + text.Substring(1);
        }

        /// <summary>The text with the first letter of every word in capitals ("New ticket" gives "New Ticket").</summary>
        public static string CamelCase(string text)
        {
            char[] chars = (text ?? "").ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (i == 0 || char.IsWhiteSpace(chars[i - 1])) chars[i] = char.ToUpper(chars[i], CultureInfo.CurrentCulture);
            }
            return new string(chars);
        }

        /// <summary>True for null, DBNull and a value whose text is empty.</summary>
        public static bool IsDBNullOrEmpty(object value)
        {
            return value == null || value == DBNull.Value || value.ToString() == "";
        }
    }
}
