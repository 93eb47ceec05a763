using System;
using System.Threading.Tasks;
using Solvario.Agents.Dispatcher;

namespace Solvario.Agents
{
    /// <summary>
    /// Base of every agent: posted messages go to its handler methods through its own dispatcher,
    /// and what it publishes goes to its subscribers.
    /// </summary>
    public abstract class Agent : CompletableObject, IAgent, ICompletable, IAdvertiser, IDisposable
    {
        protected Agent(AgentEnvironment environment, AgentOptions options)
        {
            Verify.NotNull(environment, "environment");
            Verify.NotNull(options, "options");

            mEnvironment = environment;
            mOptions = options;
            // Inspected from the runtime type, so the handlers of every derived class are found.
            mDispatcher = new AgentDispatcher(AgentInspector.Inspect(GetType()), this);
        }

        protected AgentEnvironment Environment
        {
            get { return mEnvironment; }
        }

        protected AgentOptions Options
        {
            get { return mOptions; }
        }

        public void Post(Message message)
        {
            AgentHooks.RaiseMessagePosted(this, message);
            mDispatcher.Post(message);
        }

        public IDisposable Subscribe<TMessage>(Action<TMessage> callback) where TMessage : Message
        {
            return mSubscriptions.Subscribe(callback);
        }

        public void Complete(Boolean discardAvailableMessages)
        {
            CompleteObject(discardAvailableMessages);
        }

        /// <summary>
        /// Completes after the dispatcher has finished and OnCleanup has run.
        /// </summary>
        public new Task Completion
        {
            get { return base.Completion; }
        }

        public void Dispose()
        {
            DisposeObject();
        }

        protected void Publish(Message message)
        {
            AgentHooks.RaiseMessagePublished(this, message);
            mSubscriptions.Publish(message);
        }

        /// <summary>
        /// Runs once, after the last handler has finished.
        /// </summary>
        protected virtual void OnCleanup()
        {
        }

        protected override Task OnComplete(Boolean discardAvailableMessages)
        {
            mDispatcher.Complete(discardAvailableMessages);
            return mDispatcher.Completion;
        }

        protected override void OnCompleted()
        {
            OnCleanup();
        }

        private readonly AgentEnvironment mEnvironment;
        private readonly AgentOptions mOptions;
        private readonly AgentDispatcher mDispatcher;
        private readonly Subscriptions mSubscriptions = new Subscriptions();
    }
}
