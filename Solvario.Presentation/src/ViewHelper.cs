/*
 * Shared plumbing for the view classes. It runs actions on a dispatcher object's thread and raises
 * view actions as routed events on an element. It also builds a ViewDispatcher from a target's
 * handlers, wires that dispatcher to the view action event, and hooks the Loaded callbacks.
 * ViewWindow and ViewUserControl route their IView members and constructor setup through it.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Solvario.Presentation
{
    public static class ViewHelper
    {
        public static void Invoke(DispatcherObject dispatcherObject, Action action)
        {
            Verify.NotNull(dispatcherObject, "dispatcherObject");
            Verify.NotNull(action, "action");

            // On the owning thread the action runs inline. From any other thread the caller blocks
            // until the dispatcher has run the action at Send, the highest priority, and an
            // exception from the action reaches the caller.
            if (dispatcherObject.CheckAccess() == true)
            {
                action();
            }
            else
            {
                dispatcherObject.Dispatcher.Invoke(DispatcherPriority.Send, action);
            }
        }

        public static Task InvokeAsync(DispatcherObject dispatcherObject, Action action)
        {
            Verify.NotNull(dispatcherObject, "dispatcherObject");
            Verify.NotNull(action, "action");

            // On the owning thread the action runs before this method returns, and an exception
            // from it escapes this call instead of faulting the returned task.
            if (dispatcherObject.CheckAccess() == true)
            {
                action();

                return TaskHelper.Completed;
            }
            else
            {
                // Queued at Normal priority and not waited for here.
                var operation = dispatcherObject.Dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
                var source = new TaskCompletionSource();

                // The task completes whatever happens to the operation, also when it ran or was
                // aborted before this line, so an exception thrown by the action does not fault
                // the task.
                operation.Task.ContinueWith(
                    task => { source.SignalCompletion(); }, TaskScheduler.Default);

                return source.Task;
            }
        }

        public static void Send(UIElement element, ViewAction viewAction)
        {
            Verify.NotNull(element, "element");
            Verify.NotNull(viewAction, "viewAction");

            // The event is raised through Invoke, so Send returns only after RaiseViewActionEvent
            // has run on the element's thread.
            Invoke(element, () =>
            {
                ViewActionManager.RaiseViewActionEvent(element, viewAction);
            });
        }

        public static Task SendAsync(UIElement element, ViewAction viewAction)
        {
            Verify.NotNull(element, "element");
            Verify.NotNull(viewAction, "viewAction");

            return InvokeAsync(element, () =>
            {
                ViewActionManager.RaiseViewActionEvent(element, viewAction);
            });
        }

        internal static ViewDispatcher CreateDispatcher(object target)
        {
            // Inspects the target's runtime type, so a subclass instance passes its own type
            // rather than a base type.
            var handlers = ViewInspector.Inspect(target.GetType());

            return new ViewDispatcher(handlers, target);
        }

        internal static void SetupViewActionEventHandler(UIElement element, ViewDispatcher dispatcher)
        {
            // Handled takes the dispatcher's result, so an action that no handler here claims
            // keeps bubbling to ancestor elements.
            var handler = new ViewActionRoutedEventHandler(
                (sender, e) => { e.Handled = dispatcher.Invoke(e.ViewAction); });

            element.AddHandler(ViewActionManager.ViewActionEvent, handler);
        }

        internal static void SetupLoadedEventHandler(FrameworkElement element, Action localizeCallback, Action loadedCallback)
        {
            // The handler stays attached, so both callbacks run again each time the element is
            // loaded. Localizing comes first, and an exception thrown by it does not stop
            // loadedCallback from running.
            element.Loaded +=
                (sender, e) =>
                {
                    try
                    {
                        try
                        {
                            localizeCallback();
                        }
                        catch (Exception)
                        {
                        }

                        try
                        {
                            loadedCallback();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // we never rethrow from an event handler
                    catch (Exception)
                    {
                    }
                };
        }
    }
}
