using System;

namespace ASCOM.MotorFocus
{
    /// <summary>
    /// The driver's focuser object, as far as the setup dialog uses it: the link to the
    /// controller on Config.ComPort.
    /// </summary>
    public class Focuser
    {
        public Comm comm = new Comm();

        public Focuser(bool fromSetup)
        {
            // Opened from setup: the dialog drives the port, so the keep-alive stays quiet.
            comm.setupInProgress = fromSetup;
        }

        /// <summary>
        /// True while the port is open. Setting it true opens Config.ComPort; a port that can't
        /// be opened leaves it false.
        /// </summary>
        public bool Link
        {
            get { return comm.SerialConnection != null; }
            set
            {
                if (value && comm.SerialConnection == null)
                {
                    try
                    {
                        comm.SerialConnection = new SerialConnection(comm);
                    }
                    catch (Exception) { }
                }
                if (!value && comm.SerialConnection != null)
                {
                    comm.SerialConnection.Close();
                    comm.SerialConnection = null;
                }
            }
        }

        public void DisconnectFocuser()
        {
            Link = false;
        }

        public void Dispose()
        {
            Link = false;
            comm.keepAliveTimer.Dispose();
        }
    }
}
