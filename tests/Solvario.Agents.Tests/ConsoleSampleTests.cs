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

            var runtime = new MyRuntime();
            using (runtime)
            {
                runtime.Start();
                runtime.Environment.MessageBus.Subscribe<Message>(msg => printed.Enqueue("-> " + msg));

                runtime.Publish(new ApplicationStarted());

                Wait.Until(() => ticks() >= 3);
            }

            // Over about a hundred tick intervals, ticks that went on would add many; only one
            // already under way when the timer was disposed may still arrive.
            var afterDispose = ticks();
            Thread.Sleep(1000);
            Assert.InRange(ticks() - afterDispose, 0, 1);

            // Ticks that went on must not stop only because their timer was collected.
            GC.KeepAlive(runtime);
        }
    }
}
