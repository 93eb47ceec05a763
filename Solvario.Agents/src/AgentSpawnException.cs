using System;

namespace Solvario.Agents
{
    /// <summary>
    /// Marked serializable together with the protected constructor below, so the exception can be
    /// serialized and rebuilt by the runtime's serialization machinery.
    /// </summary>
    [Serializable]
    public class AgentSpawnException : Exception
    {
        public AgentSpawnException() { }
        public AgentSpawnException(string message) : base(message) { }
        public AgentSpawnException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Restores the message and other base state from the serialized data, and gives derived
        /// exceptions a base constructor to chain to.
        /// </summary>
        protected AgentSpawnException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
