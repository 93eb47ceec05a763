using Solvario.Agents;

namespace Solvario.Presentation
{
    /// <summary>
    /// A controller whose constructor takes its environment and options as the types its program
    /// gives it.
    /// </summary>
    public abstract class Controller<TViewModel, TEnvironment, TOptions> : Controller<TViewModel>
        where TEnvironment : AgentEnvironment
        where TOptions : AgentOptions
    {
        #region Constructors

        protected Controller(TEnvironment environment, TOptions options, IView view, TViewModel viewModel)
            : base(environment, options, view, viewModel)
        {
        }

        #endregion
    }
}
