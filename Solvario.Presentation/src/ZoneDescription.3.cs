using System;
using Solvario.Agents;

namespace Solvario.Presentation
{
    /// <summary>
    /// A zone description whose controller gets the presenter's data context as its view model,
    /// or a new view model of its own when there is none.
    /// </summary>
    public class ZoneDescription<TView, TController, TViewModel> : ZoneDescription
        where TView : ViewUserControl, new()
        where TController : Controller<TViewModel>
        where TViewModel : new()
    {
        #region Interface

        public override Type ViewType
        {
            get { return typeof(TView); }
        }

        protected override ViewUserControl OnCreateControl()
        {
            return new TView();
        }

        protected override IController OnSpawnController(IView view, object dataContext, AgentEnvironment environment, AgentOptions options)
        {
            var factory = new DefaultControllerFactory();
            if (dataContext == null)
            {
                return factory.SpawnController<TController, TViewModel>(view, environment, options);
            }

            return factory.SpawnController(typeof(TController), view, dataContext, environment, options);
        }

        #endregion
    }
}
