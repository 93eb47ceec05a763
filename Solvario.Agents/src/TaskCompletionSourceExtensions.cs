using System.Threading.Tasks;

namespace Solvario
{
    /// <summary>
    /// Lets a completion source be completed from several places without checking which came
    /// first.
    /// </summary>
    public static class TaskCompletionSourceExtensions
    {
        public static void SignalCompletion(this TaskCompletionSource source)
        {
            source.TrySetResult();
        }
    }
}
