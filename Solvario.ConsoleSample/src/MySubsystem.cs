/*
 * Subsystem that spawns a single MyFirstAgent when loaded.
 */
namespace Solvario.Samples
{
    using Solvario.Agents;

    public sealed class MySubsystem : Subsystem<MyEnvironment>
    {
        public MySubsystem(MyEnvironment environment) : base(environment)
        {
        }

        protected override void OnLoad()
        {
            // The agent's timer uses 10 as its period, so ticks fire every 10 milliseconds.
            var options = new MyFirstAgentOptions(10);

            this.SpawnAgent<MyFirstAgent>(options);
        }
    }
}
