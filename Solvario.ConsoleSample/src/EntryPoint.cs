/*
 * Console host that starts the runtime and prints every bus message. It publishes
 * ApplicationStarted on the first keypress and disposes the runtime after the second.
 */
namespace Solvario.Samples
{
    using System;
    using Solvario.Agents;

    public static class EntryPoint
    {
        public static void Main()
        {
            using (var runtime = new MyRuntime())
            {
                runtime.Start();

                // The string concatenation calls each message's ToString, so ticks show their
                // timestamp.
                runtime.Environment.MessageBus.Subscribe<Message>(msg => Console.WriteLine("-> " + msg));

                Console.WriteLine("Press any key to start...");
                Console.ReadKey();

                runtime.Publish(new ApplicationStarted());

                Console.WriteLine("Press any key to exit...");
                Console.ReadKey();
            }
        }
    }
}
