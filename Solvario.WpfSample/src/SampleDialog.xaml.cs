using Solvario.Presentation;

namespace Solvario.Samples
{
    /// <summary>
    /// Interaction logic for SampleDialog.xaml
    /// </summary>
    public partial class SampleDialog : ViewDialog
    {
        /// <summary>
        /// Loads the markup from SampleDialog.xaml.
        /// </summary>
        public SampleDialog()
        {
            InitializeComponent();
        }
    }
}
