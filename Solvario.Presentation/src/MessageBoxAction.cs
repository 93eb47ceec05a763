namespace Solvario.Presentation
{
    /// <summary>
    /// What the message box actions share; the arguments fill the placeholders of both the message
    /// and the caption.
    /// </summary>
    public abstract class MessageBoxAction : ViewAction
    {
        protected MessageBoxAction(string message, string caption, object[] arguments)
        {
            Message = message;
            Caption = caption;
            Arguments = arguments;
        }

        public string Message { get; private set; }

        public string Caption { get; private set; }

        public object[] Arguments { get; private set; }
    }
}
