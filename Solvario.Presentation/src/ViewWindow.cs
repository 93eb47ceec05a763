/*
 * Window that implements IView like ViewUserControl and also takes view actions that show windows,
 * dialogs and message boxes, or close it. Each action arrives as a routed event and reaches a
 * private handler marked ViewActionHandler. That handler calls the matching public virtual method
 * and writes any result back onto the action. Closing is coordinated by three flags: one records a
 * close request from a CloseWindowAction, one marks a close in progress, and one lets OnClosed run
 * only once.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using Solvario.Agents;

namespace Solvario.Presentation
{
    public class ViewWindow : Window, IView
    {
        #region Dependency Properties

        /// <summary>
        /// Command run when the user closes the window without a prior CloseWindowAction. The
        /// window closes only if the command synchronously leads to a CloseWindowAction; otherwise
        /// the close is cancelled.
        /// </summary>
        public static readonly DependencyProperty WindowCloseCommandProperty =
            DependencyProperty.Register("WindowCloseCommand", typeof(ICommand), typeof(ViewWindow),
            new UIPropertyMetadata(null));

        [CustomPropertiesCategory]
        [Bindable(true)]
        public ICommand WindowCloseCommand
        {
            get
            {
                return (ICommand)GetValue(WindowCloseCommandProperty);
            }
            set
            {
                SetValue(WindowCloseCommandProperty, value);
            }
        }

        /// <summary>
        /// Passed to both CanExecute and Execute of WindowCloseCommand.
        /// </summary>
        public static readonly DependencyProperty WindowCloseCommandParameterProperty =
            DependencyProperty.Register("WindowCloseCommandParameter", typeof(object), typeof(ViewWindow),
            new UIPropertyMetadata(null));

        [CustomPropertiesCategory]
        [Bindable(true)]
        public object WindowCloseCommandParameter
        {
            get
            {
                return GetValue(WindowCloseCommandParameterProperty);
            }
            set
            {
                SetValue(WindowCloseCommandParameterProperty, value);
            }
        }

        #endregion

        #region IView Implementation

        public object ViewModel
        {
            get
            {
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

        /// <summary>
        /// At runtime only, builds the view action dispatcher and attaches the event and Loaded
        /// hooks; in the designer mDispatcher stays null.
        /// </summary>
        public ViewWindow()
        {
            if (Designer.IsRuntimeMode == true)
            {
                mDispatcher = ViewHelper.CreateDispatcher(this);
                ViewHelper.SetupViewActionEventHandler(this, mDispatcher);
                ViewHelper.SetupLoadedEventHandler(this, OnLocalize, OnLoaded);
            }
        }

        #endregion

        #region Interface

        public virtual void ShowWindow(WindowDescription windowDescription, AgentEnvironment environment)
        {
            ShowWindow(windowDescription, environment, AgentOptions.Empty);
        }

        /// <summary>
        /// The window is created from the description and shown modelessly with no owner, so this
        /// call returns at once.
        /// </summary>
        public virtual void ShowWindow(WindowDescription windowDescription, AgentEnvironment environment, AgentOptions options)
        {
            VerifyAccess();

            Verify.NotNull(windowDescription, "windowDescription");
            Verify.NotNull(environment, "environment");
            Verify.NotNull(options, "options");

            windowDescription.Create(environment, options);
            windowDescription.Window.Show();
        }

        public virtual bool? ShowDialog(WindowDescription windowDescription, AgentEnvironment environment)
        {
            return ShowDialog(windowDescription, environment, AgentOptions.Empty);
        }

        /// <summary>
        /// Owner is set so the dialog stays above this window and, for a ViewDialog, is centered on
        /// it. The call blocks until the dialog closes and then returns its DialogResult.
        /// </summary>
        public virtual bool? ShowDialog(WindowDescription windowDescription, AgentEnvironment environment, AgentOptions options)
        {
            VerifyAccess();

            Verify.NotNull(windowDescription, "windowDescription");
            Verify.NotNull(environment, "environment");
            Verify.NotNull(options, "options");

            windowDescription.Create(environment, options);
            windowDescription.Window.Owner = this;

            return windowDescription.Window.ShowDialog();
        }

        public virtual void ShowInformationMessageBox(string message, string caption, params object[] arguments)
        {
            ShowMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, arguments);
        }

        public virtual void ShowWarningMessageBox(string message, string caption, params object[] arguments)
        {
            ShowMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxResult.OK, arguments);
        }

        public virtual void ShowErrorMessageBox(string message, string caption, params object[] arguments)
        {
            ShowMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK, arguments);
        }

        /// <summary>
        /// Only a Yes answer gives true; any other result, including the default No, gives false.
        /// </summary>
        public virtual bool ShowConfirmationMessageBox(string message, string caption, params object[] arguments)
        {
            var result = ShowMessageBox(message, caption, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No, arguments);

            return result == MessageBoxResult.Yes;
        }

        public virtual MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult, params object[] arguments)
        {
            VerifyAccess();

            Verify.NotEmpty(message, "message");
            Verify.NotEmpty(caption, "caption");

            // Message and caption are both formatted with the same arguments under the current
            // culture, e.g. "Deleted {0} of {1}" with 2 and 5 gives "Deleted 2 of 5". A
            // placeholder index past the end of the arguments throws FormatException.
            var messageFormatted = string.Format(CultureInfo.CurrentCulture, message, arguments);
            var captionFormatted = string.Format(CultureInfo.CurrentCulture, caption, arguments);

            return MessageBox.Show(this, messageFormatted, captionFormatted, button, icon, defaultResult);
        }

        /// <summary>
        /// These hooks run on each Loaded at runtime, localization first, and any exception they
        /// throw is swallowed.
        /// </summary>
        protected virtual void OnLocalize()
        {
        }

        protected virtual void OnLoaded()
        {
        }

        #endregion

        #region ViewActionHandlers

        /// <summary>
        /// Each handler below claims its action by returning true and delegates to the virtual
        /// method, so overriding that method also changes how the action is handled.
        /// </summary>
        [ViewActionHandler]
        private bool _HandleShowWindowAction(ShowWindowAction action)
        {
            ShowWindow(action.WindowDescription, action.Environment, action.Options);

            return true;
        }

        [ViewActionHandler]
        private bool _HandleShowDialogAction(ShowDialogAction action)
        {
            // The result is stored on the action, so a sender using the synchronous Send can read
            // it once Send returns.
            action.DialogResult = ShowDialog(action.WindowDescription, action.Environment, action.Options);

            return true;
        }

        [ViewActionHandler]
        private bool _HandleShowInformationMessageBoxAction(ShowInformationMessageBoxAction action)
        {
            ShowInformationMessageBox(action.Message, action.Caption, action.Arguments);

            return true;
        }

        [ViewActionHandler]
        private bool _HandleShowWarningMessageBoxAction(ShowWarningMessageBoxAction action)
        {
            ShowWarningMessageBox(action.Message, action.Caption, action.Arguments);

            return true;
        }

        [ViewActionHandler]
        private bool _HandleShowErrorMessageBoxAction(ShowErrorMessageBoxAction action)
        {
            ShowErrorMessageBox(action.Message, action.Caption, action.Arguments);

            return true;
        }

        [ViewActionHandler]
        private bool _HandleShowConfirmationMessageBoxAction(ShowConfirmationMessageBoxAction action)
        {
            action.Confirmed = ShowConfirmationMessageBox(action.Message, action.Caption, action.Arguments);

            return true;
        }

        [ViewActionHandler]
        private bool _HandleCloseWindowAction(CloseWindowAction action)
        {
            // Set before closing so that OnClosing, which runs inside Close or the DialogResult
            // assignment, lets the close through without running WindowCloseCommand. It stays set
            // for the rest of the window's life.
            mWindowCloseRequested = true;

            // While a modal dialog runs on this thread, the window is closed by setting
            // DialogResult, which defaults to true when the action carries none.
            if (ComponentDispatcher.IsThreadModal == true)
            {
                if (action.DialogResult.HasValue == true)
                {
                    base.DialogResult = action.DialogResult;
                }
                else
                {
                    base.DialogResult = true;
                }
            }
            else
            {
                // Skipped while OnClosing is in progress, as when WindowCloseCommand sends this
                // action from inside OnClosing. WPF does not allow Close during Closing, and the
                // flag set above already makes OnClosing keep that close going.
                if (mWindowIsClosing == false)
                {
                    Close();
                }
            }

            return true;
        }

        #endregion

        #region Window Operations

        /// <summary>
        /// Trace for a title-bar close: no close has been requested yet, so WindowCloseCommand runs
        /// if CanExecute allows it. If the command sends a CloseWindowAction, mWindowCloseRequested
        /// becomes true and the close proceeds; otherwise the close is cancelled. With no command
        /// set, the close proceeds untouched.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            mWindowIsClosing = true;

            if (mWindowCloseRequested == false)
            {
                var callback = this.WindowCloseCommand;
                var parameter = this.WindowCloseCommandParameter;

                if (callback != null)
                {
                    if (callback.CanExecute(parameter) == true)
                    {
                        callback.Execute(parameter);
                    }

                    if (mWindowCloseRequested == false)
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        e.Cancel = false;
                    }
                }
            }

            // A cancelled close clears the flag so that a later CloseWindowAction can call Close
            // again.
            if (e.Cancel == true)
            {
                mWindowIsClosing = false;
            }

            base.OnClosing(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            // Returns early on a repeat call, so base.OnClosed and the Closed event run at most
            // once.
            if (mWindowHasClosed == true)
            {
                return;
            }
            else
            {
                mWindowHasClosed = true;
            }

            base.OnClosed(e);
        }

        #endregion

        #region Fields

        private readonly ViewDispatcher mDispatcher;

        /// <summary>
        /// Set by CloseWindowAction; tells OnClosing that the close was asked for in code.
        /// </summary>
        private bool mWindowCloseRequested;
        /// <summary>
        /// True from the start of OnClosing until that close is cancelled.
        /// </summary>
        private bool mWindowIsClosing;
        private bool mWindowHasClosed;

        #endregion
    }
}
