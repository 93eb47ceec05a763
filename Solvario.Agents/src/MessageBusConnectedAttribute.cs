using System;

namespace Solvario.Agents
{
    /// <summary>
    /// Marks an agent type whose instances are connected to the message bus when they are spawned;
    /// derived types inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class MessageBusConnectedAttribute : Attribute
    {
        public static Boolean IsDefined(Type type)
        {
            Verify.NotNull(type, "type");

            return IsDefined(type, typeof(MessageBusConnectedAttribute), true);
        }
    }
}
