using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Timers;

namespace ASCOM.MotorFocus
{
    /// <summary>
    /// The controller's state as the last replies left it.
    /// </summary>
    public class Config
    {
        static readonly string comPortFile = Path.Combine(Logger.folder, "comport.txt");
        string comPort = File.Exists(comPortFile) ? File.ReadAllText(comPortFile) : "";

        public string DeviceID;
        public string DeviceVersion;
        // Reads null for a setting that no reply has given yet.
        public StringDictionary settings = new StringDictionary();

        /// <summary>
        /// Kept across runs in the per-user folder.
        /// </summary>
        public string ComPort
        {
            get { return comPort; }
            set
            {
                comPort = value;
                Directory.CreateDirectory(Logger.folder);
                File.WriteAllText(comPortFile, value);
            }
        }
    }

    /// <summary>
    /// One command at a time: the reply to the last token sent is stored, then gtg turns true.
    /// </summary>
    public class Comm
    {
        public Config Config = new Config();
        // Null while not linked.
        public SerialConnection SerialConnection;
        public volatile bool gtg;
        public volatile bool setupInProgress;
        public Timer keepAliveTimer = new Timer(5000);
        internal volatile string lastToken;
        AllFirmwareSettings allFirmwareSettings = new AllFirmwareSettings();

        public Comm()
        {
            keepAliveTimer.Elapsed += keepAlive;
            keepAliveTimer.Start();
        }

        void keepAlive(object sender, ElapsedEventArgs e)
        {
            SerialConnection connection = SerialConnection;
            if (connection != null && !setupInProgress)
            {
                connection.SendCommand("i");
            }
        }

        internal void storeReply(string reply)
        {
            if (lastToken == "i")
            {
                Config.DeviceID = reply;
            }
            else if (lastToken == "v")
            {
                Config.DeviceVersion = reply;
            }
            else
            {
                foreach (DictionaryEntry settingEntry in allFirmwareSettings.getSettingsForController(Config.DeviceID, Config.DeviceVersion))
                {
                    FirmwareSetting setting = settingEntry.Value as FirmwareSetting;
                    if (setting.QueryToken == lastToken || setting.SetToken == lastToken)
                    {
                        Config.settings[setting.Name] = reply;
                    }
                }
            }
            gtg = true;
        }
    }
}
