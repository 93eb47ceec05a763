/*
 * Holds the mode given to the attribute and looks it up on a method, including derived attributes
 * such as ExclusiveExecutionAttribute and attributes on the virtual method an override overrides.
 */
using System;
using System.Reflection;

namespace Solvario.Agents
{
    /// <summary>
    /// Sets the execution mode of a handler method; a handler without it gets the dispatcher's
    /// default.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ExecutionModeAttribute : Attribute
    {
        public ExecutionModeAttribute(ExecutionMode executionMode)
        {
            mExecutionMode = executionMode;
        }

        public ExecutionMode ExecutionMode
        {
            get { return mExecutionMode; }
        }

        public static ExecutionMode GetExecutionMode(MethodInfo methodInfo, ExecutionMode defaultMode)
        {
            Verify.NotNull(methodInfo, "methodInfo");

            // Asking for the base attribute type also matches derived attribute types; inherit set
            // to true lets an override take the mode of the virtual method it overrides.
            var attribute = (ExecutionModeAttribute)GetCustomAttribute(methodInfo, typeof(ExecutionModeAttribute), true);
            if (attribute == null)
                return defaultMode;

            return attribute.ExecutionMode;
        }

        private readonly ExecutionMode mExecutionMode;
    }
}
