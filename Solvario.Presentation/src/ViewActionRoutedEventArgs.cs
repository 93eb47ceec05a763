using System;
using System.Windows;

namespace Solvario.Presentation
{
    /// <summary>
    /// Handler signature for the routed view action event; set Handled to stop routing.
    /// </summary>
    public delegate void ViewActionRoutedEventHandler(object sender, ViewActionRoutedEventArgs e);

    /// <summary>
    /// Carries a view action along its route from the element it was sent to.
    /// </summary>
    public sealed class ViewActionRoutedEventArgs : RoutedEventArgs
    {
        public ViewActionRoutedEventArgs(RoutedEvent routedEvent, ViewAction viewAction)
            : base(routedEvent)
        {
            ViewAction = viewAction;
        }

        public ViewAction ViewAction { get; private set; }

        /// <summary>
        /// Calls the typed handler directly instead of through reflection.
        /// </summary>
        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((ViewActionRoutedEventHandler)genericHandler)(genericTarget, this);
        }
    }
}
