using System;
using System.Threading.Tasks.Dataflow;

namespace Solvario.Agents {
    public static class AgentGlobals {
        /// <summary>
        /// Default for how many messages one task may process before yielding: unbounded, as TPL
        /// Dataflow counts it.
        /// </summary>
        public static int MaxMessagesPerTask = DataflowBlockOptions.Unbounded;

        public static int BoundedCapacity = DataflowBlockOptions.Unbounded;

        public static int MaxConcurrencyLevel = Environment.ProcessorCount;
    }
}
