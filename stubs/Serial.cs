// Stand-in for ASCOM.Utilities.Serial of the ASCOM Platform, which no registry serves:
// only the member that the setup dialog calls, listing this machine's serial ports.
using System;
using System.IO.Ports;

namespace ASCOM.Utilities
{
    public class Serial
    {
        public string[] AvailableCOMPorts
        {
            get
            {
                string[] ports = SerialPort.GetPortNames();
                Array.Sort(ports);
                return ports;
            }
        }
    }
}
