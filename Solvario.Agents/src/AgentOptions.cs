namespace Solvario.Agents
{
    /// <summary>
    /// Base of the settings an agent is spawned with; Empty serves agents that need none.
    /// </summary>
    public class AgentOptions
    {
        public static readonly AgentOptions Empty = new AgentOptions();

        protected AgentOptions()
        {
        }
    }
}
