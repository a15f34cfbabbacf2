/*
 * Drives a serial link to a sensor. It opens the port and waits out a fixed five-second window in
 * which the sensor's "#CT" greeting is answered and its MAC and version are requested. After that
 * it exchanges single text commands and replies. A state enum, shared by the caller's thread, the
 * port's DataReceived handler and the timer callbacks, sequences everything: the handshake moves
 * it from CONNECT to IDLE, each command sets COMMANDSENT, and then either a line-terminated reply
 * (PROCESSREPLY) or the timeout (COMMSERROR) ends the wait. Commands are written only from IDLE,
 * so initialisePort must finish the handshake first.
 */
using System;
using System.Linq;
using System.IO.Ports;
#pragma warning disable 612

namespace WiFi_TH
{
   class WiFiSensorComms : IDisposable
   {
      #region Private Variables
      /// <summary>
      /// The handlers advance the state with ++, so the declared order matters: CONNECT to
      /// CONNECTED, CONNECTED to IDLE, COMMANDSENT to PROCESSREPLY. As the first member, CONNECT is
      /// also the starting state.
      /// </summary>
      private enum CommsState
      {
         WIFISERIAL_CONNECT,
         WIFISERIAL_CONNECTED,
         WIFISERIAL_IDLE,
         WIFISERIAL_COMMANDSENT,
         WIFISERIAL_PROCESSREPLY,
         WIFISERIAL_COMMSERROR


      }

      private System.Timers.Timer timer1;
      private System.Timers.Timer checktimer;
      private SerialPort sPort;
      private CommsState WiFiSerialCommsState;
      /// <summary>
      /// During a command this collects the reply chunk by chunk; in other states each new chunk
      /// replaces it.
      /// </summary>
      private string dataReceived;
      private bool m_sensorConnected;
      /// <summary>
      /// Set only by the check timer, and that ends the wait loop in initialisePort.
      /// </summary>
      private bool m_checkedSensor;
      private string m_macAddress;
      private string m_versionString;
      private Action<string> guiCallBack;
      #endregion
      #region Public Stuff
      public string MACAddress{
         get { return m_macAddress; }
      }
      public bool sensorConnected{
         get { return m_sensorConnected; }
         set { m_sensorConnected = value; }
      }
      #endregion
      #region Public Methods
      /// <summary>
      /// Closes the port if the object is collected without Dispose, and swallows any exception
      /// from closing.
      /// </summary>
      ~WiFiSensorComms()
      {
         try
         {
            if(sPort != null)
            {
               if(sPort.IsOpen)
               {
                  sPort.Close();
               }
            }
         }
         catch
         {
         }
      }
      #endregion

      public WiFiSensorComms(Action<string> callback)
      {
         this.guiCallBack = callback;
      }
      /// <summary>
      /// Returns true only if the handshake finished within the five-second check window. An
      /// exception, such as from opening an unknown port name, is written to the console and gives
      /// false.
      /// </summary>
      public bool initialisePort(string portName)
      {
         bool bConnected = false;
         try
         {
            sPort = new SerialPort(portName);
            sPort.BaudRate = Convert.ToInt32(115200);
            sPort.Handshake = Handshake.None;
            sPort.Parity = Parity.None;
            sPort.DataBits = 8;
            sPort.StopBits = StopBits.One;
            sPort.ReadTimeout = 2000;
            sPort.WriteTimeout = 500;
            sPort.ReceivedBytesThreshold = 3;   // set it too high and it doesn't raise an event.
                                                // Set it low though and the timer goes off before it's all arrived.
            sPort.DiscardNull = true;
            sPort.RtsEnable = true;             // Use hardware if you've got it.
            sPort.DtrEnable = true;
            sPort.ReadBufferSize = 1024;
            sPort.WriteBufferSize = 1024;
            sPort.NewLine = "\r\n";
            sPort.Open();
            if(!sPort.IsOpen)
            {
               System.Windows.Forms.MessageBox.Show("Serial port failed to open");
            }

            sPort.DataReceived += new SerialDataReceivedEventHandler(sPort_DataReceived);

            checktimer = new System.Timers.Timer(5000);
            checktimer.Elapsed += new System.Timers.ElapsedEventHandler(checktimerTick);
            checktimer.Enabled = true;
            // Pumps Windows messages while the handshake runs on the port's event thread, and
            // always lasts the full five seconds even if the sensor answered sooner.
            while(!m_checkedSensor)
            {
               System.Windows.Forms.Application.DoEvents();
            }
            checktimer.Enabled = false;
            // No interval is set and it is not started here; writeToPort replaces it for each
            // command.
            timer1 = new System.Timers.Timer();
            timer1.Elapsed += new System.Timers.ElapsedEventHandler(timerTick);
            bConnected = m_sensorConnected;
         }
         catch(Exception e)
         {
            Console.WriteLine("Initialise Error - " + e.Message);
         }
         return bConnected;
      }

      public static string[] getPortList()
      {
         return System.IO.Ports.SerialPort.GetPortNames();
      }

      /// <summary>
      /// Blocks the caller, yielding with Sleep(0), until the receive handler or the timeout moves
      /// the state off COMMANDSENT. Returns the raw reply with its line ending, or "" on timeout or
      /// when the write was refused because the state was not IDLE.
      /// </summary>
      public string sendReceiveCommand(string command)
      {
         string returnval = "";
         if(writeToPort(command, 1000))
         {
            while(WiFiSerialCommsState == CommsState.WIFISERIAL_COMMANDSENT)
            {
               System.Threading.Thread.Sleep(0);
            }
            if(WiFiSerialCommsState == CommsState.WIFISERIAL_PROCESSREPLY)
            {
               returnval = dataReceived;
            }
         }

         // The state is reset here in every case, so the next command can still be sent after a
         // timeout.
         WiFiSerialCommsState = CommsState.WIFISERIAL_IDLE;
         return returnval;
      }

      public byte getProductID()
      {
         // Takes the fourth comma field of the version reply, skips its first character, and reads
         // the next four hex digits as two bytes, returning the first. For example, the field "
         // 0A1B" gives 0x0A. Throws if no version string was stored or the field is too short.
         return ((StringToByteArrayFastest(m_versionString.Split(',')[3].Substring(1,4))))[0];
      }

      public string readSensorName()
      {
         string[] sBits;
         string name;
         string reply;
         reply = sendReceiveCommand("#SG");
         sBits = reply.Split(',');
         // An empty reply splits into one empty field, so the name is "".
         if(sBits[0].Contains("#SG:1"))
         {
            // The name is the first field after its first six characters; if the reply has no
            // comma, its line ending stays in the name.
            name = sBits[0].Substring(6);
         }
         else
         {
            name = "";
         }
         return name;
      }
      

      public byte[] readFlash(uint address, uint length)
      {
         byte[] readdata = null;
         string command;
         string reply;

         // For example, address 0x1000 and length 16 give "#RF=00001000,0010".
         command = "#RF=" + address.ToString("X8") + "," + length.ToString("X4") + "\r\n";
         reply = sendReceiveCommand(command);

         // Any other reply, including "" after a timeout, leaves the result null.
         if(reply.StartsWith("#RF:1:", StringComparison.Ordinal))
         {
            string[] sBits = reply.Split(',');
            string hexString = sBits[2].Trim(new char[] { '\r', '\n' });
            {
               readdata = StringToByteArrayFastest(hexString);
            }
         }
         return readdata;
      }

      /// <summary>
      /// Converts a string of hex digits into a byte array.
      /// </summary>
      /// <param name="hex"></param>
      /// <returns></returns>
      public static byte[] StringToByteArrayFastest(string hex)
      {
         // Each byte needs two digits.
         if(hex.Length % 2 == 1)
            throw new Exception("The binary key cannot have an odd number of digits");

         byte[] arr = new byte[hex.Length >> 1];

         for(int i = 0; i < hex.Length >> 1; ++i)
         {
            // For example, "3F" gives 3 shifted up four bits plus 15, which is 63.
            arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
         }

         return arr;
      }


      public static int GetHexVal(char hex)
      {
         int val = (int)hex;
         // Maps '0'–'9' by subtracting 48, 'A'–'F' by 55 and 'a'–'f' by 87, so 'b' (98) becomes
         // 11. Other characters are not rejected and yield values outside 0–15.
         return val - (val < 58 ? 48 : (val < 97 ? 55 : 87));
      }
      #region Private Methods

      /// <summary>
      /// Returns false without writing if the handshake or another exchange is still in progress.
      /// The old reply is cleared before the state changes, so the receive handler starts a fresh
      /// buffer.
      /// </summary>
      private bool writeToPort(string command, int timeout)
      {
         bool bCommandSucceeded = false;
         if(WiFiSerialCommsState == CommsState.WIFISERIAL_IDLE)
         {
            dataReceived = "";
            WiFiSerialCommsState = CommsState.WIFISERIAL_COMMANDSENT;
            timer1 = new System.Timers.Timer(timeout);
            timer1.Elapsed += new System.Timers.ElapsedEventHandler(timerTick);
            timer1.Start();
            sPort.WriteLine(command);
            bCommandSucceeded = true;
         }
         return bCommandSucceeded;
      }

      delegate void dataProcessDelegate(string text);

      /// <summary>
      /// Runs on the serial port's event thread for every chunk received.
      /// </summary>
      private void processReceived(string rxString)
      {
         switch(WiFiSerialCommsState)
         {
            case CommsState.WIFISERIAL_CONNECT:
               {
                  if(rxString.StartsWith("#CT", StringComparison.Ordinal))
                  {
                     sPort.WriteLine("#AK");
                     WiFiSerialCommsState++;
                  }
                  break;
               }
            case CommsState.WIFISERIAL_CONNECTED:
               {
                  // Each handshake reply triggers the next request. "#AK:1" asks for the MAC with
                  // "#MR". "#MR:1" stores 17 characters from offset 6 and asks for the version
                  // with "#VR". "#VR:1" stores the rest as the version string, marks the sensor
                  // connected and moves to IDLE.
                  if(rxString.StartsWith("#AK:1", StringComparison.Ordinal))
                  {
                     sPort.WriteLine("#MR");
                  }
                  else if(rxString.StartsWith("#MR:1", StringComparison.Ordinal))
                  {
                     m_macAddress = rxString.Substring(6, 17);
                     sPort.WriteLine("#VR");
                  }
                  else if(rxString.StartsWith("#VR:1", StringComparison.Ordinal))
                  {
                     m_versionString = rxString.Substring(6);
                     m_sensorConnected = true;
                     WiFiSerialCommsState++;

                  }
                  break;
               }

            // Data gathered while a command is pending counts as its reply once it ends with a
            // line terminator, and then stops the timeout.
            case CommsState.WIFISERIAL_COMMANDSENT:
               {
                  if(rxString.EndsWith("\n", StringComparison.Ordinal))
                  {
                     WiFiSerialCommsState++;
                     timer1.Stop();
                  }
                  break;
               }

         }
      }

      void sPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
      {
         // ReadExisting returns only what has arrived so far; while a command is pending the
         // chunks are joined to build the reply.
         string chunk = sPort.ReadExisting();
         dataReceived = (WiFiSerialCommsState == CommsState.WIFISERIAL_COMMANDSENT) ? dataReceived + chunk : chunk;
         processReceived(dataReceived);
      }

      /// <summary>
      /// If no complete reply came before the command's timeout, COMMSERROR ends the wait in
      /// sendReceiveCommand with an empty result. A reply that finished first has already stopped
      /// this timer.
      /// </summary>
      private void timerTick(object sender, EventArgs e)
      {
         if(WiFiSerialCommsState == CommsState.WIFISERIAL_COMMANDSENT)
         {
            WiFiSerialCommsState = CommsState.WIFISERIAL_COMMSERROR;
         }
         timer1.Stop();
      }

      private void checktimerTick(object sender, EventArgs e)
      {
         m_checkedSensor = true;
         checktimer.Stop();
      }
      #endregion
      #region IDisposable Members

      /// <summary>
      /// If the port was never created, the null access throws inside the try and is swallowed.
      /// Dispose(true) only records that disposal happened.
      /// </summary>
      public void Dispose()
      {
         try
         {
            if(sPort.IsOpen)
            {
               sPort.DiscardInBuffer();
               sPort.DiscardOutBuffer();
               sPort.Close();
            }
         }
         catch
         {
         }
         Dispose(true);
         GC.SuppressFinalize(this);

      }

      #endregion

      private bool disposed = false;

      protected virtual void Dispose(bool disposing)
      {
         if(disposed)
         {
            return;
         }

         disposed = true;
      }
   }
}
