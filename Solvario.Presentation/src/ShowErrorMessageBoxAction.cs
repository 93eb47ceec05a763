namespace Solvario.Presentation
{
    /// <summary>
    /// Asks the view to show an error message box.
    /// </summary>
    public sealed class ShowErrorMessageBoxAction : MessageBoxAction
    {
        public ShowErrorMessageBoxAction(string message, string caption, params object[] arguments)
            : base(message, caption, arguments)
        {
        }
    }
}
