using System;

namespace Solvario.Agents
{
    /// <summary>
    /// Named values for how many messages one handler may run at once.
    /// </summary>
    public static class ParallelismLevel
    {
        /// <summary>One message at a time.</summary>
        public const Int32 NoParallelism = 1;
    }
}
