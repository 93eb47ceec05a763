/*
 * Dialog view model holding the close command that the controller assigns.
 */
using System.Windows.Input;
using Solvario.Presentation;

namespace Solvario.Samples
{
    public sealed class UiSampleDialog : ViewModel
    {
        public ICommand CloseCommand { get; set; }
    }
}
