namespace Solvario.Agents
{
    /// <summary>
    /// Base of what an agent is given to reach the rest of its program.
    /// </summary>
    public abstract class AgentEnvironment
    {
    }
}
