/*
 * Checks the static AgentHooks events. A recorder is subscribed to each of the eleven hooks, one
 * agent is driven through posts, a publish, and information, message and operation handlers that
 * succeed or fail, and the sorted records are compared. Since the hooks are static, records are
 * filtered to this agent and the subscriptions are removed in finally.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Solvario.Agents;
using Xunit;

namespace Solvario.Agents.Tests
{
    public sealed class AgentHooksTests
    {
        private sealed class HookedAgent : Agent<TestEnvironment, AgentOptions>
        {
            public HookedAgent() : base(new TestEnvironment(), AgentOptions.Empty)
            {
            }

            /// <summary>
            /// Exposes the protected Publish so that the test can raise MessagePublished.
            /// </summary>
            public void Announce(Message message)
            {
                Publish(message);
            }

            [InformationHandler]
            private void _HandlePing(Ping ping)
            {
                // Only negative numbers throw, so Ping(-1) reports a failure and Ping(1) reports a
                // finish.
                if (ping.Number < 0)
                    throw new InvalidOperationException("information");
            }

            [MessageHandler]
            private async Task _HandleCommandAsync(Command command)
            {
                await Task.Yield();
                // Throws after yielding, so the failure comes from an async task; the test checks
                // that this exception reaches MessageHandlerFailed with its message unchanged.
                throw new InvalidOperationException("message");
            }

            [OperationHandler]
            private async Task<Int32> _HandleDoublingAsync(Doubling operation)
            {
                await Task.Yield();
                return 2;
            }
        }

        private sealed class Doubling : Operation<Int32, Empty>
        {
        }

        [Fact]
        public void SubscribersSeePostsPublishesAndHandlerStartsFinishesAndFailures()
        {
            var agent = new HookedAgent();
            var seen = new ConcurrentQueue<String>();
            Action<String, AgentHooks.AgentHooksEventArgs> record = (name, e) =>
            {
                // The hooks fire for any agent in the process, so only events about this agent are
                // recorded.
                if (ReferenceEquals(e.Agent, agent) == true)
                    seen.Enqueue(name + " " + e.Message.GetType().Name);
            };
            Exception failure = null;

            EventHandler<AgentHooks.MessagePostedEventArgs> posted = (s, e) => record("posted", e);
            EventHandler<AgentHooks.MessagePublishedEventArgs> published = (s, e) => record("published", e);
            EventHandler<AgentHooks.MessageHandlerStartedEventArgs> informationStarted = (s, e) => record("information started", e);
            EventHandler<AgentHooks.MessageHandlerFinishedEventArgs> informationFinished = (s, e) => record("information finished", e);
            EventHandler<AgentHooks.MessageHandlerFailedEventArgs> informationFailed = (s, e) => record("information failed", e);
            EventHandler<AgentHooks.MessageHandlerStartedEventArgs> messageStarted = (s, e) => record("message started", e);
            EventHandler<AgentHooks.MessageHandlerFinishedEventArgs> messageFinished = (s, e) => record("message finished", e);
            EventHandler<AgentHooks.MessageHandlerFailedEventArgs> messageFailed = (s, e) => { failure = e.Exception; record("message failed", e); };
            EventHandler<AgentHooks.MessageHandlerStartedEventArgs> operationStarted = (s, e) => record("operation started", e);
            EventHandler<AgentHooks.MessageHandlerFinishedEventArgs> operationFinished = (s, e) => record("operation finished", e);
            EventHandler<AgentHooks.MessageHandlerFailedEventArgs> operationFailed = (s, e) => record("operation failed", e);

            AgentHooks.MessagePosted += posted;
            AgentHooks.MessagePublished += published;
            AgentHooks.InformationHandlerStarted += informationStarted;
            AgentHooks.InformationHandlerFinished += informationFinished;
            AgentHooks.InformationHandlerFailed += informationFailed;
            AgentHooks.MessageHandlerStarted += messageStarted;
            AgentHooks.MessageHandlerFinished += messageFinished;
            AgentHooks.MessageHandlerFailed += messageFailed;
            AgentHooks.OperationHandlerStarted += operationStarted;
            AgentHooks.OperationHandlerFinished += operationFinished;
            AgentHooks.OperationHandlerFailed += operationFailed;
            try
            {
                agent.Post(new Ping(1));
                agent.Post(new Ping(-1));
                agent.Post(new Command());
                agent.Post(new Doubling());
                agent.Announce(new Pong());

                // Thirteen events are awaited: four posts, one publish, two information starts,
                // one information finish and one failure, a message start and failure, and an
                // operation start and finish.
                Wait.Until(() => seen.Count >= 13);
                agent.Dispose();
            }
            finally
            {
                // Unsubscribing keeps later tests from recording into this queue.
                AgentHooks.MessagePosted -= posted;
                AgentHooks.MessagePublished -= published;
                AgentHooks.InformationHandlerStarted -= informationStarted;
                AgentHooks.InformationHandlerFinished -= informationFinished;
                AgentHooks.InformationHandlerFailed -= informationFailed;
                AgentHooks.MessageHandlerStarted -= messageStarted;
                AgentHooks.MessageHandlerFinished -= messageFinished;
                AgentHooks.MessageHandlerFailed -= messageFailed;
                AgentHooks.OperationHandlerStarted -= operationStarted;
                AgentHooks.OperationHandlerFinished -= operationFinished;
                AgentHooks.OperationHandlerFailed -= operationFailed;
            }

            // There is no "message finished Command", because the failing handler reports a
            // failure instead. Pong has no handler here and was published rather than posted, so
            // it shows only as "published Pong".
            var expected = new[]
            {
                "information failed Ping", "information finished Ping", "information started Ping", "information started Ping",
                "message failed Command", "message started Command",
                "operation finished Doubling", "operation started Doubling",
                "posted Command", "posted Doubling", "posted Ping", "posted Ping", "published Pong",
            };
            // Handlers run concurrently, so the records are sorted and only their content is
            // checked, not their order.
            Assert.Equal(expected, seen.OrderBy(s => s, StringComparer.Ordinal));
            Assert.Equal("message", failure.Message);
        }
    }
}
