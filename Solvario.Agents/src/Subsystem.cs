using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Solvario.Agents
{
    /// <summary>
    /// A part of a runtime that spawns and owns agents; completing it completes them, and only
    /// after they have finished does it clean up.
    /// </summary>
    public abstract class Subsystem<TEnvironment> : CompletableObject
        where TEnvironment : AgentEnvironment
    {
        protected Subsystem(TEnvironment environment)
        {
            Verify.NotNull(environment, "environment");

            mEnvironment = environment;
        }

        /// <summary>
        /// Runs when the runtime loads the subsystem.
        /// </summary>
        protected virtual void OnLoad()
        {
        }

        /// <summary>
        /// Runs once, after every agent of the subsystem has completed.
        /// </summary>
        protected virtual void OnCleanup()
        {
        }

        /// <summary>
        /// Creates the agent through its (environment, options) constructor, public or not, and
        /// connects it to the message bus when its type carries [MessageBusConnected].
        /// </summary>
        protected TAgent SpawnAgent<TAgent>(AgentOptions options) where TAgent : Agent
        {
            TAgent agent;
            try
            {
                agent = (TAgent)Activator.CreateInstance(typeof(TAgent), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new Object[] { mEnvironment, options }, null);
            }
            catch (MissingMethodException exception)
            {
                throw new AgentSpawnException(String.Format(CultureInfo.InvariantCulture, "The agent type '{0}' does not provide a constructor taking (environment, options).", typeof(TAgent)), exception);
            }
            catch (Exception exception)
            {
                throw new AgentSpawnException(String.Format(CultureInfo.InvariantCulture, "The agent type '{0}' could not be spawned.", typeof(TAgent)), exception);
            }

            var runtimeEnvironment = mEnvironment as RuntimeEnvironment;
            if (runtimeEnvironment != null && MessageBusConnectedAttribute.IsDefined(agent.GetType()) == true)
                runtimeEnvironment.MessageBus.Connect(agent);

            var lockTaken = false;
            try
            {
                Monitor.Enter(mSyncAgents, ref lockTaken);
                mAgents.Add(agent);
            }
            finally
            {
                if (lockTaken == true)
                    Monitor.Exit(mSyncAgents);
            }

            return agent;
        }

        internal void Load()
        {
            OnLoad();
        }

        internal void Complete(Boolean discardAvailableMessages)
        {
            CompleteObject(discardAvailableMessages);
        }

        internal new Task Completion
        {
            get { return base.Completion; }
        }

        protected override Task OnComplete(Boolean discardAvailableMessages)
        {
            Agent[] agents;
            var lockTaken = false;
            try
            {
                Monitor.Enter(mSyncAgents, ref lockTaken);
                agents = mAgents.ToArray();
            }
            finally
            {
                if (lockTaken == true)
                    Monitor.Exit(mSyncAgents);
            }

            foreach (var agent in agents)
                agent.Complete(discardAvailableMessages);

            return TaskHelper.WhenAll(agents.Select(agent => agent.Completion));
        }

        protected override void OnCompleted()
        {
            OnCleanup();
        }

        private readonly TEnvironment mEnvironment;
        private readonly Object mSyncAgents = new Object();
        private readonly List<Agent> mAgents = new List<Agent>();
    }
}
