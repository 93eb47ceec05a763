/*
 * View contract: the view model, the root element, and synchronous and asynchronous ways to run
 * code on the view's thread and to send it view actions.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Solvario.Presentation
{
    public interface IView
    {
        object ViewModel { get; set; }

        FrameworkElement Control { get; }

        void Invoke(Action action);

        Task InvokeAsync(Action action);

        void Send(ViewAction viewAction);

        Task SendAsync(ViewAction viewAction);
    }
}
