/*
 * Keeps one subscriber list for the whole bus: publishing runs each subscriber's callback in turn.
 * Connecting an agent adds two subscriptions, bus to agent and agent to bus, and both end when the
 * agent completes.
 */
using System;
using System.Threading.Tasks;

namespace Solvario.Agents
{
    /// <summary>
    /// The runtime's message bus; messages are handed on at once, on the publisher's thread.
    /// </summary>
    internal sealed class MessageBus : IMessageBus
    {
        public void Publish(Message message)
        {
            mSubscriptions.Publish(message);
        }

        public IDisposable Subscribe<TMessage>(Action<TMessage> callback) where TMessage : Message
        {
            return mSubscriptions.Subscribe(callback);
        }

        public void Connect<TAgent>(TAgent agent) where TAgent : IAgent, IAdvertiser, ICompletable
        {
            Verify.NotNull(agent, "agent");

            // Subscribing for Message hands every bus message to the agent's Post; with the
            // outgoing link, a message an agent publishes also comes back to its own Post.
            var incoming = Subscribe<Message>(agent.Post);
            var outgoing = agent.Subscribe<Message>(Publish);

            // The continuation has no condition, so a faulted or canceled completion also unhooks
            // the agent.
            agent.Completion.ContinueWith(t =>
            {
                incoming.Dispose();
                outgoing.Dispose();
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        private readonly Subscriptions mSubscriptions = new Subscriptions();
    }
}
