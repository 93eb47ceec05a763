/*
 * Pairs the SampleDialog view with its controller and the UiSampleDialog view model.
 */
using Solvario.Presentation;

namespace Solvario.Samples
{
    public sealed class SampleDialogDescription : WindowDescription<SampleDialog, SampleDialogController, UiSampleDialog>
    {
    }
}
