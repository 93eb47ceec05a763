using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solvario
{
    /// <summary>
    /// Task shortcuts shared by the agents and the presentation library.
    /// </summary>
    public static class TaskHelper
    {
        public static Task Completed
        {
            get { return Task.CompletedTask; }
        }

        public static Task WhenAll(IEnumerable<Task> tasks)
        {
            return Task.WhenAll(tasks);
        }
    }
}
