using Solvario.Agents;

namespace Solvario.Presentation
{
    /// <summary>
    /// A window description whose controller gets a new view model of its own.
    /// </summary>
    public class WindowDescription<TView, TController, TViewModel> : WindowDescription
        where TView : ViewWindow, new()
        where TController : Controller<TViewModel>
        where TViewModel : new()
    {
        #region Interface

        protected override ViewWindow OnCreateWindow()
        {
            return new TView();
        }

        protected override IController OnSpawnController(IView view, AgentEnvironment environment, AgentOptions options)
        {
            return new DefaultControllerFactory().SpawnController<TController, TViewModel>(view, environment, options);
        }

        #endregion
    }
}
