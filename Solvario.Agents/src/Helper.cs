using System;
using System.Globalization;
using System.Linq;

namespace Solvario.Agents
{
    /// <summary>
    /// Word packing for failure numbers and text for failure arguments.
    /// </summary>
    internal static class Helper
    {
        public static Int32 GetHighWord(Int32 value)
        {
            return (value >> 16) & 0xFFFF;
        }

        public static Int32 GetLowWord(Int32 value)
        {
            return value & 0xFFFF;
        }

        public static Int32 MakeDWord(Int32 highWord, Int32 lowWord)
        {
            return (highWord << 16) | (lowWord & 0xFFFF);
        }

        /// <summary>
        /// A null array reads as no arguments, so a failure's text never throws; the invariant
        /// culture keeps each argument's text the same on every machine.
        /// </summary>
        public static String AsString(this Object[] values, String separator)
        {
            if (values == null)
                return String.Empty;

            return String.Join(separator, values.Select(value => Convert.ToString(value, CultureInfo.InvariantCulture)));
        }
    }
}
