using System;

namespace Solvario.Agents
{
    /// <summary>
    /// Hands what it publishes to its subscribers; disposing a subscription ends it.
    /// </summary>
    public interface IAdvertiser
    {
        /// <summary>
        /// The callback gets each published message that is a TMessage.
        /// </summary>
        IDisposable Subscribe<TMessage>(Action<TMessage> callback) where TMessage : Message;
    }
}
