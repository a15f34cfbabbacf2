using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Diagnostics;

namespace Lansano.Library.Component.Utils
{
    public class Common
    {
        /// <summary>
        /// Get user name
        /// </summary>
        /// <returns>UserName</returns>
        public static string UserName
        {
            get
            {
                return Environment.UserName;
            }
        }

        /// <summary>
        /// Get user domain name
        /// </summary>
        /// <returns>UserName</returns>
        public static string UserDomainName
        {
            get
            {
                return Environment.UserDomainName;
            }
        }

        /// <summary>
        /// Get user full user name with domain name
        /// </summary>
        /// <returns>UserName</returns>
        public static string FullUserName
        {
            get
            {
                return Environment.UserDomainName + @"\" + Environment.UserName;
            }
        }

        /// <summary>
        /// Get application version
        /// </summary>
        /// <returns>Version Number</returns>
        public static string Version
        {
            get
            {
                // GetExecutingAssembly is the assembly holding this code, so this is the library's
                // version, which need not match the application's entry assembly.
                Assembly info = Assembly.GetExecutingAssembly();
                AssemblyName name = info.GetName();
                return name.Version.ToString();
            }
        }

        /// <summary>
        /// Return a relative path from the path of the executing assembly
        /// </summary>
        /// <param name="upCount">The number of folders to go up from this assemblies path</param>
        /// <param name="subfolder">The subfolder and file of the relative path to use if it exists at the end of hte path</param>
        /// <returna>The path calculated</returna>
        public static string GetRelativePathFromAssembly(int upCount, string subfolder)
        {
            // Location ends with the file name, so the first step up removes it, and upCount 1
            // starts from the assembly's own folder. Example: "C:\App\bin\Lib.dll" with upCount 2
            // and "cfg\a.xml" gives "C:\App\cfg\a.xml".
            string retPath = Assembly.GetExecutingAssembly().Location;
            for (int i = 0; i < upCount; i++)
            {
                int pos = retPath.LastIndexOf(@"\");
                // Once no backslash remains, further steps leave the path unchanged.
                if (pos != -1)
                {
                    retPath = retPath.Substring(0, pos);
                }
            }
            // The combined path is returned without checking that it exists.
            return retPath + @"\" + subfolder;
        }

        /// <summary>
        /// Get application copy right
        /// </summary>
        /// <returns>CopyRight</returns>
        public static string CopyRight
        {
            get
            {
                string copyRightStr = "";
                Assembly appAssembly = Assembly.GetExecutingAssembly();
                object[] attributes = appAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true);

                if ((attributes != null) && (attributes.Length > 0))
                {
                    AssemblyCopyrightAttribute copyRightAttribute = attributes[0] as AssemblyCopyrightAttribute;
                    if (copyRightAttribute != null)
                    {
                        copyRightStr = copyRightAttribute.Copyright;
                    }
                }
                return copyRightStr;
            }
        }

        /// <summary>
        /// Get the version of the dll referenced by the path given
        /// </summary>
        /// <param name="path">The path to the assembly (dll)</param>
        /// <returns>The version of the dll</returns>
        public static string GetVersionFromAssembly(string path)
        {
            string version = "";
            try
            {
                // LoadFrom loads the assembly into the current application domain, where it stays
                // for the domain's lifetime and keeps the file in use.
                Assembly info = Assembly.LoadFrom(path);
                if(info != null)
                {
                    AssemblyName name = info.GetName();
                    version = name.Version.ToString();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to get version from assembly: " + ex.Message);
            }
            return version;
        }

        /// <summary>
        /// Compare byte arrays for equality
        /// </summary>
        /// <param name="byte1"></param>
        /// <param name="byte2"></param>
        /// <returns></returns>
        public static bool Compare(byte[] byte1, byte[] byte2)
        {
            // Two null arrays count as equal. A null array against a non-null one is unequal.
            if (byte1 == null && byte2 == null)
                return true;
            if (byte1 == null)
                return false;
            if (byte2 == null)
                return false;
            if (byte1.Length != byte2.Length)
                return false;

            for (int i = 0; i < byte1.Length; i++)
            {
                if (byte1[i] != byte2[i])
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Load a file by copying all it's bytes
        /// </summary>
        /// <param name="fileName">The file name to load</param>
        /// <returns>The data that was loaded</returns>
        public static byte[] LoadFile(string fileName)
        {
            byte[] returnData = null;
            try
            {
                // The file is opened for reading only and shared with other readers and writers.
                // A missing file throws rather than returning null.
                using (BinaryReader br = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    returnData = new byte[br.BaseStream.Length];
                    // The length is cast to int, so files of 2 GB or more cannot be read this way.
                    returnData = br.ReadBytes((int)br.BaseStream.Length);
                    br.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to load file: " + fileName + ": " + ex.Message);
            }
            return returnData;
        }

        /// <summary>
        /// Load a file by copying a required segment of it's bytes
        /// </summary>
        /// <param name="fileName">The file name to load</param>
        /// <param name="length">The number of bytes to load</param>
        /// <returns>The data that was loaded</returns>
        public static byte[] LoadFile(string fileName, int length)
        {
            byte[] returnData = null;
            try
            {
                using (BinaryReader br = new BinaryReader(File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    returnData = new byte[length];
                    // ReadBytes returns fewer bytes when the file is shorter than length, so the
                    // result can be shorter than requested.
                    returnData = br.ReadBytes(length);
                    br.Close();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to load file: " + fileName + ": " + ex.Message);
            }
            return returnData;
        }

        /// <summary>
        /// Write bytes of an array to a file
        /// </summary>
        /// <param name="fileName">The filename to write the bytes to (overwrite)</param>
        /// <param name="data">The bytes to write to the file</param>
        /// <returns>Whether the operation succeeded</returns>
        public static bool WriteFile(string fileName, byte[] data)
        {
            bool inprogress = false;
            try
            {
                // FileMode.Create truncates an existing file.
                using (FileStream fs = new FileStream(fileName, FileMode.Create))
                {
                    using (BinaryWriter w = new BinaryWriter(fs))
                    {
                        w.Write(data);
                        // Set only after the write completes. Failures throw, so false is never
                        // returned.
                        inprogress = true;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to write file: " + fileName + ": " + ex.Message);
            }
            return inprogress;
        }

        /// <summary>
        /// The notification data in the comms messages needs to be de-serialised back
        /// into a byte array.  This method is to do so.
        /// </summary>
        /// <param name="message">The message to convert</param>
        /// <returns>The byte array</returns>
        public static byte[] ConvertMessageStringToArray(string message)
        {
            byte[] dataBytes = null;
            try
            {
                // convert into a byte array, use 16 because it is base 16
                int dataLength = (message.Length / 4);
                if (dataLength > 0)
                {
                    int currentPos = 0;
                    dataBytes = new byte[dataLength];
                    for (int i = 0; i < (dataLength); i++)
                    {
                        string newData = message.Substring(currentPos, 2);
                        dataBytes[i] = Convert.ToByte(newData, 16);
                        currentPos += 4;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to convert message string: " + ex.Message);
            }
            return dataBytes;
        }

        /// <summary>
        /// Write out bytes to a file in a hex string format offset view with the ','/byte as a conversion from ascii characters
        /// </summary>
        /// <param name="data">The bytes to write to a file</param>
        /// <param name="file">The file to write the data to</param>
        /// <param name="midDivider">What character/space if any to use to divide up the bytes to write to every 8 characters</param>
        public static void HexDump(byte[] data, string file, bool midDivider)
        {
            // Null data returns without creating the file.
            if (data == null)
                return;

            FileStream fs = null;
            StreamWriter sw = null;
            try
            {
                fs = File.Open(file, FileMode.Create, FileAccess.Write);
                sw = new StreamWriter(fs);
                sw.AutoFlush = true;
                HexDump(data, sw, midDivider);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to dump hex values " + ex.Message);
            }
            finally
            {
                // The writer closes first: closing it flushes into the file stream.
                if (sw != null)
                    sw.Close();
                if (fs != null)
                    fs.Close();
            }

        }

        /// <summary>
        /// Write out bytes to a file in a hex string format offset view with the ','/byte as a conversion from ascii characters
        /// </summary>
        /// <param name="data">The bytes to write to a file</param>
        /// <param name="sw">The stream writer to use when writing the data</param>
        /// <param name="midDivider">What character/space if any to use to divide up the bytes to write to every 8 characters</param>
        public static void HexDump(byte[] data, StreamWriter sw, bool midDivider)
        {
            try
            {
                byte[] dumpString = new byte[16];
                int count = 0;
                int lCount = 0;
                for (int i = 0; i < data.Length; i++)
                {
                    if ((count % 16) == 0)
                    {
                        // The offset is the line number in seven hex digits followed by a literal
                        // 0, which is line × 16: the third line shows "00000020 : ".
                        sw.Write("{0:X7}0 : ", lCount);
                    }
                    sw.Write("{0:X2} ", data[i]);
                    dumpString[count] = data[i];
                    count++;
                    if (count == 8 & midDivider)
                    {
                        // This extra space after the eighth byte widens full lines by one, and the
                        // padding below allows for it.
                        sw.Write(" ");
                    }
                    if (count == 16)
                    {
                        sw.Write("  " + ToHexDumpString(dumpString));
                        sw.WriteLine();
                        count = 0;
                        lCount++;
                        // The buffer is zeroed so a short final line does not show bytes from the
                        // previous line.
                        for (int j = 0; j < 16; j++)
                        {
                            dumpString[j] = 0x00;
                        }
                    }
                }
                if (count > 0 && count < 16)
                {
                    // Pads a short last line so its text column lines up with full lines, using 3
                    // characters per missing byte plus the 2-space gap. With 5 bytes: (11 × 3) + 2
                    // = 35, or 36 when the divider has not yet been written.
                    int padding = ((16 - count) * 3) + 2;
                    if (count < 9 & midDivider)
                        padding++;
                    // All 16 buffer entries are printed, and unused zero entries show as '.'. The
                    // last line ends without a newline.
                    sw.Write(Padding(padding) + ToHexDumpString(dumpString));
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to dump hex values to file: " + ex.Message);
            }
        }

        /// <summary>
        /// Convert an array of bytes that is ascii into a string representation of that data
        /// Each index of the array is converted individually into a string
        /// </summary>
        /// <param name="data">The byte to convert to an ascii character equivalent</param>
        /// <returns>The string refelcting the data</returns>
        public static string ToHexDumpString(byte[] data)
        {
            string theString = "";
            for (int i = 0; i < data.Length; i++)
            {
                int tmp = data[i];
                char c;
                // Only printable ASCII, 32..126, is shown as is.
                if ((tmp < 32) || (tmp > 126))
                {
                    c = '.';
                }
                else
                {
                    c = Convert.ToChar(tmp);
                }
                theString += c.ToString();
            }
            return theString;
        }

        /// <summary>
        /// Add space padding to a string builder and return the converted string
        /// </summary>
        /// <param name="count">num of spaces to pad with</param>
        /// <returns>string of spaces to pad with</returns>
        public static string Padding(int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++)
            {
                sb.Append(" ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Start an application given a path and file name of an executable
        /// </summary>
        /// <param name="name">The path and exe name to exectuce</param>
        /// <returns></returns>
        public static bool StartProcess(string name)
        {
            bool running = false;
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.FileName = name;
            // With shell execute, name can also be a document that opens in its associated
            // program.
            startInfo.UseShellExecute = true;   //true will give a window
            // Disposing the Process object releases only its handle, and the started program keeps
            // running.
            using (Process p = new Process())
            {
                p.StartInfo = startInfo;
                try
                {
                    // Start returns false when no new process was started. Failures are written to
                    // the console and also give false.
                    running = p.Start();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Failed to start process: " + ex.Message);
                }
            }
            return running;
        }
    }
}
