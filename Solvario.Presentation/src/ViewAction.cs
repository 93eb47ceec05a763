namespace Solvario.Presentation
{
    /// <summary>
    /// Base of what a controller sends to its view; a [ViewActionHandler] method of the view
    /// handles it and may write its result back into it.
    /// </summary>
    public abstract class ViewAction
    {
    }
}
