/*
 * Controller for the shell window: when it presets the view model, it sets the window title and
 * binds a command that opens the sample dialog through its description.
 */
using Solvario.Agents;
using Solvario.Presentation;

namespace Solvario.Samples
{
    public sealed class ShellWindowController : MyWindowControllerBase<UiShellWindow>
    {
        public ShellWindowController( MyEnvironment environment, AgentOptions options, IView view,
            UiShellWindow viewModel ) : base( environment, options, view, viewModel )
        {
        }

        protected override void OnPresetViewModel( UiShellWindow viewModel )
        {
            base.OnPresetViewModel( viewModel );

            viewModel.Title = "Shell Window - Sample 2";

            viewModel.OpenDialogCommand = new ViewCommand( _HandleOpenDialogCommand, null );
        }

        private void _HandleOpenDialogCommand()
        {
            // Through SampleDialogDescription, the dialog gets a SampleDialogController and a
            // UiSampleDialog view model.
            ShowDialog<SampleDialogDescription>();
        }
    }
}
