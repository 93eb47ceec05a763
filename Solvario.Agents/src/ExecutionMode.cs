namespace Solvario.Agents
{
    /// <summary>
    /// Which scheduler of its agent's dispatcher a handler runs on.
    /// </summary>
    public enum ExecutionMode
    {
        /// <summary>Runs on the default scheduler, beside anything else.</summary>
        Independent,
        /// <summary>Runs beside other concurrent handlers, never beside an exclusive one.</summary>
        Concurrent,
        /// <summary>Runs alone among the agent's concurrent and exclusive handlers.</summary>
        Exclusive,
    }
}
