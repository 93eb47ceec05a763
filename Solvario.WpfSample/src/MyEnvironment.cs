/*
 * Runtime environment shared by the subsystem and window controllers; it adds nothing to its base
 * class.
 */
using Solvario.Agents;

namespace Solvario.Samples
{
    public class MyEnvironment : RuntimeEnvironment
    {
        public MyEnvironment( IRuntime runtime, IMessageBus messageBus ) : base( runtime, messageBus )
        {
        }
    }
}
