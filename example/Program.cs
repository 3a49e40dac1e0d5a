using System;
using System.Windows.Forms;

namespace ASCOM.MotorFocus
{
    /// <summary>
    /// Opens the setup dialog the way a driver's SetupDialog() does.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            using (SetupDialogForm setupDialog = new SetupDialogForm())
            {
                setupDialog.ShowDialog();
            }
        }
    }
}
