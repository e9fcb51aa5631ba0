// Stand-in for UnityScript.Lang, the UnityScript runtime library: only what the game's scripts use.
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        /// <summary>Throws on a string that is not a whole number.</summary>
        public static int parseInt(string value)
        {
            return int.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Drops the fraction.</summary>
        public static int parseInt(float value)
        {
            return (int)value;
        }
    }

    /// <summary>UnityScript's growable array.</summary>
    public class Array
    {
        private readonly List<object> items = new List<object>();

        public int length
        {
            get { return items.Count; }
        }

        public void Push(object value)
        {
            items.Add(value);
        }

        public string Join(string separator)
        {
            return string.Join(separator, items);
        }
    }
}
