using System;
using System.Windows;
using Solvario.Agents;

namespace Solvario.Presentation
{
    /// <summary>
    /// Describes the control that a ZonePresenter hosts, by its view, controller and view model
    /// types. A created description is cloned before it is used again, so that no two presenters
    /// share one control.
    /// </summary>
    public abstract class ZoneDescription : ICloneable
    {
        #region Interface

        public abstract Type ViewType { get; }

        public FrameworkElement Control { get; private set; }

        public bool IsCreated
        {
            get { return mController != null; }
        }

        public void Create(AgentEnvironment environment, AgentOptions options)
        {
            Create(environment, options, null);
        }

        /// <summary>
        /// With a data context given, that object is the controller's view model.
        /// </summary>
        public void Create(AgentEnvironment environment, AgentOptions options, object dataContext)
        {
            Verify.NotNull(environment, "environment");
            Verify.NotNull(options, "options");

            var control = OnCreateControl();
            mController = OnSpawnController(control, dataContext, environment, options);
            Control = control;
        }

        /// <summary>
        /// Completes the controller; a description that was never created has nothing to complete.
        /// </summary>
        public void Complete(bool discardAvailableMessages)
        {
            if (mController != null)
            {
                mController.Complete(discardAvailableMessages);
            }
        }

        protected abstract ViewUserControl OnCreateControl();

        protected abstract IController OnSpawnController(IView view, object dataContext, AgentEnvironment environment, AgentOptions options);

        #endregion

        #region ICloneable Implementation

        /// <summary>
        /// The clone keeps what was set on the description and is not created.
        /// </summary>
        public object Clone()
        {
            var clone = (ZoneDescription)MemberwiseClone();
            clone.Control = null;
            clone.mController = null;

            return clone;
        }

        #endregion

        #region Fields

        private IController mController;

        #endregion
    }
}
