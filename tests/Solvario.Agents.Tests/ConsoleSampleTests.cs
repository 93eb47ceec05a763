using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Solvario.Agents;
using Solvario.Samples;
using Xunit;

namespace Solvario.Agents.Tests
{
    public sealed class ConsoleSampleTests
    {
        [Fact]
        public void ApplicationStartedStartsTheTicksAndDisposeEndsThem()
        {
            var printed = new ConcurrentQueue<String>();
            Func<Int32> ticks = () => printed.Count(line => line.StartsWith("-> TestMessage(", StringComparison.Ordinal));

            using (var runtime = new MyRuntime())
            {
                runtime.Start();
                runtime.Environment.MessageBus.Subscribe<Message>(msg => printed.Enqueue("-> " + msg));

                runtime.Publish(new ApplicationStarted());

                Wait.Until(() => ticks() >= 3);
            }

            // Ticks at 10 ms would never leave 200 ms quiet; one already under way when the timer
            // was disposed may still arrive, so quiet is waited for rather than expected at once.
            Wait.Until(() =>
            {
                var count = ticks();
                Thread.Sleep(200);
                return ticks() == count;
            });
        }
    }
}
