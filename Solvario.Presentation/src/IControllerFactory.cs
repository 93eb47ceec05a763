/*
 * Creates a controller of a given type, bound to a view, a view model, an agent environment and
 * options.
 */
using System;
using Solvario.Agents;

namespace Solvario.Presentation
{
    public interface IControllerFactory
    {
        IController SpawnController(Type controllerType, IView view, object viewModel, AgentEnvironment environment, AgentOptions options);        
    }
}
