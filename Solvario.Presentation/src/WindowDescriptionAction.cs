using Solvario.Agents;

namespace Solvario.Presentation
{
    /// <summary>
    /// What the window and dialog actions share: the description to create and what its
    /// controller is spawned with.
    /// </summary>
    public abstract class WindowDescriptionAction : ViewAction
    {
        protected WindowDescriptionAction(WindowDescription windowDescription, AgentEnvironment environment, AgentOptions options)
        {
            WindowDescription = windowDescription;
            Environment = environment;
            Options = options;
        }

        public WindowDescription WindowDescription { get; private set; }

        public AgentEnvironment Environment { get; private set; }

        public AgentOptions Options { get; private set; }
    }
}
