/*
 * Controller for the sample dialog: when it presets its view model, it binds the close command,
 * which asks for confirmation and closes the window only if the message box returns true.
 */
using Solvario.Agents;
using Solvario.Presentation;

namespace Solvario.Samples
{
    public sealed class SampleDialogController : MyWindowControllerBase<UiSampleDialog>
    {
        public SampleDialogController( MyEnvironment environment, AgentOptions options, IView view, 
            UiSampleDialog viewModel ) : base( environment, options, view, viewModel )
        {
        }

        protected override void OnPresetViewModel( UiSampleDialog viewModel )
        {
            base.OnPresetViewModel( viewModel );

            viewModel.CloseCommand = new ViewCommand( _HandleCloseCommand, null );
        }

        private void _HandleCloseCommand()
        {
            var lResult = ShowConfirmationMessageBox( "Close dialog?", "Question" );
            // A false result from the confirmation box leaves the dialog open.
            if ( lResult )
                CloseWindow( true );
        }
    }
}
