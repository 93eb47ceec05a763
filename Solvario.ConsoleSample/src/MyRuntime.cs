/*
 * Runtime that owns one Unity container and passes it to the environment it creates. On startup it
 * loads MySubsystem.
 */
namespace Solvario.Samples
{
    using Solvario.Agents;
    using Unity;

    public sealed class MyRuntime : Runtime<MyEnvironment>
    {
        public IUnityContainer Container { get; private set; }

        public MyRuntime()
        {
            this.Container = new UnityContainer();
        }

        /// <summary>
        /// Every environment created here shares this runtime's single container instance.
        /// </summary>
        protected override MyEnvironment CreateEnvironment(IRuntime runtime, IMessageBus messageBus)
        {
            return new MyEnvironment(runtime, messageBus, this.Container);
        }

        protected override void OnStartup()
        {
            this.LoadSubsystem<MySubsystem>();
        }
    }
}
