/*
 * Checks how an agent finishes when it is completed while a handler is busy. A gated handler holds
 * Ping 1 so that Pings 2 and 3 wait in the queue, then Complete is called with or without discard
 * and the gate is opened. The recorded events show which queued messages still ran and that
 * cleanup ran once, after them.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Solvario.Agents;
using Xunit;

namespace Solvario.Agents.Tests
{
    public sealed class AgentCompletionTests
    {
        /// <summary>
        /// The Ping handler signals Started and then blocks on Gate, so the test decides when the
        /// first message finishes while later ones wait behind it.
        /// </summary>
        private sealed class GatedAgent : Agent<TestEnvironment, AgentOptions>
        {
            public GatedAgent() : base(new TestEnvironment(), AgentOptions.Empty)
            {
            }

            public readonly ManualResetEventSlim Started = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Gate = new ManualResetEventSlim();
            public readonly ConcurrentQueue<String> Events = new ConcurrentQueue<String>();

            [InformationHandler]
            private void _HandlePing(Ping ping)
            {
                Started.Set();
                // The wait is bounded, so a gate that is never set ends the handler instead of
                // hanging it; the ping is still recorded after a timeout.
                Gate.Wait(Wait.Timeout);
                Events.Enqueue("ping " + ping.Number);
            }

            protected override void OnCleanup()
            {
                Events.Enqueue("cleanup");
            }
        }

        /// <summary>
        /// Returns only once Ping 1 is inside the handler, so Pings 2 and 3 are posted while it is
        /// busy and must sit in the queue.
        /// </summary>
        private static GatedAgent _StartBlocked()
        {
            var agent = new GatedAgent();
            agent.Post(new Ping(1));
            Assert.True(agent.Started.Wait(Wait.Timeout));
            agent.Post(new Ping(2));
            agent.Post(new Ping(3));
            return agent;
        }

        [Fact]
        public void CompleteWithoutDiscardRunsQueuedMessagesThenCleansUpOnce()
        {
            var agent = _StartBlocked();

            agent.Complete(false);
            // A discarding request after a non-discarding one; the expected events show the first
            // request holds and all three pings still run.
            agent.Complete(true);
            agent.Gate.Set();
            Assert.True(agent.Completion.Wait(Wait.Timeout));
            agent.Dispose();

            Assert.Equal(new[] { "ping 1", "ping 2", "ping 3", "cleanup" }, agent.Events);
        }

        [Fact]
        public void CompleteWithDiscardDropsQueuedMessagesAndLaterPostsAreDropped()
        {
            var agent = _StartBlocked();

            agent.Complete(true);
            agent.Gate.Set();
            Assert.True(agent.Completion.Wait(Wait.Timeout));
            // Posted after completion, and the expected events show it never reaches the handler.
            agent.Post(new Ping(4));
            agent.Dispose();

            Assert.Equal(new[] { "ping 1", "cleanup" }, agent.Events);
        }
    }
}
