/*
 * Checks a runtime built from subsystems that each spawn one agent. A published message reaches
 * bus subscribers by type and reaches only agents marked MessageBusConnected. Shutdown cleans up
 * each agent before its subsystem, the subsystems in reverse load order, and the runtime last.
 * Spawn failures surface as AgentSpawnException. The shared BusEnvironment log records handler
 * calls and the cleanup order.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using Solvario.Agents;
using Xunit;

namespace Solvario.Agents.Tests
{
    public sealed class RuntimeTests
    {
        /// <summary>
        /// The tests read entries from the agents, the subsystems and the runtime through
        /// runtime.Environment.Log, so all of them write to this one log.
        /// </summary>
        public sealed class BusEnvironment : RuntimeEnvironment
        {
            public BusEnvironment(IRuntime runtime, IMessageBus messageBus) : base(runtime, messageBus)
            {
            }

            public readonly ConcurrentQueue<String> Log = new ConcurrentQueue<String>();
        }

        private sealed class BusRuntime : Runtime<BusEnvironment>
        {
            /// <summary>
            /// Each test supplies its own startup action, which chooses the subsystems to load.
            /// </summary>
            public BusRuntime(Action<BusRuntime> onStartup)
            {
                mOnStartup = onStartup;
            }

            public void Load<TSubsystem>() where TSubsystem : Subsystem<BusEnvironment>
            {
                LoadSubsystem<TSubsystem>();
            }

            protected override BusEnvironment CreateEnvironment(IRuntime runtime, IMessageBus messageBus)
            {
                return new BusEnvironment(runtime, messageBus);
            }

            protected override void OnStartup()
            {
                mOnStartup(this);
            }

            protected override void OnCleanup()
            {
                Environment.Log.Enqueue("runtime cleanup");
            }

            private readonly Action<BusRuntime> mOnStartup;
        }

        /// <summary>
        /// Set on an abstract base; since the test expects ConnectedAgent to receive the ping, the
        /// attribute takes effect on the subclass.
        /// </summary>
        [MessageBusConnected]
        private abstract class ConnectedAgentBase : Agent<BusEnvironment, AgentOptions>
        {
            protected ConnectedAgentBase(BusEnvironment environment, AgentOptions options) : base(environment, options)
            {
            }
        }

        private sealed class ConnectedAgent : ConnectedAgentBase
        {
            /// <summary>
            /// The constructor is private, yet spawning it succeeds in the tests, so the spawner
            /// finds a non-public constructor that takes an environment and options.
            /// </summary>
            private ConnectedAgent(BusEnvironment environment, AgentOptions options) : base(environment, options)
            {
            }

            [InformationHandler]
            private void _HandlePing(Ping ping)
            {
                Environment.Log.Enqueue("connected got ping");
                // The Pong published here is the only one, and the first test waits for it.
                Publish(new Pong());
            }

            protected override void OnCleanup()
            {
                Environment.Log.Enqueue("connected agent cleanup");
            }
        }

        private sealed class LoneAgent : Agent<BusEnvironment, AgentOptions>
        {
            public LoneAgent(BusEnvironment environment, AgentOptions options) : base(environment, options)
            {
            }

            [InformationHandler]
            private void _HandlePing(Ping ping)
            {
                Environment.Log.Enqueue("lone got ping");
            }

            protected override void OnCleanup()
            {
                Environment.Log.Enqueue("lone agent cleanup");
            }
        }

        /// <summary>
        /// Spawns one TAgent when loaded and logs its cleanup under the agent type's name, which
        /// makes the order of subsystem cleanups visible.
        /// </summary>
        private sealed class SpawnSubsystem<TAgent> : Subsystem<BusEnvironment> where TAgent : Agent
        {
            public SpawnSubsystem(BusEnvironment environment) : base(environment)
            {
                mEnvironment = environment;
            }

            protected override void OnLoad()
            {
                SpawnAgent<TAgent>(AgentOptions.Empty);
            }

            protected override void OnCleanup()
            {
                mEnvironment.Log.Enqueue(typeof(TAgent).Name + " subsystem cleanup");
            }

            private readonly BusEnvironment mEnvironment;
        }

        private sealed class NoConstructorAgent : Agent<BusEnvironment, AgentOptions>
        {
            /// <summary>
            /// This constructor has no options parameter, and the last test expects spawning to
            /// fail with a MissingMethodException.
            /// </summary>
            public NoConstructorAgent(BusEnvironment environment) : base(environment, AgentOptions.Empty)
            {
            }
        }

        private sealed class ThrowingAgent : Agent<BusEnvironment, AgentOptions>
        {
            public ThrowingAgent(BusEnvironment environment, AgentOptions options) : base(environment, options)
            {
                // Because the constructor is invoked by reflection, this exception arrives wrapped
                // in a TargetInvocationException.
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The ConnectedAgent subsystem is loaded first and the LoneAgent subsystem second, which
        /// sets the expected cleanup order.
        /// </summary>
        private static BusRuntime _StartBoth()
        {
            var runtime = new BusRuntime(r =>
            {
                r.Load<SpawnSubsystem<ConnectedAgent>>();
                r.Load<SpawnSubsystem<LoneAgent>>();
            });
            runtime.Start();
            return runtime;
        }

        [Fact]
        public void SubscribersGetTheirTypeAndOnlyConnectedAgentsJoinTheBus()
        {
            using (var runtime = _StartBoth())
            {
                var pongs = new ConcurrentQueue<Pong>();
                var messages = new ConcurrentQueue<Message>();
                runtime.Environment.MessageBus.Subscribe<Pong>(pongs.Enqueue);
                runtime.Environment.MessageBus.Subscribe<Message>(messages.Enqueue);

                // The Message subscriber sees this Ping and ConnectedAgent's Pong, two in all;
                // LoneAgent is not on the bus, so it never sees the Ping.
                runtime.Publish(new Ping(1));

                Wait.Until(() => pongs.Count == 1);
                // Shutdown and Wait finish all the handlers before the log and the queues are
                // checked.
                runtime.Shutdown(false);
                runtime.Wait();

                Assert.NotNull(Assert.Single(pongs));
                Assert.Equal(2, messages.Count);
                Assert.Contains("connected got ping", runtime.Environment.Log);
                Assert.DoesNotContain("lone got ping", runtime.Environment.Log);
            }
        }

        [Fact]
        public void ShutdownCompletesAgentsThenSubsystemsLastLoadedFirstThenTheRuntime()
        {
            var runtime = _StartBoth();

            // Expected order: LoneAgent, loaded last, is cleaned up first, each agent before its
            // own subsystem, and the runtime last.
            runtime.Shutdown(true);
            runtime.Wait();

            var expected = new[]
            {
                "lone agent cleanup", "LoneAgent subsystem cleanup",
                "connected agent cleanup", "ConnectedAgent subsystem cleanup", "runtime cleanup",
            };
            Assert.Equal(expected, runtime.Environment.Log);
        }

        [Fact]
        public void SpawningWithoutTheConstructorOrWithAThrowingOneRaisesAgentSpawnException()
        {
            // Start itself throws, so the spawn happens while the subsystem loads during startup.
            var missing = Assert.Throws<AgentSpawnException>(() => new BusRuntime(r => r.Load<SpawnSubsystem<NoConstructorAgent>>()).Start());
            var failing = Assert.Throws<AgentSpawnException>(() => new BusRuntime(r => r.Load<SpawnSubsystem<ThrowingAgent>>()).Start());

            Assert.IsType<MissingMethodException>(missing.InnerException);
            Assert.IsType<TargetInvocationException>(failing.InnerException);
            // The two causes give different messages, so the exception text tells them apart.
            Assert.NotEqual(missing.Message, failing.Message);
        }
    }
}
