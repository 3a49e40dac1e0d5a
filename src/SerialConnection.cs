using System;
using System.IO.Ports;
using System.Threading;

namespace ASCOM.MotorFocus
{
    /// <summary>
    /// The open port: 9600 baud 8N1, ASCII lines ending in "\n". Replies are read on a
    /// background thread and handed to the comm.
    /// </summary>
    public class SerialConnection
    {
        Comm comm;
        SerialPort port;
        Thread reader;
        volatile bool closing;

        public SerialConnection(Comm owner)
        {
            comm = owner;
            port = new SerialPort(comm.Config.ComPort, 9600, Parity.None, 8, StopBits.One) { NewLine = "\n", ReadTimeout = 200 };
            port.Open();
            reader = new Thread(readReplies) { IsBackground = true };
            reader.Start();
        }

        void readReplies()
        {
            while (!closing)
            {
                try
                {
                    comm.storeReply(port.ReadLine().TrimEnd('\r'));
                }
                catch (TimeoutException) { }
                catch (Exception)
                {
                    return;
                }
            }
        }

        public void SendCommand(string token)
        {
            send(token, token);
        }

        public void SendCommand(string token, string value)
        {
            send(token, token + " " + value);
        }

        public void SendCommand(string token, int value)
        {
            SendCommand(token, value.ToString());
        }

        // The comm stores the reply under the token sent last.
        void send(string token, string command)
        {
            lock (port)
            {
                comm.lastToken = token;
                port.WriteLine(command);
            }
        }

        // The reader stops before the port closes: a read still waiting on the closed port's
        // descriptor would take the replies of the next port opened under the same number.
        public void Close()
        {
            closing = true;
            reader.Join();
            port.Close();
        }
    }
}
