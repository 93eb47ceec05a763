namespace Solvario.Agents
{
    /// <summary>
    /// A message that only tells something and expects no answer, handled by
    /// [InformationHandler] methods.
    /// </summary>
    public abstract class Information : Message
    {
    }
}
