using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solvario.Agents
{
    /// <summary>
    /// Hosts a program's subsystems and their agents around one message bus, from Start to the
    /// end of Shutdown.
    /// </summary>
    public abstract class Runtime<TEnvironment> : CompletableObject, IRuntime, IDisposable
        where TEnvironment : RuntimeEnvironment
    {
        public TEnvironment Environment
        {
            get { return mEnvironment; }
        }

        /// <summary>
        /// The bus comes first, because the environment hands it on to every agent.
        /// </summary>
        public void Start()
        {
            mEnvironment = CreateEnvironment(this, new MessageBus());
            OnStartup();
        }

        public void Publish(Message message)
        {
            mEnvironment.MessageBus.Publish(message);
        }

        public void Shutdown(Boolean discardAvailableMessages)
        {
            CompleteObject(discardAvailableMessages);
        }

        public void Wait()
        {
            Completion.Wait();
        }

        public void Dispose()
        {
            DisposeObject();
        }

        protected abstract TEnvironment CreateEnvironment(IRuntime runtime, IMessageBus messageBus);

        protected void LoadSubsystem<TSubsystem>() where TSubsystem : Subsystem<TEnvironment>
        {
            var subsystem = (TSubsystem)Activator.CreateInstance(typeof(TSubsystem), mEnvironment);
            subsystem.Load();

            var lockTaken = false;
            try
            {
                Monitor.Enter(mSyncSubsystems, ref lockTaken);
                mSubsystems.Add(subsystem);
            }
            finally
            {
                if (lockTaken == true)
                    Monitor.Exit(mSyncSubsystems);
            }
        }

        protected virtual void OnStartup()
        {
        }

        /// <summary>
        /// Runs once, after every subsystem has completed.
        /// </summary>
        protected virtual void OnCleanup()
        {
        }

        /// <summary>
        /// One subsystem after the other, the last loaded first, so a subsystem loaded later,
        /// which may use an earlier one, ends before it.
        /// </summary>
        protected override Task OnComplete(Boolean discardAvailableMessages)
        {
            List<Subsystem<TEnvironment>> subsystems;
            var lockTaken = false;
            try
            {
                Monitor.Enter(mSyncSubsystems, ref lockTaken);
                subsystems = new List<Subsystem<TEnvironment>>(mSubsystems);
            }
            finally
            {
                if (lockTaken == true)
                    Monitor.Exit(mSyncSubsystems);
            }

            subsystems.Reverse();

            var completion = TaskHelper.Completed;
            foreach (var subsystem in subsystems)
            {
                completion = completion.ContinueWith(t =>
                {
                    subsystem.Complete(discardAvailableMessages);
                    return subsystem.Completion;
                }, TaskContinuationOptions.ExecuteSynchronously).Unwrap();
            }

            return completion;
        }

        protected override void OnCompleted()
        {
            OnCleanup();
        }

        private readonly Object mSyncSubsystems = new Object();
        private readonly List<Subsystem<TEnvironment>> mSubsystems = new List<Subsystem<TEnvironment>>();
        private TEnvironment mEnvironment;
    }
}
