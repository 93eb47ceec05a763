/*
 * Two inherited attached properties carry an agent environment and options down an element tree.
 * WindowDescription.Create sets both on a new window. Any element inside that window then reads
 * the same values through the getters without being set itself.
 */
using System.Windows;
using Solvario.Agents;

namespace Solvario.Presentation
{
    /// <summary>
    /// The environment and options a described window was created with, inherited down its tree so
    /// that the zones inside it spawn their controllers alike.
    /// </summary>
    public static class View
    {
        /// <summary>
        /// The default is null, so an element outside a described window reads null.
        /// </summary>
        public static readonly DependencyProperty EnvironmentProperty =
            DependencyProperty.RegisterAttached("Environment", typeof(AgentEnvironment), typeof(View),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty OptionsProperty =
            DependencyProperty.RegisterAttached("Options", typeof(AgentOptions), typeof(View),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static AgentEnvironment GetEnvironment(DependencyObject element)
        {
            // The cast holds because SetValue accepts only values of the registered type.
            return (AgentEnvironment)element.GetValue(EnvironmentProperty);
        }

        public static void SetEnvironment(DependencyObject element, AgentEnvironment value)
        {
            element.SetValue(EnvironmentProperty, value);
        }

        public static AgentOptions GetOptions(DependencyObject element)
        {
            return (AgentOptions)element.GetValue(OptionsProperty);
        }

        public static void SetOptions(DependencyObject element, AgentOptions value)
        {
            element.SetValue(OptionsProperty, value);
        }
    }
}
