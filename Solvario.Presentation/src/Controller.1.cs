using Solvario.Agents;

namespace Solvario.Presentation
{
    /// <summary>
    /// A controller with a view model: it presets the model, and only then hands it to the view,
    /// so the first binding already sees what the controller set.
    /// </summary>
    public abstract class Controller<TViewModel> : Controller
    {
        #region Constructors

        protected Controller(AgentEnvironment environment, AgentOptions options, IView view, TViewModel viewModel)
            : base(environment, options, view)
        {
            Verify.NotNull(viewModel, "viewModel");

            OnPresetViewModel(viewModel);
            view.Invoke(() => view.ViewModel = viewModel);
        }

        #endregion

        #region Interface

        /// <summary>
        /// Runs from the constructor, before the view model is set on the view.
        /// </summary>
        protected virtual void OnPresetViewModel(TViewModel viewModel)
        {
        }

        #endregion
    }
}
