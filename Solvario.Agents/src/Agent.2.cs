namespace Solvario.Agents
{
    /// <summary>
    /// An agent that reads its environment and options as the types its program gives it.
    /// </summary>
    public abstract class Agent<TEnvironment, TOptions> : Agent
        where TEnvironment : AgentEnvironment
        where TOptions : AgentOptions
    {
        protected Agent(TEnvironment environment, TOptions options)
            : base(environment, options)
        {
        }

        protected new TEnvironment Environment
        {
            get { return (TEnvironment)base.Environment; }
        }

        protected new TOptions Options
        {
            get { return (TOptions)base.Options; }
        }
    }
}
