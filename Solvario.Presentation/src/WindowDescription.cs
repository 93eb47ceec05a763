using System.Windows;
using Solvario.Agents;

namespace Solvario.Presentation
{
    /// <summary>
    /// Describes a window by its view, controller and view model types, so that it can be created
    /// in whatever environment shows it.
    /// </summary>
    public abstract class WindowDescription
    {
        #region Interface

        public Window Window { get; private set; }

        /// <summary>
        /// Builds the window and spawns its controller; the controller is completed when the
        /// window has closed.
        /// </summary>
        public void Create(AgentEnvironment environment, AgentOptions options)
        {
            Verify.NotNull(environment, "environment");
            Verify.NotNull(options, "options");

            var window = OnCreateWindow();
            View.SetEnvironment(window, environment);
            View.SetOptions(window, options);

            var controller = OnSpawnController(window, environment, options);
            window.Closed += (sender, e) => controller.Complete(true);

            Window = window;
        }

        protected abstract ViewWindow OnCreateWindow();

        protected abstract IController OnSpawnController(IView view, AgentEnvironment environment, AgentOptions options);

        #endregion
    }
}
