using Solvario.Presentation;

namespace Solvario.Samples
{
    /// <summary>
    /// Interaction logic for ShellWindow.xaml
    /// </summary>
    public partial class ShellWindow : ViewWindow
    {
        /// <summary>
        /// Loads the markup from ShellWindow.xaml.
        /// </summary>
        public ShellWindow()
        {
            InitializeComponent();
        }
    }
}
