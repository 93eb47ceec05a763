/*
 * Subsystem bound to MyEnvironment that MyRuntime loads in its startup hook; its load and cleanup
 * hooks do nothing.
 */
using Solvario.Agents;

namespace Solvario.Samples
{
    public sealed class MyPresentationSubsystem : Subsystem<MyEnvironment>
    {
        public MyPresentationSubsystem( MyEnvironment environment ) : base( environment )
        {
        }

        protected override void OnLoad()
        {
        }

        protected override void OnCleanup()
        {
        }
    }
}
