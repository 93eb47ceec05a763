/*
 * Checks how an agent routes posted messages to attributed handlers. Every handler whose parameter
 * type matches a message runs, including handlers that take the Message base type. A throwing
 * handler does not stop later messages. Exclusive handlers never overlap, while an independent
 * handler with a parallelism level of two runs two messages at once. A handler with two parameters
 * is reported as a trace warning that names it.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solvario.Agents;
using Xunit;

namespace Solvario.Agents.Tests
{
    public sealed class AgentDispatchTests
    {
        /// <summary>
        /// A Ping matches both Ping handlers and the Message handler; a Command matches the two
        /// handlers typed Message and Command.
        /// </summary>
        private sealed class RoutingAgent : Agent<TestEnvironment, AgentOptions>
        {
            public RoutingAgent() : base(new TestEnvironment(), AgentOptions.Empty)
            {
            }

            public readonly ConcurrentQueue<String> Calls = new ConcurrentQueue<String>();

            [InformationHandler]
            private void _HandlePing(Ping ping)
            {
                // Ping 1 throws in both the sync and the async Ping handler, so its only record is
                // "message Ping", while Ping 2 leaves three records.
                if (ping.Number == 1)
                    throw new InvalidOperationException("sync");

                Calls.Enqueue("ping " + ping.Number);
            }

            [InformationHandler]
            private async Task _HandlePingAsync(Ping ping)
            {
                await Task.Yield();

                if (ping.Number == 1)
                    throw new InvalidOperationException("async");

                Calls.Enqueue("async ping " + ping.Number);
            }

            [MessageHandler]
            private void _HandleMessage(Message message)
            {
                Calls.Enqueue("message " + message.GetType().Name);
            }

            [MessageHandler]
            private async Task _HandleCommandAsync(Command command)
            {
                await Task.Yield();
                Calls.Enqueue("async command");
            }

            [InformationHandler]
            private void _HandlePong(Pong pong)
            {
                Calls.Enqueue("pong");
            }
        }

        [Fact]
        public void PostedMessageReachesEveryMatchingHandlerAndThrowingHandlersDoNotStopLaterMessages()
        {
            using (var agent = new RoutingAgent())
            {
                agent.Post(new Ping(1));
                agent.Post(new Ping(2));
                agent.Post(new Command());

                // Six calls are expected: one from Ping 1, three from Ping 2 and two from the
                // Command.
                Wait.Until(() => agent.Calls.Count >= 6);
                agent.Complete(false);
                agent.Completion.Wait(Wait.Timeout);

                var expected = new[] { "async command", "async ping 2", "message Command", "message Ping", "message Ping", "ping 2" };
                // Handlers may finish in any order, above all the async ones, so the calls are
                // sorted ordinally before they are compared.
                Assert.Equal(expected, agent.Calls.OrderBy(c => c, StringComparer.Ordinal));
            }
        }

        private sealed class SchedulingAgent : Agent<TestEnvironment, AgentOptions>
        {
            public SchedulingAgent() : base(new TestEnvironment(), AgentOptions.Empty)
            {
            }

            public Int32 MaxExclusiveActive;
            public Int32 ExclusiveCalls;
            public readonly Barrier ParallelBarrier = new Barrier(2);
            public readonly ConcurrentQueue<Boolean> ParallelMet = new ConcurrentQueue<Boolean>();

            [InformationHandler]
            private void _HandleDefault(Ping ping)
            {
                _RunExclusive();
            }

            /// <summary>
            /// Both Ping handlers go through _RunExclusive. For 20 pings the test expects 40 calls
            /// and at most one active at a time, so neither this handler, despite its parallelism
            /// level of four, nor the default one overlaps.
            /// </summary>
            [InformationHandler, ExclusiveExecution, ParallelismLevel(4)]
            private void _HandleExclusive(Ping ping)
            {
                _RunExclusive();
            }

            [InformationHandler, ExecutionMode(ExecutionMode.Independent), ParallelismLevel(2)]
            private void _HandleParallel(Pong pong)
            {
                // The barrier has two participants, so SignalAndWait returns true only when both
                // Pongs are inside this handler at the same time; run one after the other, each
                // would time out and enqueue false.
                ParallelMet.Enqueue(ParallelBarrier.SignalAndWait(Wait.Timeout));
            }

            private void _RunExclusive()
            {
                // The count of calls in progress; it rises above one only when exclusive calls
                // overlap.
                var active = Interlocked.Increment(ref mExclusiveActive);
                Interlocked.Exchange(ref MaxExclusiveActive, Math.Max(MaxExclusiveActive, active));
                // Keeps the count raised for a moment, so that overlapping calls would be seen.
                Thread.Sleep(1);
                Interlocked.Decrement(ref mExclusiveActive);
                Interlocked.Increment(ref ExclusiveCalls);
            }

            private Int32 mExclusiveActive;
        }

        [Fact]
        public void ExclusiveHandlersNeverOverlapWhileAParallelHandlerRunsSeveralMessagesAtOnce()
        {
            using (var agent = new SchedulingAgent())
            {
                for (var i = 0; i < 20; ++i)
                    agent.Post(new Ping(i));

                agent.Post(new Pong());
                agent.Post(new Pong());

                // Complete(false) lets the queued messages run before Completion ends, so the
                // counters are final after the wait.
                agent.Complete(false);
                Assert.True(agent.Completion.Wait(Wait.Timeout));

                Assert.Equal(40, agent.ExclusiveCalls);
                Assert.Equal(1, agent.MaxExclusiveActive);
                Assert.Equal(new[] { true, true }, agent.ParallelMet);
            }
        }

        private sealed class MisdeclaredAgent : Agent<TestEnvironment, AgentOptions>
        {
            public MisdeclaredAgent() : base(new TestEnvironment(), AgentOptions.Empty)
            {
            }

            /// <summary>
            /// Two parameters leave no single message type to route by; the last test expects a
            /// warning for this method.
            /// </summary>
            [MessageHandler]
            private void _HandleTwoMessages(Message first, Message second)
            {
            }
        }

        private sealed class CollectingListener : TraceListener
        {
            public readonly ConcurrentQueue<String> Lines = new ConcurrentQueue<String>();

            public override void Write(String message)
            {
                Lines.Enqueue(message);
            }

            public override void WriteLine(String message)
            {
                Lines.Enqueue(message);
            }
        }

        [Fact]
        public void AHandlerThatTakesTwoParametersIsReportedAsATraceWarningThatNamesIt()
        {
            var listener = new CollectingListener();
            // Trace listeners are process-wide, so this one is removed in finally and collects
            // nothing from other tests.
            Trace.Listeners.Add(listener);
            try
            {
                // Constructing the agent is enough to produce the warning, so it is disposed at
                // once.
                new MisdeclaredAgent().Dispose();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            Assert.Contains(listener.Lines, line => line.Contains("WARNING: Method '_HandleTwoMessages'"));
        }
    }
}
