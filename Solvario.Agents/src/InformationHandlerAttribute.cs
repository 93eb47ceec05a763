using System;
using System.Reflection;

namespace Solvario.Agents
{
    /// <summary>
    /// Marks an agent method that receives posted information of its parameter type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class InformationHandlerAttribute : Attribute
    {
        /// <summary>
        /// Inherited, so an override of a marked virtual method still counts as marked.
        /// </summary>
        public static Boolean IsDefined(MethodInfo methodInfo)
        {
            Verify.NotNull(methodInfo, "methodInfo");

            return IsDefined(methodInfo, typeof(InformationHandlerAttribute), true);
        }
    }
}
