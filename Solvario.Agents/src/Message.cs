namespace Solvario.Agents
{
    /// <summary>
    /// Base of everything an agent can be posted or can publish, so that the dispatcher and the
    /// message bus can route by the message's type.
    /// </summary>
    public abstract class Message
    {
    }
}
