using System;
using System.Collections;

namespace ASCOM.MotorFocus
{
    public enum ControllerType
    {
        IntegerField,
        DropDownList
    }

    /// <summary>
    /// One setting of the controller's firmware: how the dialog edits it and the tokens that
    /// query and set it. A list travels as the position of its value in DropDownValues.
    /// </summary>
    public class FirmwareSetting
    {
        public string Name;
        public ControllerType ControlType;
        public int IntMinimum;
        public int IntMaximum;
        public string QueryToken;
        public string SetToken;
        public SortedList DropDownValues = new SortedList();

        public FirmwareSetting(string name, string queryToken, string setToken, int intMinimum, int intMaximum)
        {
            Name = name;
            ControlType = ControllerType.IntegerField;
            QueryToken = queryToken;
            SetToken = setToken;
            IntMinimum = intMinimum;
            IntMaximum = intMaximum;
        }

        public FirmwareSetting(string name, string queryToken, string setToken, params string[] dropDownValues)
            : this(name, queryToken, setToken, 0, 0)
        {
            ControlType = ControllerType.DropDownList;
            for (int position = 0; position < dropDownValues.Length; position++)
            {
                DropDownValues.Add(position, dropDownValues[position]);
            }
        }
    }

    /// <summary>
    /// The firmware table: which settings a controller has, by its ID and firmware version.
    /// </summary>
    public class AllFirmwareSettings
    {
        public SortedList getSettingsForController(string controllerName, string controllerVersion)
        {
            SortedList settings = new SortedList();
            if (controllerName != "MotorFocus")
            {
                return settings;
            }
            addSetting(settings, new FirmwareSetting("Backlash", "b", "B", 0, 255));
            addSetting(settings, new FirmwareSetting("MaxSpeed", "s", "S", 1, 100));
            addSetting(settings, new FirmwareSetting("StepMode", "m", "M", "full", "half", "quarter"));
            addSetting(settings, new FirmwareSetting("Reverse", "r", "R", "false", "true"));
            // Firmware 3 added the travel limit.
            Version version;
            if (Version.TryParse(controllerVersion, out version) && version.Major >= 3)
            {
                addSetting(settings, new FirmwareSetting("MaxPosition", "p", "P", 0, 65535));
            }
            return settings;
        }

        void addSetting(SortedList settings, FirmwareSetting setting)
        {
            settings.Add(setting.Name, setting);
        }
    }
}
