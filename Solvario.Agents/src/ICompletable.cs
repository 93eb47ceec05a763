using System;
using System.Threading.Tasks;

namespace Solvario.Agents
{
    /// <summary>
    /// Something that can be asked to finish and whose end can be awaited.
    /// </summary>
    public interface ICompletable
    {
        /// <summary>
        /// With discardAvailableMessages, queued work is dropped instead of run.
        /// </summary>
        void Complete(Boolean discardAvailableMessages);

        Task Completion { get; }
    }
}
