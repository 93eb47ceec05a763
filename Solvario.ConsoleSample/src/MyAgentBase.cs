/*
 * Base class for agents that receive Unity-injected members. The constructor builds up the
 * finished base object from the environment's container.
 */
namespace Solvario.Samples
{
    using System;
    using Solvario.Agents;
    using Unity;

    [MessageBusConnected]
    public abstract class MyAgentBase<TOptions> : Agent<MyEnvironment, TOptions>
        where TOptions : AgentOptions
    {
        public IUnityContainer Container
        {
            get { return this.Environment.Container; }
        }

        protected MyAgentBase(MyEnvironment environment, TOptions options)
            : base(environment, options)
        {
            // Passing GetType() gives the runtime type, so injection points declared in derived
            // agents are filled too.
            this.Environment.Container.BuildUp(this.GetType(), this);
        }
    }
}
