/*
 * Passes the exclusive mode to its base class, so GetExecutionMode finds it as an
 * ExecutionModeAttribute.
 */
using System;

namespace Solvario.Agents
{
    /// <summary>
    /// Short form of [ExecutionMode(ExecutionMode.Exclusive)].
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class ExclusiveExecutionAttribute : ExecutionModeAttribute
    {
        public ExclusiveExecutionAttribute()
            : base(ExecutionMode.Exclusive)
        {
        }
    }
}
