using System.Windows.Forms;

namespace ASCOM.MotorFocus
{
    /// <summary>
    /// Asks for a new preset's name; OK gives DialogResult.OK.
    /// </summary>
    public partial class PresetDialog : Form
    {
        public PresetDialog()
        {
            InitializeComponent();
        }
    }
}
