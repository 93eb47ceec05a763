using Solvario.Agents;

namespace Solvario.Presentation
{
    /// <summary>
    /// Asks the view to show a window, modeless and without an owner.
    /// </summary>
    public sealed class ShowWindowAction : WindowDescriptionAction
    {
        public ShowWindowAction(WindowDescription windowDescription, AgentEnvironment environment, AgentOptions options)
            : base(windowDescription, environment, options)
        {
        }
    }
}
