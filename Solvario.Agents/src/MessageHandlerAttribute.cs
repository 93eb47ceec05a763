using System;
using System.Reflection;

namespace Solvario.Agents
{
    /// <summary>
    /// Marks an agent method that receives every posted message that is an instance of its
    /// parameter type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class MessageHandlerAttribute : Attribute
    {
        /// <summary>
        /// Inherited, so an override of a marked virtual method still counts as marked.
        /// </summary>
        public static Boolean IsDefined(MethodInfo methodInfo)
        {
            Verify.NotNull(methodInfo, "methodInfo");

            return IsDefined(methodInfo, typeof(MessageHandlerAttribute), true);
        }
    }
}
