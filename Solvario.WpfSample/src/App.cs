using System;
using System.Windows;
using Solvario.Agents;
using Solvario.Presentation;

namespace Solvario.Samples
{
    public class App : Application
    {
        #region Members

        /// <summary>
        /// Created in OnStartup; OnExit uses it without a null check.
        /// </summary>
        private MyRuntime mRuntime;

        #endregion

        #region Framework

        protected override void OnStartup( StartupEventArgs e )
        {
            base.OnStartup( e );

            // Start the Runtime
            // This is the main process to load all subsystems,
            // create all agents and process all messages.
            mRuntime = new MyRuntime();
            mRuntime.Start();

            // Create the shell window
            var lWindow = new ShellWindowDescription();
            // Runs after Start, because the window is built from the runtime's environment.
            lWindow.Create( mRuntime.Environment, AgentOptions.Empty );
            MainWindow = lWindow.Window;
            MainWindow.Show();
        }

        protected override void OnExit( ExitEventArgs e )
        {
            base.OnExit( e );

            // Shutdown the runtime gracefully.
            // Wait for all running agents to finish.
            mRuntime.Shutdown( true );
            // Blocks the UI thread until the runtime has finished, so OnExit returns only after
            // that.
            mRuntime.Wait();
        }

        #endregion
    }
}
