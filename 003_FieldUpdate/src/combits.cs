/*
 * Finds the serial port name of a USB device in the Windows registry and opens a SerialPort on it
 * with fixed line settings. getcommport produces the port name that initialiseComm expects, and
 * both report failure by returning "" or 0 instead of throwing.
 */
using System;
using Microsoft.Win32;
using System.Management;
using System.IO.Ports;

namespace FieldUpdate
{
    class combits
    {
        public static string getcommport(int devicein)
        {
            try
            {
                // Reads the enumeration key of one fixed USB vendor and product id; if the key is
                // missing, OpenSubKey returns null and the catch returns "".
                string[] names = Registry.LocalMachine.OpenSubKey(
                    @"SYSTEM\CurrentControlSet\Enum\USB\VID_1B45&PID_1012", false).GetSubKeyNames();

                if (names[0] != null && names[0] != "")
                {
                    // The first instance name loses its last character, and devicein is appended
                    // in its place, for example "ABC0" with devicein 1 becomes "ABC1".
                    string numstring = names[0].Substring(0, names[0].Length - 1);
                    return Registry.LocalMachine.OpenSubKey(
                        @"SYSTEM\CurrentControlSet\Enum\USB\VID_1B45&PID_1012\" + numstring + devicein + @"\Device Parameters", false).GetValue("PortName").ToString();

                }
                else
                {
                    return "";
                }
            }
            catch 
            {
                return "";
            }

        }

        /// <summary>
        /// Returns 1 when the port ends up open and 0 otherwise.
        /// </summary>
        public static int initialiseComm(string commport, SerialPort sport)
        {
            try
            {
                if (sport.IsOpen) 
				{
                    sport.Close();
                }
            }
            catch
            {
                return 0;
            }

            try
            {
                // Sets 115200 baud, 8 data bits, no parity, one stop bit and no handshake, with
                // DTR on and RTS off.
                sport.PortName = commport;
                sport.BaudRate = 115200;
                sport.Parity = Parity.None;
                sport.DataBits = 8;
                sport.StopBits = StopBits.One;
                sport.Handshake = Handshake.None;
                sport.ParityReplace = 0;
                sport.ReceivedBytesThreshold = 1;
                sport.DiscardNull = true;
                sport.RtsEnable = false;
                sport.DtrEnable = true;
                sport.ReadBufferSize = 1024;
                sport.WriteBufferSize = 1024;

                try
                {
                    sport.Open();
                    GC.SuppressFinalize(sport.BaseStream);
                }
                catch
                {
                    // If Open throws but the port still reports open, the method counts it as
                    // success.
                    if (!sport.IsOpen)
                    {
                        return 0;
                    }
                }
                    

                return 1;
            }
            catch
            {
                return 0;
            }

        }


    }
}
