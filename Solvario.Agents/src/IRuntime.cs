using System;

namespace Solvario.Agents
{
    /// <summary>
    /// What the runtime offers the environments and agents it hosts.
    /// </summary>
    public interface IRuntime
    {
        void Publish(Message message);

        /// <summary>
        /// Completes the subsystems, the last loaded first, and then cleans up the runtime.
        /// </summary>
        void Shutdown(Boolean discardAvailableMessages);

        /// <summary>
        /// Returns once the shutdown has finished.
        /// </summary>
        void Wait();
    }
}
