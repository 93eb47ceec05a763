namespace Solvario.Presentation
{
    /// <summary>
    /// Asks the view to show a warning message box.
    /// </summary>
    public sealed class ShowWarningMessageBoxAction : MessageBoxAction
    {
        public ShowWarningMessageBoxAction(string message, string caption, params object[] arguments)
            : base(message, caption, arguments)
        {
        }
    }
}
