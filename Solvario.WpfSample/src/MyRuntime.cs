/*
 * Runtime that builds a MyEnvironment from the runtime and message bus it is handed, and loads the
 * presentation subsystem in its startup hook; cleanup does nothing.
 */
using Solvario.Agents;

namespace Solvario.Samples
{
    public sealed class MyRuntime : Runtime<MyEnvironment>
    {
        public MyRuntime()
        {
        }

        protected override MyEnvironment CreateEnvironment( IRuntime runtime, IMessageBus messageBus )
        {
            return new MyEnvironment( runtime, messageBus );
        }

        protected override void OnStartup()
        {
            // Load required subsystems
            LoadSubsystem<MyPresentationSubsystem>();
        }

        protected override void OnCleanup()
        {
        }
    }
}
