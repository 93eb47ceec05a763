/*
 * Environment that carries one Unity container alongside the runtime and message bus handed to the
 * base class.
 */
namespace Solvario.Samples
{
    using Solvario.Agents;
    using Unity;

    public class MyEnvironment : RuntimeEnvironment
    {
        public IUnityContainer Container { get; private set; }

        public MyEnvironment(IRuntime runtime, IMessageBus messageBus, IUnityContainer container) : base(runtime, messageBus)
        {
            // A missing container is rejected here, before it is stored.
            Verify.NotNull(container, "container");

            this.Container = container;
        }
    }
}
