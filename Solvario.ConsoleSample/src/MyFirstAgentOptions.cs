/*
 * Immutable options that hold the tick interval, which MyFirstAgent uses as its timer period in
 * milliseconds.
 */
namespace Solvario.Samples
{
    using Solvario.Agents;

    public sealed class MyFirstAgentOptions : AgentOptions
    {
        public int Interval { get; private set; }

        public MyFirstAgentOptions(int interval)
        {
            Verify.NotNegative(interval, "interval");

            this.Interval = interval;
        }
    }
}
