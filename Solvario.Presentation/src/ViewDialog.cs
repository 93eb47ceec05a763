/*
 * Dialog window that stays out of the taskbar and opens centered on its owner. At runtime only, it
 * applies the dialog window style once its native window handle exists.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace Solvario.Presentation
{
    public class ViewDialog : ViewWindow
    {
        #region Constructors

        public ViewDialog()
        {
            base.ShowInTaskbar = false;
            base.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        #endregion

        #region Window Operations

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            if (Designer.IsRuntimeMode == true)
            {
                Wpf.SetupDialogWindowStyle(this);
            }
        }

        #endregion
    }
}
