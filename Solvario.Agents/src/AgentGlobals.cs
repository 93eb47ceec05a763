using System;

namespace Solvario.Agents {
    public static class AgentGlobals {
        /// <summary>
        /// Default for how many messages one task may process before yielding; -1 matches the TPL
        /// Dataflow convention for unbounded.
        /// </summary>
        public static int MaxMessagesPerTask = -1;

        public static int BoundedCapacity = -1;

        public static int MaxConcurrencyLevel = Environment.ProcessorCount;
    }
}
