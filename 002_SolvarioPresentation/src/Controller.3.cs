using Solvario.Agents;

namespace Solvario.Presentation
{
    /// <summary>
    /// A controller that reads its environment and options as the types its program gives it.
    /// </summary>
    public abstract class Controller<TViewModel, TEnvironment, TOptions> : Controller<TViewModel>
        where TEnvironment : AgentEnvironment
        where TOptions : AgentOptions
    {
        protected Controller(TEnvironment environment, TOptions options, IView view, TViewModel viewModel)
            : base(environment, options, view, viewModel)
        {
        }

        protected new TEnvironment Environment
        {
            get { return (TEnvironment)base.Environment; }
        }

        protected new TOptions Options
        {
            get { return (TOptions)base.Options; }
        }
    }
}
