using System;

namespace Solvario.Agents
{
    /// <summary>
    /// A message that only tells something and expects no answer, handled by
    /// [InformationHandler] methods.
    /// </summary>
    [Serializable]
    public abstract class Information : Message
    {
    }
}
