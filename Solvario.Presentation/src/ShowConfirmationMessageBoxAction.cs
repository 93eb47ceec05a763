namespace Solvario.Presentation
{
    /// <summary>
    /// Asks the view whether the user confirms; the handler writes the answer back.
    /// </summary>
    public sealed class ShowConfirmationMessageBoxAction : MessageBoxAction
    {
        public ShowConfirmationMessageBoxAction(string message, string caption, params object[] arguments)
            : base(message, caption, arguments)
        {
        }

        public bool Confirmed { get; set; }
    }
}
