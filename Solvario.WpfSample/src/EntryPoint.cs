using System;

namespace Solvario.Samples
{
    /// <summary>
    /// App has no App.xaml, so this is its start; WPF needs a single-threaded apartment.
    /// </summary>
    public static class EntryPoint
    {
        [STAThread]
        public static void Main()
        {
            new App().Run();
        }
    }
}
