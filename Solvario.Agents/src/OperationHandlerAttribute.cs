using System;
using System.Reflection;

namespace Solvario.Agents
{
    /// <summary>
    /// Marks an agent method that runs posted operations of its parameter type and returns their
    /// result.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class OperationHandlerAttribute : Attribute
    {
        /// <summary>
        /// Inherited, so an override of a marked virtual method still counts as marked.
        /// </summary>
        public static Boolean IsDefined(MethodInfo methodInfo)
        {
            Verify.NotNull(methodInfo, "methodInfo");

            return IsDefined(methodInfo, typeof(OperationHandlerAttribute), true);
        }
    }
}
