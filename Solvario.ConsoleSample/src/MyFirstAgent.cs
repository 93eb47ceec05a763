/*
 * Agent that publishes a TickMessage on each timer callback. The timer waits until
 * ApplicationStarted arrives, then fires immediately and every Interval milliseconds; OnCleanup
 * disposes it.
 */
namespace Solvario.Samples
{
    using System.Threading;
    using Solvario.Agents;
    using Unity;

    public sealed class MyFirstAgent : MyAgentBase<MyFirstAgentOptions>
    {
        private readonly Timer mTimer;

        public MyFirstAgent(MyEnvironment environment, MyFirstAgentOptions options)
            : base(environment, options)
        {
            // Without a due time this timer stays idle until Change is called.
            this.mTimer = new Timer(state => this.Publish(new TickMessage()));
        }

        protected override void OnCleanup()
        {
            this.mTimer.Dispose();
        }

        [InformationHandler, ExclusiveExecution]
        private void _HandleApplicationStarted(ApplicationStarted information)
        {
            this.mTimer.Change(0, this.Options.Interval);
        }
    }
}
