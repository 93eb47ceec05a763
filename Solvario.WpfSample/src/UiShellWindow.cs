/*
 * Shell window view model with a title that raises a change notification on every set, even an
 * unchanged one, and an open-dialog command assigned by the controller.
 */
using System.Windows.Input;
using Solvario.Presentation;

namespace Solvario.Samples
{
    public sealed class UiShellWindow : ViewModel
    {
        #region Members

        private string mTitle;

        #endregion

        #region Properties

        public string Title
        {
            get { return mTitle; }
            set
            { 
                mTitle = value;
                RaisePropertyChanged( () => Title );
            }
        }

        public ICommand OpenDialogCommand { get; set; }

        #endregion
    }
}
