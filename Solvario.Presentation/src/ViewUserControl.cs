/*
 * User control that implements IView by exposing its DataContext as the view model and handing
 * every other call to ViewHelper. At runtime its constructor builds a dispatcher from its own
 * handlers and listens for view action events. It also runs OnLocalize and then OnLoaded on each
 * Loaded.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Solvario.Presentation
{
    public class ViewUserControl : UserControl, IView
    {
        #region IView Implementation

        public object ViewModel
        {
            get
            {
                // VerifyAccess throws InvalidOperationException when called off the control's
                // thread, so the view model can only be read or set on the UI thread.
                VerifyAccess();

                return DataContext;
            }
            set
            {
                VerifyAccess();

                DataContext = value;
            }
        }

        public FrameworkElement Control
        {
            get
            {
                VerifyAccess();

                return this;
            }
        }

        public void Invoke(Action action)
        {
            ViewHelper.Invoke(this, action);
        }

        public Task InvokeAsync(Action action)
        {
            return ViewHelper.InvokeAsync(this, action);
        }

        public void Send(ViewAction viewAction)
        {
            ViewHelper.Send(this, viewAction);
        }

        public Task SendAsync(ViewAction viewAction)
        {
            return ViewHelper.SendAsync(this, viewAction);
        }

        #endregion

        #region Constructors

        public ViewUserControl()
        {
            // In the designer none of this is set up, so mDispatcher stays null and the hooks are
            // never called.
            if (Designer.IsRuntimeMode == true)
            {
                mDispatcher = ViewHelper.CreateDispatcher(this);
                ViewHelper.SetupViewActionEventHandler(this, mDispatcher);
                ViewHelper.SetupLoadedEventHandler(this, OnLocalize, OnLoaded);
            }
        }

        #endregion

        #region Interface

        protected virtual void OnLocalize()
        {            
        }

        protected virtual void OnLoaded()
        {
        }

        #endregion

        #region Fields

        private readonly ViewDispatcher mDispatcher;

        #endregion
    }
}
