using Solvario.Agents;

namespace Solvario.Presentation
{
    /// <summary>
    /// An agent that drives a view: what it asks of the view is sent as a view action, which runs
    /// on the interface thread and has been handled when the call returns.
    /// </summary>
    public abstract class Controller : Agent, IController
    {
        #region Constructors

        protected Controller(AgentEnvironment environment, AgentOptions options, IView view)
            : base(environment, options)
        {
            Verify.NotNull(view, "view");

            mView = view;
        }

        #endregion

        #region Interface

        public IView View
        {
            get { return mView; }
        }

        /// <summary>
        /// Shows the described dialog over this controller's window, its controller spawned in
        /// this controller's environment, and returns the dialog's result.
        /// </summary>
        protected bool? ShowDialog<TWindowDescription>() where TWindowDescription : WindowDescription, new()
        {
            var action = new ShowDialogAction(new TWindowDescription(), Environment, AgentOptions.Empty);
            View.Send(action);

            return action.DialogResult;
        }

        protected bool ShowConfirmationMessageBox(string message, string caption, params object[] arguments)
        {
            var action = new ShowConfirmationMessageBoxAction(message, caption, arguments);
            View.Send(action);

            return action.Confirmed;
        }

        protected void CloseWindow(bool? dialogResult)
        {
            View.Send(new CloseWindowAction(dialogResult));
        }

        #endregion

        #region Fields

        private readonly IView mView;

        #endregion
    }
}
