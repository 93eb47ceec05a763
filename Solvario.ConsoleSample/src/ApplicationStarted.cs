/*
 * Marker information that EntryPoint publishes after the first keypress.
 */
namespace Solvario.Samples
{
    using Solvario.Agents;

    public sealed class ApplicationStarted : Information
    {
        public ApplicationStarted()
        {
        }
    }
}
