/*
 * Controller contract that combines the agent, completable and advertiser contracts and exposes
 * the view it controls.
 */
using Solvario.Agents;

namespace Solvario.Presentation
{
    public interface IController : IAgent, ICompletable, IAdvertiser
    {
        IView View { get; }
    }
}
