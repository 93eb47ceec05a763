using System.Windows;

namespace Solvario.Presentation
{
    /// <summary>
    /// Owns the routed event that carries view actions; it bubbles, so an action sent to a user
    /// control reaches its window when the control does not handle it.
    /// </summary>
    public static class ViewActionManager
    {
        public static readonly RoutedEvent ViewActionEvent =
            EventManager.RegisterRoutedEvent("ViewAction", RoutingStrategy.Bubble, typeof(ViewActionRoutedEventHandler), typeof(ViewActionManager));

        public static void RaiseViewActionEvent(UIElement element, ViewAction viewAction)
        {
            element.RaiseEvent(new ViewActionRoutedEventArgs(ViewActionEvent, viewAction));
        }
    }
}
