using System.Windows;

namespace Solvario.Presentation
{
    /// <summary>
    /// Handler signature for the routed view action event; set Handled to stop routing.
    /// </summary>
    public delegate void ViewActionRoutedEventHandler(object sender, ViewActionRoutedEventArgs e);
}
