/*
 * xUnit tests open the setup dialog, drive its controls by name as a user would, and read the
 * results from its status label, error provider, private fields and any modal window it opens. The
 * constructor gives each test a freshly shown dialog, and Dispose closes whichever dialog the test
 * left open. The tests share the controller port, the configured-port file and the presets file,
 * so they run one at a time. The helpers find controls anywhere in the dialog, connect by
 * selecting the port and clicking Test, and answer modal windows from a timer. The last test
 * checks the firmware table directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ASCOM.MotorFocus
{
    // Drives the dialog as a user would, against the controller stand-in on $CONTROLLER_PORT.
    public class SetupDialogTests : IDisposable
    {
        /// <summary>
        /// Read once for every test; connect selects this port.
        /// </summary>
        static readonly string port = Environment.GetEnvironmentVariable("CONTROLLER_PORT");
        SetupDialogForm form;

        public SetupDialogTests()
        {
            form = open();
        }

        public void Dispose()
        {
            form.Close();
        }

        SetupDialogForm open()
        {
            SetupDialogForm dialog = new SetupDialogForm();
            dialog.Show();
            // Show returns at once, so pending messages are processed here; this lets the dialog's
            // load and shown handlers run before a test reads its controls.
            Application.DoEvents();
            return dialog;
        }

        T find<T>(string name) where T : Control
        {
            // Find searches nested containers too, and Single throws on a missing or duplicated
            // name, so a renamed control fails the test loudly.
            return (T)form.Controls.Find(name, true).Single();
        }

        string status()
        {
            // Status strip items are not Controls, so the label is reached through the strip's
            // Items by name.
            return find<StatusStrip>("statusStrip1").Items["tsStatusLabel"].Text;
        }

        void connect()
        {
            find<ComboBox>("comPort").SelectedItem = port;
            // Assertions read results straight after the click, so they rely on the exchange with
            // the controller having finished when PerformClick returns.
            find<Button>("bTest").PerformClick();
        }

        object privateOf(string field)
        {
            // If no field has this name, GetField returns null and the call throws
            // NullReferenceException.
            return typeof(SetupDialogForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        // Does action; the modal window that it opens is handed to answer, then closed.
        Form whileModal(Action action, Action<Form> answer = null)
        {
            Form modal = null;
            // A WinForms timer ticks on the UI thread, so the modal window's own message loop runs
            // the Tick while action is still blocked inside it.
            Timer timer = new Timer() { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // The most recent visible window other than the dialog is taken as the modal one.
                modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != form && f.Visible);
                if (modal != null)
                {
                    // Stopped before answering so that a later tick cannot close another window
                    // while answer runs.
                    timer.Stop();
                    answer?.Invoke(modal);
                    // Closing ends the modal loop, which lets action return.
                    modal.Close();
                }
            };
            timer.Start();
            action();
            timer.Dispose();
            // Null when no modal window appeared before action returned.
            return modal;
        }

        static string messageOf(Form messageBox)
        {
            // The message box is found as an open Form, and its text is read from the non-public
            // field of that name.
            return (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(messageBox);
        }

        static string presetsFile()
        {
            // The log files are searched for in the same per-user folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Belrorel MotorFocus", "settings.json");
        }

        [Fact]
        public void Open_listsPortsPreselectsTheConfiguredOneAndPresets_andLogsToItsOwnFile()
        {
            connect();
            // Connecting stores the selected port as the configured one, which the reopened dialog
            // must preselect.
            form.Close();
            // Written before reopening, so the dialog reads this preset as it opens.
            File.WriteAllText(presetsFile(), "{\"night\":{\"Backlash\":\"7\"}}");
            string[] logsBefore = Directory.GetFiles(Path.GetDirectoryName(presetsFile()), "ObtaToSetup_*.log");
            System.Threading.Thread.Sleep(1000);
            form = open();
            Assert.Contains(port, find<ComboBox>("comPort").Items.Cast<string>());
            Assert.Equal(port, find<ComboBox>("comPort").SelectedItem);
            Assert.Equal(new[] { "night" }, find<ComboBox>("savedPreset").Items.Cast<string>());
            // Except leaves only the logs created by the reopened dialog, and Single fails unless
            // there is exactly one.
            string log = Directory.GetFiles(Path.GetDirectoryName(presetsFile()), "ObtaToSetup_*.log").Except(logsBefore).Single();
            Assert.Contains("Setup form shown end.", File.ReadAllText(log));
        }

        [Fact]
        public void RefreshPorts_selectsTheFirstPortWhenTheConfiguredOneIsGone()
        {
            form.Close();
            // Persists a path that is not among the listed ports, so the reopened dialog finds its
            // configured port missing.
            new Config().ComPort = "/dev/ttyUSBgone";
            form = open();
            Assert.Null(find<ComboBox>("comPort").SelectedItem);
            find<Button>("bRefreshComPorts").PerformClick();
            // Index 0 needs at least one listed port, here the controller's.
            Assert.Equal(0, find<ComboBox>("comPort").SelectedIndex);
        }

        [Fact]
        public void Connect_readsTheControllersSettingsIntoTheTable()
        {
            connect();
            Assert.Equal("Default parameters received", status());
            // No test saves another MaxSpeed or StepMode, so these are the values the controller
            // itself reports.
            Assert.Equal("50", find<MaskedTextBox>("tbMaxSpeed").Text);
            Assert.Equal("half", find<ComboBox>("cbStepMode").Text);
            Assert.True(find<Button>("cmdOK").Enabled);
        }

        [Fact]
        public void ConnectAndSave_onAPortWhereNothingAnswers_giveUp_evenAfterTheControllerAnswered()
        {
            // A pseudo-terminal with nothing on its other end: a port where no controller answers.
            // It goes away after a minute, so that a dialog waiting forever fails instead of stalling.
            string silentPort = "/dev/ttyUSBsilent";
            Process silent = Process.Start("python3", "-c \"import os, pty, sys, time; m, s = pty.openpty(); os.symlink(os.ttyname(s), sys.argv[1]); time.sleep(60)\" " + silentPort);
            try
            {
                // Waits for the symlink, so the port exists before it is listed and selected.
                while (!File.Exists(silentPort)) { System.Threading.Thread.Sleep(100); }
                // A successful connect comes first, so the check shows that a later failure
                // overrides it.
                connect();
                // Refresh brings the new path into the list so that it can be selected.
                find<Button>("bRefreshComPorts").PerformClick();
                find<ComboBox>("comPort").SelectedItem = silentPort;
                find<Button>("bTest").PerformClick();
                Assert.Equal("Could not connect to MotorFocus on this port.", status());
                Assert.False(find<Button>("cmdOK").Enabled);

                connect();
                find<ComboBox>("comPort").SelectedItem = silentPort;
                // The port is changed without testing it, so OK has to talk to the silent port and
                // fail there.
                Form messageBox = whileModal(() => find<Button>("cmdOK").PerformClick());
                Assert.StartsWith("Exception occured while testing:", messageOf(messageBox));
                Assert.NotEqual("Values saved to controller.", status());
            }
            finally
            {
                // The symlink and the process are removed even when an assertion fails; the
                // process may already have ended after its minute.
                File.Delete(silentPort);
                if (!silent.HasExited) { silent.Kill(); }
            }
        }

        [Fact]
        public void Connect_withNoPortSelected_showsTheMessage()
        {
            find<ComboBox>("comPort").SelectedIndex = -1;
            Form messageBox = whileModal(() => find<Button>("bTest").PerformClick());
            Assert.StartsWith("Exception occured while creating Focuser instance:", messageOf(messageBox));
            Assert.False(find<Button>("cmdOK").Enabled);
        }

        [Fact]
        public void Validation_marksEveryBadValue_fromTheFirstRow_andSendsNothing()
        {
            connect();
            find<MaskedTextBox>("tbBacklash").Text = "256";
            // An empty field gets its own message, apart from the range and integer checks.
            find<MaskedTextBox>("tbMaxPosition").Text = "";
            find<MaskedTextBox>("tbMaxSpeed").Text = "fast";
            find<ComboBox>("comPort").SelectedIndex = -1;
            // One click marks every bad value, not only the first one found.
            find<Button>("cmdOK").PerformClick();
            ErrorProvider errors = (ErrorProvider)privateOf("errorProvider1");
            Assert.Equal("Please select a COM port!", errors.GetError(find<ComboBox>("comPort")));
            Assert.Equal("Value  256 is outside of allowed (0 - 255) for Backlash", errors.GetError(find<MaskedTextBox>("tbBacklash")));
            Assert.Equal("Please enter a value for MaxPosition", errors.GetError(find<MaskedTextBox>("tbMaxPosition")));
            Assert.Equal("Please enter a valid integer value for MaxSpeed", errors.GetError(find<MaskedTextBox>("tbMaxSpeed")));
            // The status still shows the connect message, so nothing was sent.
            Assert.Equal("Default parameters received", status());
        }

        [Fact]
        public void SaveToDevice_sendsTheValues_whichComeBackOnTheNextConnect()
        {
            connect();
            // Always yields 1 to 200, inside 0 to 255 and different from the current value: 7
            // gives 8, 199 gives 200, 255 gives 56.
            int backlash = int.Parse(find<MaskedTextBox>("tbBacklash").Text) % 200 + 1;
            // Flips between positions 0 and 1, that is "false" and "true".
            int reverse = 1 - find<ComboBox>("cbReverse").SelectedIndex;
            find<MaskedTextBox>("tbBacklash").Text = backlash.ToString();
            find<ComboBox>("cbReverse").SelectedIndex = reverse;
            find<Button>("cmdOK").PerformClick();
            Assert.Equal("Values saved to controller.", status());
            form.Close();
            form = open();
            // A new dialog and a fresh connect, so the values come back from the controller and
            // not from the editors.
            connect();
            Assert.Equal(backlash.ToString(), find<MaskedTextBox>("tbBacklash").Text);
            Assert.Equal(reverse, find<ComboBox>("cbReverse").SelectedIndex);
        }

        [Fact]
        public void NewPreset_showsTheCurrentValues_andSavePresetWritesThem()
        {
            // Deleted so that the new preset is the only one in the file.
            File.Delete(presetsFile());
            connect();
            whileModal(() => find<Button>("newPreset").PerformClick(), dialog =>
            {
                ((PresetDialog)dialog).presetName.Text = "day";
                ((PresetDialog)dialog).AcceptButton.PerformClick();
            });
            Assert.Equal("day", find<ComboBox>("savedPreset").SelectedItem);
            Assert.Equal(find<MaskedTextBox>("tbMaxSpeed").Text, find<Label>("lsMaxSpeed").Text);
            // The labels show the preset's values, taken from the current editors.
            Assert.Equal("half", find<Label>("lsStepMode").Text);

            Form messageBox = whileModal(() => find<Button>("cmdSaveConfig").PerformClick());
            Assert.Equal("Preset saved.", messageOf(messageBox));
            Assert.Contains("\"day\":{", File.ReadAllText(presetsFile()));
            // List settings are stored as their text, not as their position.
            Assert.Contains("\"StepMode\":\"half\"", File.ReadAllText(presetsFile()));
        }

        [Fact]
        public void ChoosingAPreset_showsItsValues_andUsePresetPutsThemInTheEditors()
        {
            File.WriteAllText(presetsFile(), "{\"night\":{\"Backlash\":\"7\",\"MaxPosition\":\"900\",\"MaxSpeed\":\"9\",\"Reverse\":\"true\",\"StepMode\":\"quarter\"}}");
            form.Close();
            // Reopened so that the dialog loads the preset just written.
            form = open();
            connect();
            find<ComboBox>("savedPreset").SelectedItem = "night";
            Assert.Equal("7", find<Label>("lsBacklash").Text);
            Assert.Equal("quarter", find<Label>("lsStepMode").Text);
            // Choosing a preset fills only the labels; the editor keeps the controller's value.
            Assert.Equal("half", find<ComboBox>("cbStepMode").Text);

            find<Button>("cmdLoadPreset").PerformClick();
            Assert.Equal("7", find<MaskedTextBox>("tbBacklash").Text);
            // "quarter" is position 2 of StepMode and "true" is position 1 of Reverse.
            Assert.Equal(2, find<ComboBox>("cbStepMode").SelectedIndex);
            Assert.Equal(1, find<ComboBox>("cbReverse").SelectedIndex);
        }

        [Fact]
        public void CancelAndClosing_dropTheLink()
        {
            connect();
            // Taken before Cancel, because the dialog is disposed afterwards.
            Focuser focuser = (Focuser)privateOf("fTest");
            find<Button>("cmdCancel").PerformClick();
            Assert.True(form.IsDisposed);
            Assert.False(focuser.Link);

            form = open();
            connect();
            focuser = (Focuser)privateOf("fTest");
            form.Close();
            Assert.False(focuser.Link);
            // Closing also clears setupInProgress on the comm, which the keep-alive timer checks.
            Assert.False(focuser.comm.setupInProgress);
        }

        [Fact]
        public void AscomLogo_withNoBrowser_showsTheMessage()
        {
            PictureBox logo = find<PictureBox>("picASCOM");
            // PictureBox has no PerformClick, so the protected OnClick is invoked through
            // reflection to raise Click.
            Form messageBox = whileModal(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(logo, new object[] { EventArgs.Empty }));
            Assert.NotEmpty(messageOf(messageBox));
        }

        [Fact]
        public void FirmwareTable_dependsOnTheControllerAndItsVersion()
        {
            AllFirmwareSettings table = new AllFirmwareSettings();
            // Version "3.0" has major version 3, so MaxPosition is included; the SortedList gives
            // the keys in alphabetical order.
            Assert.Equal(new[] { "Backlash", "MaxPosition", "MaxSpeed", "Reverse", "StepMode" }, table.getSettingsForController("MotorFocus", "3.0").Keys.Cast<string>());
            // Major version 2 is below 3, so there is no travel limit.
            Assert.DoesNotContain("MaxPosition", table.getSettingsForController("MotorFocus", "2.4").Keys.Cast<string>());
            // A controller ID other than MotorFocus gets an empty table.
            Assert.Empty(table.getSettingsForController("OtherFocus", "3.0"));
        }
    }
}
