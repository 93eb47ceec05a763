using System;
using System.Threading;
using Solvario.Agents;
using Xunit;

namespace Solvario.Agents.Tests
{
    public sealed class TestEnvironment : AgentEnvironment
    {
    }

    public sealed class Ping : Information
    {
        public Ping(Int32 number)
        {
            Number = number;
        }

        public Int32 Number { get; private set; }
    }

    public sealed class Pong : Information
    {
    }

    public sealed class Command : Message
    {
    }

    /// <summary>
    /// Bounded waits: a test that waits for something concurrent fails after the timeout instead
    /// of hanging, and never sleeps for a guessed time.
    /// </summary>
    public static class Wait
    {
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        public static void Until(Func<Boolean> condition)
        {
            var deadline = DateTime.UtcNow + Timeout;
            while (condition() == false)
            {
                Assert.True(DateTime.UtcNow < deadline, "The condition was not met in time.");
                Thread.Sleep(5);
            }
        }
    }
}
