/*
 * Runs a setup dialog that connects to a focuser controller on a chosen serial port, builds one
 * table row per firmware setting that the controller's ID and version call for, reads the current
 * values into those rows, validates edits and writes them back. Each device exchange clears
 * comm.gtg, sends a token, then polls gtg every 20 ms on the UI thread, reopening the link and
 * resending after about one second. Presets are kept in savedConfigs and stored as JSON in the
 * user's application data folder. Connect must succeed first, because it enables the save and
 * preset controls and fills the table that every later handler walks by row and column.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using ASCOM.Utilities;
using ASCOM.MotorFocus;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.IO;
using System.Collections;

namespace ASCOM.MotorFocus
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class SetupDialogForm : Form
    {
        /// <summary>
        /// Shared by every handler. Its comm object holds the serial connection, the selected port,
        /// the values read back from the device and the gtg flag that all wait loops poll.
        /// </summary>
        Focuser fTest;
        /// <summary>
        /// Each dialog instance logs to its own file, whose name carries the time the dialog was
        /// constructed.
        /// </summary>
        Logger logger;

        /// <summary>
        /// Maps a preset name to a map from setting name to value text. LoadSetting fills it when
        /// the form loads, and SaveSetting writes all of it back.
        /// </summary>
        Dictionary<string, Dictionary<string, string>> savedConfigs = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Source of the setting definitions. deviceSettings holds the SortedList last returned for
        /// the connected controller, with FirmwareSetting values, so table rows follow that list's
        /// key order.
        /// </summary>
        AllFirmwareSettings allFirmwareSettings = new AllFirmwareSettings();
        SortedList deviceSettings = new SortedList();

        /// <summary>
        /// The keep-alive timer is stopped before any control exists. SetupDialogForm_FormClosing
        /// starts it again when the dialog closes.
        /// </summary>
        public SetupDialogForm()
        {
            
            logger = new Logger(LogLevel.ALL, "ObtaToSetup_" + DateTime.Now.ToString("yyMMdd_HHmmss") + ".log");
            logger.writeLog("Constructor.");
            fTest = new Focuser(true); //using different interface object, because we opened from setup
            fTest.comm.keepAliveTimer.Stop(); //No need for keep alive check, everything is sent here...
            InitializeComponent();
            // InitializeComponent attaches a COM port error to comPort. Clearing it here keeps the
            // dialog from opening with an error icon already showing.
            errorProvider1.Clear();
            logger.writeLog("Constructor end.");
        }

        
        /// <summary>
        /// Serializes the whole preset map and replaces the file's contents with it. Any failure is
        /// only logged and never reaches the caller.
        /// </summary>
        internal void SaveSetting(Dictionary<string, Dictionary<string, string>> src, string fileName)
        {
            logger.writeLog("SaveSettings.");
            //  Configuration files saved in: C:\Users\User\AppData\Roaming\Belrorel MotorFocus\
            try
            {
                // The doubled escape puts separators at the end of the path, so FullName ends in a
                // backslash and plain concatenation with fileName below gives the file path.
                DirectoryInfo dir = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Belrorel MotorFocus\\\\"));
                if (!dir.Exists) { dir.Create(); };
                FileInfo fileInfo = new FileInfo(dir.FullName + fileName);
                // FileMode.Create truncates an existing file, so the file holds only the map
                // passed in. FileShare.Read still lets others read it while it is being written.
                StreamWriter sw = new StreamWriter(fileInfo.Open(FileMode.Create, FileAccess.Write, FileShare.Read)) { AutoFlush = true };
                sw.Write(new JavaScriptSerializer().Serialize(src));
                sw.Close();
            }
            catch (Exception ex)
            {
                logger.writeException("SaveSettings:", ex);
            }
        }
        

        /// <summary>
        /// Replaces the contents of tar with the presets read from the file. If reading or parsing
        /// throws, the catch runs before tar.Clear, so tar keeps its earlier entries.
        /// </summary>
        internal void LoadSetting(Dictionary<string, Dictionary<string, string>> tar, string fileName)
        {
            logger.writeLog("LoadSettings.");
            Dictionary<string, Dictionary<string, string>> tmppresets = new Dictionary<string, Dictionary<string, string>>();
            try
            {
                // This has to resolve to the same file that SaveSetting writes. OpenOrCreate
                // creates an empty file on first use instead of failing.
                FileInfo fileInfo = new FileInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Belrorel MotorFocus\\\\") + fileName);
                StreamReader sr = new StreamReader(fileInfo.Open(FileMode.OpenOrCreate, FileAccess.Read, FileShare.Read));
                string presetsText = sr.ReadToEnd();
                // Closed before parsing: a reader left open by a parse error would block the next save.
                sr.Close();

                tmppresets = new JavaScriptSerializer().Deserialize<Dictionary<string, Dictionary<string, string>>>(presetsText);
                tar.Clear(); //delete references to old dictionary
                // When deserialization yields null, tar stays empty after the Clear above.
                if (tmppresets != null)
                {
                    foreach (KeyValuePair<string, Dictionary<string, string>> kvp in tmppresets)
                    {
                        try
                        {
                            // Entries are added one by one, so an entry whose Add throws is logged
                            // and skipped while the rest still load.
                            tar.Add(kvp.Key, kvp.Value);
                        }
                        catch (Exception e) 
                        {
                            logger.writeException("LoadSettings:", e);
                        } //to not crash on serialization error
                    }
                }
            }
            catch (Exception ex)
            {
                logger.writeException("LoadSettings:", ex);
            }
        }


        /// <summary>
        /// Runs after SetupDialogForm_Load. It closes any serial connection that is still open,
        /// lists the ports present on the machine, and preselects the port stored in the
        /// configuration when the list has an exact match for it.
        /// </summary>
        private void SetupDialogForm_Shown(object sender, EventArgs e)
        {
            if (fTest.comm.SerialConnection != null)
            {
                logger.writeLog("Initialize setup form error, disconnect focuser first.");
                fTest.DisconnectFocuser();
            }
            logger.writeLog("Setup form shown.");
            // Set the list of com ports to those that are currently available on machine.
            comPort.Items.Clear();
            comPort.Text = "";
            comPort.SelectedIndex = -1;

            comPort.Items.AddRange(new Serial().AvailableCOMPorts);
            comPort.SelectedText = fTest.comm.Config.ComPort;
            // FindStringExact ignores case and returns -1 when there is no match. In that case
            // nothing is selected and the user has to pick a port.
            int selectedComPort = comPort.FindStringExact(fTest.comm.Config.ComPort);
            if (selectedComPort >= 0)
            {
                comPort.SelectedIndex = selectedComPort;
            }

            // Save to device stays disabled until a successful Connect enables it.
            cmdOK.Enabled = false;
            logger.writeLog("Setup form shown end.");
        }

        /// <summary>
        /// Returns true when there are errors, not when the input is valid. It marks every failing
        /// control instead of stopping at the first one, so the user sees all problems at once.
        /// </summary>
        private bool checkInputError()
        {
            logger.writeLog("Checkinputerror.");
            bool hasError = false;

            errorProvider1.Clear();

            if (comPort.SelectedItem != null)
            {
                // Side effect: the selected port is written into the configuration even if a
                // setting row fails validation afterwards.
                fTest.comm.Config.ComPort = comPort.SelectedItem.ToString();
                logger.writeLog("Setup form: serial port selected:" + comPort.SelectedItem.ToString());
            }
            else
            {
                logger.writeLog("Setup form: serial port not selected, returning to input.");
                errorProvider1.SetError(comPort, @"Please select a COM port!");
                hasError = true;
            }

            for (int row = 0; row < settingTable.RowCount; row++)
            {

                // Relies on each row built by AddSettingsTableEntries having its input control in
                // column 1, with its FirmwareSetting attached through the extender.
                Control actControl = settingTable.GetControlFromPosition(1, row);
                FirmwareSetting actFirmwareSetting = extendFirmwareSetting1.GetFirmwareSetting(actControl);
                string actTokenName = actFirmwareSetting.Name;

                if (actControl is MaskedTextBox) {
                    if (String.IsNullOrEmpty((actControl as MaskedTextBox).Text))
                    {
                        logger.writeLog("Setup form: value not entered for " +actTokenName);
                        hasError = true;
                        errorProvider1.SetError(actControl, @"Please enter a value for " + actTokenName);
                    } else {
                        // Integer fields must parse and lie within IntMinimum to IntMaximum
                        // inclusive. With limits 0 and 500, "500" passes and "600" is marked out
                        // of range. Text such as "abc", or a number beyond Int32, makes Parse
                        // throw and is marked as not a valid integer.
                        if (actFirmwareSetting.ControlType == ControllerType.IntegerField) {
                            Int32 tryInt = 0;
                            try
                            {
                                tryInt = Int32.Parse((actControl as MaskedTextBox).Text);
                                if (tryInt < actFirmwareSetting.IntMinimum || tryInt > actFirmwareSetting.IntMaximum)
                                {
                                    logger.writeLog("Setup form: value "+tryInt.ToString()+" is outside of allowed (" + actFirmwareSetting.IntMinimum.ToString() + " - " + actFirmwareSetting.IntMaximum.ToString() + ") for " + actTokenName);
                                    hasError = true;
                                    errorProvider1.SetError(actControl, @"Value  " + tryInt.ToString() + " is outside of allowed (" + actFirmwareSetting.IntMinimum.ToString() + " - " + actFirmwareSetting.IntMaximum.ToString() + ") for " + actTokenName);
                                }
                            }
                            catch
                            {
                                logger.writeLog("Setup form: value is not a valid integer for " + actTokenName);
                                hasError = true;
                                errorProvider1.SetError(actControl, @"Please enter a valid integer value for " + actTokenName);

                            }
                        }
                    }
                }
                if (actControl is ComboBox) {
                    if ((actControl as ComboBox).SelectedItem == null)
                    {
                        logger.writeLog("Setup form: please select a value for " + actTokenName);
                        hasError = true;
                        errorProvider1.SetError(actControl, @"Please select a value for " + actTokenName);
                    }
                }
            }

            if (hasError) { logger.writeLog("Setup form: validation errors."); }
            return hasError;
        }

        /// <summary>
        /// Writes every row's value to the controller, one command at a time, over a freshly opened
        /// link. All inputs are disabled first, so nothing can change while values are being sent.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e) // OK button event handler
        {
            if (checkInputError())
            {
                logger.writeLog("Setup form: validation errors.");
                return;
            }

            //GUI stuff:
            cmdOK.Enabled = false;
            settingTable.Enabled = false;
            comPort.Enabled = false;
            bRefreshComPorts.Enabled = false;
            bTest.Enabled = false;
            newPreset.Enabled = false;
            cmdLoadPreset.Enabled = false;
            cmdSaveConfig.Enabled = false;
            tsStatusLabel.Text = "Validation OK, saving values.";
            logger.writeLog("Setup form: validation OK, saving values now.");
            //Setting values on controller

            try {
                

                fTest.comm.Config.ComPort = comPort.SelectedItem.ToString();
                
                try
                {

                    // setupInProgress is set before the link is dropped and raised again, so the
                    // new connection uses the port just written into the configuration.
                    fTest.comm.setupInProgress = true;
                    fTest.Link = false;
                    fTest.Link = true;


                    if (fTest.Link)
                    {
                        for (int row=0; row < settingTable.RowCount; row++) {

                            Control actControl = settingTable.GetControlFromPosition(1, row);
                            FirmwareSetting actFirmwareSetting = extendFirmwareSetting1.GetFirmwareSetting(actControl);
                            string actTokenName = actFirmwareSetting.Name;
                            logger.writeLog("Setup saves "+actTokenName +" value. Current value:" + fTest.comm.Config.settings[actTokenName]);
                            // gtg is cleared before each command, so only the reply to this
                            // setting ends the wait below.
                            fTest.comm.gtg = false;

                            
                            if (actControl is MaskedTextBox)
                            {
                                fTest.comm.SerialConnection.SendCommand(actFirmwareSetting.SetToken, (actControl as MaskedTextBox).Text);
                            }
                            if (actControl is ComboBox)
                            {
                                // Dropdowns send the item's position, not its text.
                                // LoadSettingValuesFromDevice maps positions back in the same way,
                                // so the order in which items were added from DropDownValues
                                // defines what each number means.
                                fTest.comm.SerialConnection.SendCommand(actFirmwareSetting.SetToken, (actControl as ComboBox).SelectedIndex);
                            }

                            System.Threading.Thread.Sleep(10);
                            long waitTimeout = 0;
                            int resends = 0;
                            // The loop ends when gtg turns true. Polling is every 20 ms, and once
                            // more than 1000 ms have passed (the 51st poll, 1020 ms) the link is
                            // dropped and reopened, the counter is reset and the same command is
                            // sent once more; a second timeout throws, and the catch below shows
                            // it. The UI thread is blocked for the whole wait.
                            while (!fTest.comm.gtg)
                            {
                                System.Threading.Thread.Sleep(20);
                                waitTimeout = waitTimeout + 20;
                                if (waitTimeout > 1000)
                                {
                                    if (++resends > 1) { throw new TimeoutException("no reply to " + actTokenName + " on " + fTest.comm.Config.ComPort); }
                                    fTest.Link = false;
                                    fTest.comm.gtg = false;
                                    waitTimeout = 0;
                                    fTest.Link = true;
                                    
                                    if (actControl is MaskedTextBox)
                                    {
                                        fTest.comm.SerialConnection.SendCommand(actFirmwareSetting.SetToken, (actControl as MaskedTextBox).Text);
                                    }
                                    if (actControl is ComboBox)
                                    {
                                        fTest.comm.SerialConnection.SendCommand(actFirmwareSetting.SetToken, (actControl as ComboBox).SelectedIndex);
                                    }
                                }
                            }
                            // Adds 10 ms after each reply before the next setting's command is
                            // sent.
                            System.Threading.Thread.Sleep(10);
                        }
                        logger.writeLog("Setup form: validation OK, values saved at selection.");
                        tsStatusLabel.Text = "Values saved to controller.";

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Exception occured while testing:" + ex.Message);
                }
                finally
                {
                    // Leaves gtg true whether the loop finished, timed out or threw. This is the
                    // same state that SetupDialogForm_FormClosing restores.
                    fTest.comm.gtg = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception occured while creating Focuser instance:" + ex.Message);
            }
        }



        /// <summary>
        /// The link is dropped before the focuser object is disposed. The form itself is disposed
        /// last.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e) // Cancel button event handler
        {
            
            logger.writeLog("Setup form: Close without choosing, with Cancel.");
            fTest.Link = false;
            fTest.Dispose();
            Dispose();
        }

        /// <summary>
        /// Opens the standards site through the shell's default handler. A Win32Exception is shown
        /// only for the one error code tested below, and any other code is ignored.
        /// </summary>
        private void BrowseToAscom(object sender, EventArgs e) // Click on ASCOM logo event handler
        {
            try
            {
                logger.writeLog("Setup form: ASCOM webpage open, clicked on ASCOM picture.");
                System.Diagnostics.Process.Start("http://ascom-standards.org/");
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (System.Exception other)
            {
                MessageBox.Show(other.Message);
            }
        }

        /// <summary>
        /// Runs before SetupDialogForm_Shown. It loads settings.json into savedConfigs and lists
        /// each preset name in the order the dictionary enumerates them. The list stays disabled
        /// until a successful Connect.
        /// </summary>
        private void SetupDialogForm_Load(object sender, EventArgs e)
        {
            logger.writeLog("Setup form: load complete.");
            try
            {
                LoadSetting(savedConfigs, "settings.json");
                //List add entries from settings
                if (savedConfigs.Count > 0)
                {
                    foreach (string key in savedConfigs.Keys)
                    {
                        savedPreset.Items.Add(key);
                    }
                }

            }
            catch (Exception exx)
            {
                logger.writeException("Settings load exception:", exx);
            }
        }

        /// <summary>
        /// Opens the selected port, asks the controller for its ID and its version, and then builds
        /// and fills the settings table. If no port is selected, SelectedItem.ToString throws and
        /// the outer catch shows the message box.
        /// </summary>
        private void bTest_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    // Any connection still open is closed first, and errors from that are ignored,
                    // so Connect can be pressed again on another port.
                    fTest.DisconnectFocuser();
                }
                catch { }
                logger.writeLog("Connect.");
                cmdOK.Enabled = false;
                tsStatusLabel.Text = "Connecting to MotorFocus...";
                fTest.comm.Config.ComPort = comPort.SelectedItem.ToString();
                fTest.Link = false;
                fTest.comm.setupInProgress = true;
                fTest.Link = true;
                try
                {
                    if (fTest.Link)
                    {
                        tsStatusLabel.Text = "Connected, reading parameters from MotorFocus...";
                        //device name request
                        logger.writeLog("Setup queries Controller type.");
                        // A controller answered earlier must not pass for one on this port.
                        fTest.comm.Config.DeviceID = fTest.comm.Config.DeviceVersion = null;
                        fTest.comm.gtg = false;
                        fTest.comm.SerialConnection.SendCommand("i");
                        long waitTimeout = 0;
                        int resends = 0;
                        // Worst case: about 1020 ms, then one resend on a reopened link, then
                        // about 1020 ms more before giving up, for roughly two seconds with the UI
                        // blocked.
                        while (!fTest.comm.gtg)
                        {
                            System.Threading.Thread.Sleep(20);
                            waitTimeout = waitTimeout + 20;
                            if (waitTimeout > 1000)
                            {
                                // One resend on a reopened link; unanswered again, nothing answers on this port.
                                if (++resends > 1) { break; }
                                fTest.comm.gtg = false;
                                fTest.Link = false;
                                waitTimeout = 0;
                                fTest.Link = true;
                                fTest.comm.SerialConnection.SendCommand("i");
                            }
                        }

                        //device version request
                        logger.writeLog("Setup queries Controller version string.");
                        // waitTimeout is not reset here. If the "i" reply came after 200 ms, the
                        // first resend of "v" happens once the total passes 1000, which is 41
                        // polls or 820 ms later.
                        fTest.comm.gtg = false;
                        resends = 0;
                        fTest.comm.SerialConnection.SendCommand("v");
                        while (!fTest.comm.gtg)
                        {
                            System.Threading.Thread.Sleep(20);
                            waitTimeout = waitTimeout + 20;
                            if (waitTimeout > 1000)
                            {
                                if (++resends > 1) { break; }
                                fTest.comm.gtg = false;
                                fTest.Link = false;
                                waitTimeout = 0;
                                fTest.Link = true;
                                fTest.comm.SerialConnection.SendCommand("v");
                            }
                        }
                        logger.writeLog("Setup static queries finished.");

                        // Success is judged only by both values being non-empty. Because both were
                        // reset to null before the queries, only values set during these two
                        // exchanges count.
                        if (String.IsNullOrEmpty( fTest.comm.Config.DeviceID) || String.IsNullOrEmpty( fTest.comm.Config.DeviceVersion))
                        {
                            tsStatusLabel.Text = "Could not connect to MotorFocus on this port.";
                        }
                        else
                        {
                            // The rows must exist before values can be read into them. The save
                            // and preset controls are enabled only after both steps finish without
                            // an exception.
                            AddSettingsTableEntries(fTest.comm.Config.DeviceID, fTest.comm.Config.DeviceVersion);
                            LoadSettingValuesFromDevice();
                            tsStatusLabel.Text = "Default parameters received";
                            cmdSaveConfig.Enabled = true;
                            cmdLoadPreset.Enabled = true;
                            newPreset.Enabled = true;
                            savedPreset.Enabled = true;
                            cmdOK.Enabled = true;
                        }
                    }
                    else
                    {
                        tsStatusLabel.Text = "Could not connect to MotorFocus on this port.";
                    }
                }
                catch (Exception ex)
                {
                    tsStatusLabel.Text = "Exception occured while testing:" + ex.Message;
                    logger.writeException("Setup panel Connect btn exception: ", ex);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception occured while creating Focuser instance:" + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the table for one controller ID and version. Column 0 holds the setting name,
        /// column 1 the input, and column 2 a label for preset values. Only IntegerField and
        /// DropDownList settings get an input. The table is hidden while it is rebuilt.
        /// </summary>
        private void AddSettingsTableEntries(string deviceName, string deviceVersion)
        {
            deviceSettings = allFirmwareSettings.getSettingsForController(deviceName, deviceVersion);
            settingTable.Visible = false;
            if (settingTable.RowCount > 0)
            {
                // This runs RowCount+1 times. The guard in the loop stops RowCount going below zero.
                // Afterwards the table has no rows, so the new entries start at row 0.
                for (int i = settingTable.RowCount; i >= 0; i--)
                {
                    settingTable.Controls.Remove(settingTable.GetControlFromPosition(2, i));
                    settingTable.Controls.Remove(settingTable.GetControlFromPosition(1, i));
                    settingTable.Controls.Remove(settingTable.GetControlFromPosition(0, i));

                    if (settingTable.RowCount > 0) { settingTable.RowCount = settingTable.RowCount - 1; }
                }
            }

            foreach (DictionaryEntry settingEntry in deviceSettings)
            {

                // Removing the last style before adding a new one keeps RowStyles at one entry.
                // The designer's single 1-pixel style is replaced by a 30-pixel style, and that
                // style applies to the first row.
                if (settingTable.RowStyles.Count > 0) { settingTable.RowStyles.RemoveAt(settingTable.RowStyles.Count - 1); }
                settingTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
                settingTable.RowCount = settingTable.RowCount + 1;

                Label labelEntry = new Label()
                {
                    Name = (settingEntry.Value as FirmwareSetting).Name,
                    Text = (settingEntry.Value as FirmwareSetting).Name,
                    Padding = new Padding(0, 7, 0, -10),
                    Width = 300
                };
                settingTable.Controls.Add(labelEntry, 0, settingTable.RowCount - 1);


                if ((settingEntry.Value as FirmwareSetting).ControlType == ControllerType.IntegerField)
                {
                    MaskedTextBox tbInput = new MaskedTextBox()
                    {
                        Name = "tb" + (settingEntry.Value as FirmwareSetting).Name,

                    };
                    // Attaching the FirmwareSetting to the input is what lets later handlers
                    // recover the setting's name, tokens and limits from column 1.
                    extendFirmwareSetting1.SetFirmwareSetting(tbInput, settingEntry.Value as FirmwareSetting);
                    settingTable.Controls.Add(tbInput, 1, settingTable.RowCount - 1);
                }

                if ((settingEntry.Value as FirmwareSetting).ControlType == ControllerType.DropDownList)
                {
                    ComboBox cbDropDown = new ComboBox();

                    cbDropDown.Name = "cb" + (settingEntry.Value as FirmwareSetting).Name;

                    foreach (DictionaryEntry dropDownEntry in (settingEntry.Value as FirmwareSetting).DropDownValues)
                    {
                        cbDropDown.Items.Add(dropDownEntry.Value.ToString());
                    }
                    // Requires at least one drop-down value. With none, setting index 0 throws and
                    // the rebuild stops partway.
                    cbDropDown.SelectedIndex = 0;

                    extendFirmwareSetting1.SetFirmwareSetting(cbDropDown, settingEntry.Value as FirmwareSetting);
                    settingTable.Controls.Add(cbDropDown, 1, settingTable.RowCount - 1);
                }

                // Starts empty. Choosing a preset, New... or Save preset fills it, and Use preset
                // copies it into column 1.
                Label labelEntry2 = new Label()
                {
                    Name = "ls" + (settingEntry.Value as FirmwareSetting).Name,
                    Enabled = false,
                    Padding = new Padding(50, 7, 0, 0)
                };
                settingTable.Controls.Add(labelEntry2, 2, settingTable.RowCount - 1);

            }
            settingTable.Visible = true;
            Refresh();
        }

        /// <summary>
        /// Queries each row's value from the controller and shows what comm.Config.settings holds
        /// for that setting's Name once the wait ends. It is called from bTest_Click's inner try,
        /// so any exception here ends up in the status label.
        /// </summary>
        private void LoadSettingValuesFromDevice()
        {
            for (int row = 0; row < settingTable.RowCount; row++)
            {
                Control actControl = settingTable.GetControlFromPosition(1, row);
                FirmwareSetting actFirmwareSetting = extendFirmwareSetting1.GetFirmwareSetting(actControl);
                string actTokenName = actFirmwareSetting.Name;

                logger.writeLog("Setup queries " + actTokenName + " value. Current value:" + fTest.comm.Config.settings[actTokenName]);
                fTest.comm.gtg = false;
                fTest.comm.SerialConnection.SendCommand(actFirmwareSetting.QueryToken);
                System.Threading.Thread.Sleep(10);
                long waitTimeout = 0;
                // Unlike the other wait loops, this one has no resend limit. It reopens the link
                // and resends the query every second or so until gtg turns true.
                while (!fTest.comm.gtg)
                {
                    System.Threading.Thread.Sleep(20);
                    waitTimeout = waitTimeout + 20;
                    if (waitTimeout > 1000)
                    {
                        fTest.Link = false;
                        fTest.comm.gtg = false;
                        waitTimeout = 0;
                        fTest.Link = true;
                        fTest.comm.SerialConnection.SendCommand(actFirmwareSetting.QueryToken);
                    }
                }
                System.Threading.Thread.Sleep(10);

                
                string outputString = fTest.comm.Config.settings[actTokenName];
                if (actControl is MaskedTextBox)
                {
                    (actControl as MaskedTextBox).Text = outputString;
                }
                if (actControl is ComboBox)
                {

                    // Mapping order: "false" or "0" selects index 0, "true" or "1" selects index
                    // 1, an exact item text selects that item, and anything else is parsed as an
                    // index. For example, "2" on a list with no item named "2" selects index 2.
                    // Text that does not parse, or an index out of range, throws.
                    if (outputString == "false" || outputString == "0")
                    {
                        (actControl as ComboBox).SelectedIndex = 0;
                    }
                    else if (outputString == "true" || outputString == "1")
                    {
                        (actControl as ComboBox).SelectedIndex = 1;
                    }
                    else if ((actControl as ComboBox).FindStringExact(outputString) >= 0)
                    {
                        (actControl as ComboBox).SelectedIndex = (actControl as ComboBox).FindStringExact(outputString);
                    }
                    else
                    {
                        (actControl as ComboBox).SelectedIndex = Int32.Parse(outputString);

                    }
                }
            }
        }

        /// <summary>
        /// Puts the shared comm state back the way normal driver use needs it: gtg true, setup mode
        /// off and the keep-alive timer running. Then it disposes the focuser. Every failure is
        /// swallowed so that closing still completes.
        /// </summary>
        private void SetupDialogForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                logger.writeLog("Form Closing.");
                fTest.comm.gtg = true;
                fTest.comm.setupInProgress = false;
                fTest.comm.keepAliveTimer.Start();
                fTest.Dispose();
                
            }
            catch { }
        }

        /// <summary>
        /// Stores the current input values under the selected preset name, shows them in column 2
        /// and rewrites the whole preset file. Nothing happens unless a preset is selected and
        /// validation passes.
        /// </summary>
        private void cmdSaveConfig_Click(object sender, EventArgs e)
        {
            logger.writeLog("SaveConfig.");
            if (checkInputError()) { return; }
            if (savedPreset.SelectedIndex >= 0)
            {
                //whatever the selection is, we are going to save present values to the presetname - load is a different button.
                //in this case we will need to keep the existing key (to not mess up list of keys) but overwrite value (for existing keys) or add new k/v pair (for non-existing keys)

                
                if (savedConfigs.ContainsKey(savedPreset.Text)) { savedConfigs.Remove(savedPreset.Text); }

                Dictionary<string, string> tmptemplate = new Dictionary<string, string>();

                for (int row = 0; row < settingTable.RowCount; row++)
                {
                    Control actControl = settingTable.GetControlFromPosition(1, row);
                    FirmwareSetting actFirmwareSetting = extendFirmwareSetting1.GetFirmwareSetting(actControl);

                    if (actControl is MaskedTextBox)
                    {
                        tmptemplate.Add(actFirmwareSetting.Name, (actControl as MaskedTextBox).Text);
                        settingTable.GetControlFromPosition(2, row).Text = (actControl as MaskedTextBox).Text;
                    }
                    if (actControl is ComboBox)
                    {
                        // Presets store the item text, while Save to device sends the index. Use
                        // preset matches this text against the list items. checkInputError has
                        // already made sure SelectedItem is not null.
                        tmptemplate.Add(actFirmwareSetting.Name, (actControl as ComboBox).SelectedItem.ToString());
                        settingTable.GetControlFromPosition(2, row).Text = (actControl as ComboBox).SelectedItem.ToString();
                    }
                }

                savedConfigs.Add(savedPreset.Text, tmptemplate);

                SaveSetting(savedConfigs, "settings.json");

                MessageBox.Show("Preset saved.");
            }
        }

        /// <summary>
        /// Adds the name from the preset dialog to the list and selects it, unless the list already
        /// has that name. In either case the current inputs are copied into column 2. The name
        /// reaches savedConfigs and the file only when Save preset is pressed.
        /// </summary>
        private void newPreset_Click(object sender, EventArgs e)
        {
            logger.writeLog("New Preset.");
            PresetDialog myPresetDialog = new PresetDialog();
            if (myPresetDialog.ShowDialog(this) == DialogResult.OK)
            {
                if (!savedPreset.Items.Contains(myPresetDialog.presetName.Text))
                {
                    savedPreset.Items.Add(myPresetDialog.presetName.Text);
                    if (savedPreset.Items.Contains(myPresetDialog.presetName.Text))
                    {
                        // This selection raises savedPreset_SelectedIndexChanged. That handler
                        // leaves column 2 alone, because savedConfigs does not have the new name
                        // yet.
                        savedPreset.SelectedIndex = savedPreset.FindStringExact(myPresetDialog.presetName.Text);
                    }
                }

                for (int row = 0; row < settingTable.RowCount; row++)
                {
                    Control actControl = settingTable.GetControlFromPosition(1, row);
                    Control actControlCurrValue = settingTable.GetControlFromPosition(2, row);

                    if (actControl is MaskedTextBox)
                    {
                        actControlCurrValue.Text = (actControl as MaskedTextBox).Text;
                    }
                    if (actControl is ComboBox)
                    {
                        actControlCurrValue.Text = (actControl as ComboBox).SelectedItem.ToString();
                    }
                }

            }
            try { myPresetDialog.Dispose(); } catch { }
        }

        /// <summary>
        /// Copies the column 2 preset values into the column 1 inputs. Nothing is sent to the
        /// controller until Save to device is pressed. Each row's errors are logged and do not stop
        /// the other rows.
        /// </summary>
        private void cmdLoadPreset_Click(object sender, EventArgs e)
        {
            logger.writeLog("Load preset.");
            for (int row = 0; row < settingTable.RowCount; row++)
            {
                try
                {
                    Control actControl = settingTable.GetControlFromPosition(1, row);
                    Control actControlCurrValue = settingTable.GetControlFromPosition(2, row);

                    if (actControl is MaskedTextBox)
                    {
                        (actControl as MaskedTextBox).Text = actControlCurrValue.Text;
                    }
                    if (actControl is ComboBox)
                    {
                        // Text that matches no item leaves the current choice in place. Column 2
                        // is then rewritten with that choice, so it shows what will actually be
                        // used.
                        if ((actControl as ComboBox).Items.Contains(actControlCurrValue.Text))
                        {
                            (actControl as ComboBox).SelectedIndex = (actControl as ComboBox).FindStringExact(actControlCurrValue.Text);
                        }
                        actControlCurrValue.Text = (actControl as ComboBox).SelectedItem.ToString();
                    }
                }
                catch (Exception exx)
                {
                    logger.writeException("Settings load exception:", exx);
                }
            } 
        }

        /// <summary>
        /// Shows the chosen preset's values in column 2, looked up by each row's setting name. A
        /// setting that the preset lacks throws a lookup error for that row only, and that row
        /// keeps its old text.
        /// </summary>
        private void savedPreset_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (savedConfigs.ContainsKey(savedPreset.Text))
                {
                    for (int row = 0; row < settingTable.RowCount; row++)
                    {
                        try
                        {
                            Control actControl = settingTable.GetControlFromPosition(1, row);
                            Control currControl = settingTable.GetControlFromPosition(2, row);
                            FirmwareSetting actFirmwareSetting = extendFirmwareSetting1.GetFirmwareSetting(actControl);

                            currControl.Text = savedConfigs[savedPreset.Text][actFirmwareSetting.Name];
                        } catch(Exception exx)
                        {
                            logger.writeException("Settings load exception:", exx);
                        }
                    }
                } 



            } catch(Exception exxx)
            {
                logger.writeException("Settings load exception:", exxx);
            }
        }

        /// <summary>
        /// Reloads the port list. If the stored port is missing, it falls back to the first
        /// available port. With no ports at all, nothing is selected.
        /// </summary>
        private void bRefreshComPorts_Click_1(object sender, EventArgs e)
        {
            logger.writeLog("RefreshComPorts.");
            // Set the list of com ports to those that are currently available on machine.
            comPort.Items.Clear();
            comPort.Text = "";
            comPort.SelectedIndex = -1;

            comPort.Items.AddRange(new Serial().AvailableCOMPorts);
            int selectedComPort = comPort.FindStringExact(fTest.comm.Config.ComPort);
            if (selectedComPort >= 0)
            {
                comPort.SelectedIndex = selectedComPort;
            }
            else
            {
                if (comPort.Items.Count > 0)
                {
                    comPort.SelectedIndex = 0;
                }
            }

            Refresh();
        }

        /// <summary>
        /// Keeps focus on the box that raised Leave while checkInputError reports any error
        /// anywhere on the form, the port selection included.
        /// </summary>
        private void tbBacklash_Leave(object sender, EventArgs e)
        {
            if (checkInputError())
            {
                (sender as MaskedTextBox).Focus();
            }
        }

        private void comPort_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comPort_MouseDown(object sender, MouseEventArgs e)
        {
        }

    }
}
