namespace Solvario.Agents
{
    /// <summary>
    /// What others may do with an agent: hand it a message to handle.
    /// </summary>
    public interface IAgent
    {
        void Post(Message message);
    }
}
