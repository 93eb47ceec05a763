namespace Solvario.Presentation
{
    /// <summary>
    /// Asks the view to show an information message box.
    /// </summary>
    public sealed class ShowInformationMessageBoxAction : MessageBoxAction
    {
        public ShowInformationMessageBoxAction(string message, string caption, params object[] arguments)
            : base(message, caption, arguments)
        {
        }
    }
}
