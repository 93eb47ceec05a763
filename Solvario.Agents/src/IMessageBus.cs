namespace Solvario.Agents
{
    /// <summary>
    /// Joins the agents of a runtime: what is published on the bus reaches its subscribers and
    /// every connected agent.
    /// </summary>
    public interface IMessageBus : IAdvertiser
    {
        void Publish(Message message);

        /// <summary>
        /// The agent is posted every message published on the bus, and what it publishes is
        /// published on the bus, until it has completed.
        /// </summary>
        void Connect<TAgent>(TAgent agent) where TAgent : IAgent, IAdvertiser, ICompletable;
    }
}
