using Solvario.Agents;

namespace Solvario.Presentation
{
    /// <summary>
    /// Asks the view to show a modal dialog; the handler writes the dialog's result back.
    /// </summary>
    public sealed class ShowDialogAction : WindowDescriptionAction
    {
        public ShowDialogAction(WindowDescription windowDescription, AgentEnvironment environment, AgentOptions options)
            : base(windowDescription, environment, options)
        {
        }

        public bool? DialogResult { get; set; }
    }
}
