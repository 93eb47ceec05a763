namespace Solvario.Agents
{
    /// <summary>
    /// The environment of agents hosted by a runtime, through which they reach its message bus.
    /// </summary>
    public class RuntimeEnvironment : AgentEnvironment
    {
        public RuntimeEnvironment(IRuntime runtime, IMessageBus messageBus)
        {
            Verify.NotNull(runtime, "runtime");
            Verify.NotNull(messageBus, "messageBus");

            mRuntime = runtime;
            mMessageBus = messageBus;
        }

        public IRuntime Runtime
        {
            get { return mRuntime; }
        }

        public IMessageBus MessageBus
        {
            get { return mMessageBus; }
        }

        private readonly IRuntime mRuntime;
        private readonly IMessageBus mMessageBus;
    }
}
