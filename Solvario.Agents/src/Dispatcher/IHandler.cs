namespace Solvario.Agents.Dispatcher
{
    /// <summary>
    /// One handler method bound to its agent, as the dispatcher's action blocks call it.
    /// </summary>
    internal interface IHandler
    {
        void Invoke(Message message);
    }
}
