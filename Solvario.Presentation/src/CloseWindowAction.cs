namespace Solvario.Presentation
{
    /// <summary>
    /// Asks the view to close its window; a dialog ends with the given result, true when none is
    /// given.
    /// </summary>
    public sealed class CloseWindowAction : ViewAction
    {
        public CloseWindowAction(bool? dialogResult)
        {
            DialogResult = dialogResult;
        }

        public bool? DialogResult { get; private set; }
    }
}
