/*
 * Attaches one FirmwareSetting to each control through a map keyed by the control: CanExtend
 * accepts every Control, and the getter and setter read and write that map, so setting it again
 * replaces the earlier entry.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ASCOM.MotorFocus
{
    /// <summary>
    /// Gives each control a FirmwareSetting property: the setting that a table row edits.
    /// </summary>
    [ProvideProperty("FirmwareSetting", typeof(Control))]
    public class ExtendFirmwareSetting : Component, IExtenderProvider
    {
        Dictionary<Control, FirmwareSetting> firmwareSettings = new Dictionary<Control, FirmwareSetting>();

        public bool CanExtend(object extendee)
        {
            return extendee is Control;
        }

        public FirmwareSetting GetFirmwareSetting(Control control)
        {
            FirmwareSetting setting;
            // A control that was never given a setting reads null instead of throwing.
            firmwareSettings.TryGetValue(control, out setting);
            return setting;
        }

        public void SetFirmwareSetting(Control control, FirmwareSetting setting)
        {
            firmwareSettings[control] = setting;
        }
    }
}
