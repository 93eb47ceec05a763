/*
 * Window manager contract. It covers thread access checks, and Invoke and InvokeAsync overloads
 * that follow the WPF dispatcher's by priority, cancellation and return value. It also covers
 * showing windows from a window description and ending the application, with an optional exit
 * code. Each ShowWindow returns an ICompletable, and the shorter overloads leave out the
 * environment, the options or both.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Solvario.Agents;

namespace Solvario.Presentation
{
    public interface IWindowManager
    {
        bool CheckAccess();

        void VerifyAccess();

        void Invoke(Action callback);

        void Invoke(Action callback, DispatcherPriority priority);

        void Invoke(Action callback, DispatcherPriority priority, CancellationToken cancellationToken);

        Task InvokeAsync(Action callback);

        Task InvokeAsync(Action callback, DispatcherPriority priority);

        Task InvokeAsync(Action callback, DispatcherPriority priority, CancellationToken cancellationToken);

        T Invoke<T>(Func<T> callback);

        T Invoke<T>(Func<T> callback, DispatcherPriority priority);

        T Invoke<T>(Func<T> callback, DispatcherPriority priority, CancellationToken cancellationToken);

        Task<T> InvokeAsync<T>(Func<T> callback);

        Task<T> InvokeAsync<T>(Func<T> callback, DispatcherPriority priority);

        Task<T> InvokeAsync<T>(Func<T> callback, DispatcherPriority priority, CancellationToken cancellationToken);

        /// <summary>
        /// Returns an ICompletable for the shown window rather than the Window object itself.
        /// </summary>
        ICompletable ShowWindow(WindowDescription windowDescription, AgentEnvironment environment, AgentOptions options);

        ICompletable ShowWindow(WindowDescription windowDescription, AgentOptions options);

        ICompletable ShowWindow(WindowDescription windowDescription);

        /// <summary>
        /// The new() constraint lets an implementation build the description itself from the type
        /// argument.
        /// </summary>
        ICompletable ShowWindow<TWindowDescription>(AgentEnvironment environment, AgentOptions options) where TWindowDescription : WindowDescription, new();

        ICompletable ShowWindow<TWindowDescription>(AgentOptions options) where TWindowDescription : WindowDescription, new();

        ICompletable ShowWindow<TWindowDescription>() where TWindowDescription : WindowDescription, new();

        void Exit();

        void Exit(int exitCode);
    }
}
