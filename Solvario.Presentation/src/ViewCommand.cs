using System;
using System.Windows.Input;

namespace Solvario.Presentation
{
    /// <summary>
    /// A command that a controller gives its view model; without canExecute it can always run.
    /// </summary>
    public sealed class ViewCommand : ICommand
    {
        #region Constructors

        public ViewCommand(Action execute, Func<bool> canExecute)
        {
            Verify.NotNull(execute, "execute");

            mExecute = execute;
            mCanExecute = canExecute;
        }

        #endregion

        #region ICommand Implementation

        /// <summary>
        /// WPF asks again whenever it re-evaluates its commands.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return mCanExecute == null || mCanExecute();
        }

        public void Execute(object parameter)
        {
            mExecute();
        }

        #endregion

        #region Fields

        private readonly Action mExecute;
        private readonly Func<bool> mCanExecute;

        #endregion
    }
}
