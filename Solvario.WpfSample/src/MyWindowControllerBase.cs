/*
 * Base for the sample's window controllers: it fixes the environment and options types and
 * requires view models with a parameterless constructor.
 */
using Solvario.Agents;
using Solvario.Presentation;

namespace Solvario.Samples
{
    public abstract class MyWindowControllerBase<TViewModel> : Controller<TViewModel, MyEnvironment, AgentOptions> 
        where TViewModel : new() 
    {
        protected MyWindowControllerBase( MyEnvironment environment, AgentOptions options, IView view, 
            TViewModel viewModel ) : base( environment, options, view, viewModel )
        {
        }
    }
}
