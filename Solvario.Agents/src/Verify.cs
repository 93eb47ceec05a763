/*
 * Argument checks that throw when a value breaks a rule. The two-argument NotNull, NotEmpty and
 * IsSubclassOf all reach the three-argument NotNull, so every null check throws from one place.
 * IsSubclassOf also passes its own message into that call.
 */
using System;
using System.Globalization;

namespace Solvario
{
    /// <summary>
    /// Argument checks shared by the agents and the presentation library; each throws the matching
    /// ArgumentException kind.
    /// </summary>
    public static class Verify
    {
        public static void NotNull(Object value, String paramName)
        {
            // Passing null as the message selects the default text.
            NotNull(value, paramName, null);
        }

        /// <summary>
        /// A null message keeps the framework's default text.
        /// </summary>
        public static void NotNull(Object value, String paramName, String message)
        {
            if (value != null)
                return;

            if (message == null)
                throw new ArgumentNullException(paramName);

            throw new ArgumentNullException(paramName, message);
        }

        public static void NotEmpty(String value, String paramName)
        {
            // A null string fails here before Length is read, so null gives ArgumentNullException
            // and "" gives ArgumentException.
            NotNull(value, paramName);

            if (value.Length == 0)
                throw new ArgumentException("The string must not be empty.", paramName);
        }

        public static void NotNegative(Int32 value, String paramName)
        {
            // Zero passes; the thrown exception carries the rejected value.
            if (value < 0)
                throw new ArgumentOutOfRangeException(paramName, value, "The value must not be negative.");
        }

        public static void IsSubclassOf(Type type, Type baseType, String paramName, String message)
        {
            // A caller's message is reused when type is null.
            NotNull(type, paramName, message);

            // The check is strict: a type equal to baseType is not its own subclass, so it throws.
            if (type.IsSubclassOf(baseType) == true)
                return;

            if (message != null)
                throw new ArgumentException(message, paramName);
            else
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "'{0}' is not derived from '{1}'.", type, baseType), paramName);
        }
    }
}
