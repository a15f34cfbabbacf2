using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Lansano.Library.Component.Utils
{
    /// <summary>
    /// Byte Conversion methods to convert between bytes and string data types
    /// </summary>
    public static class ByteConversion
    {
        /// <summary>
        /// Convert bytes to a hex string representation
        /// </summary>
        /// <param name="data">The bytes to convert to a string</param>
        /// <returns>The string representation of the incoming bytes array</returns>
        public static string HexString(byte[] data)
        {
            // Null input returns a message text instead of throwing, and an empty array returns an
            // empty string. Example: {0x0A, 0xFF} gives "0x0A 0xFF".
            string theString = "";

            bool isFirst = true;
            if (data != null)
            {
                foreach (byte b in data)
                {
                    if (isFirst)
                    {
                        theString += "0x";
                        isFirst = false;
                    }
                    else
                    {
                        theString += " 0x";
                    }

                    theString += b.ToString("X2");
                }
            }
            else
            {
                theString = "No valid data recieved";
            }

            return (theString);
        }
        /// <summary>
        /// Convert an ASCII string into an ascii hex string with spaces 
        /// E.g. "Bob" sent in gets back "42 6f 62"
        /// </summary>
        /// <param name="asciiString">The ASCII string to convert</param>
        /// <returns>The ASCII hex byte string representation</returns>
        public static string AsciiStringToHexString(string asciiString)
        {
            string theString = string.Empty;
            string newString = asciiString;
            foreach (char c in newString)
            {
                int tmp = c;
                // Each character code is written as lowercase hex of at least two digits. Codes
                // above 0xFF produce more digits, so the output is not always two digits per
                // character.
                theString += String.Format("{0:x2} ", Convert.ToUInt32(tmp.ToString()));
            }

            // Trim drops the space added after the last code. An empty input gives an empty
            // string.
            return theString.Trim();
        }
        /// <summary>
        /// Convert a byte array (In this case representing Ascii) to a wide hex byte string with no spaces
        /// E.g. "Bob" returns "426F62"
        /// </summary>
        /// <param name="input">The byte array to convert</param>
        /// <returns>The hex string representation</returns>
        public static string HexToAsciiString(byte[] input)
        {
            string result = string.Empty;

            // GetUpperBound(0) is Length - 1, so an empty array gives an empty string. Output is
            // uppercase with no separators, e.g. {0x0A, 0x1F} gives "0A1F".
            for (int i = 0; i <= input.GetUpperBound(0); i++)
            {
                int tmp = int.Parse(input[i].ToString());
                result += tmp.ToString("X2");
            }

            return result;
        }
        /// <summary>
        /// Convert a byte array to a hex string with no Xs
        /// </summary>
        /// <param name="data">The data to convert</param>
        /// <param name="spaces">Add spaces between each readable byte chunk of data</param>
        /// <returns>The hex string</returns>
        public static string HexStringNoX(byte[] data, bool spaces)
        {
            string theString = "";
            if (data != null)
            {
                foreach (byte b in data)
                {
                    // When spaces is true every byte is followed by a space, the last one
                    // included: {0x0A, 0xFF} gives "0A FF ".
                    theString += b.ToString("X").PadLeft(2, '0');
                    if (spaces)
                    {
                        theString += " ";
                    }
                }
            }
            else
            {
                theString = "No valid data recieved";
            }

            return (theString);
        }
        /// <summary>
        /// Convert a BYTE to a string
        /// </summary>
        /// <param name="data">The byte to convert</param>
        /// <returns>The hex string representation</returns>
        public static string HexString(byte data)
        {
            string theString = "";
            theString += "0x";
            // Format "X" does not pad, so 0x0A gives "0xA", unlike the array overload which always
            // writes two digits.
            theString += data.ToString("X");
            return (theString);
        }

        /// <summary>
        /// Convert a string to bytes
        /// </summary>
        /// <param name="hexString">The string to convert</param>
        /// <returns>The resulting byte array</returns>
        public static byte[] HexStringToBytes(string hexString)
        {
            // Commas, 0x and 0X prefixes and whitespace are all removed, so "0x0A, 0xFF" and
            // "0AFF" both give {0x0A, 0xFF}.
            Regex rx = new Regex(",|0x|0X|\\s");
            hexString = rx.Replace(hexString, "");
            // An odd digit count gets a leading zero, so "ABC" gives {0x0A, 0xBC}.
            if ((hexString.Length & 1) != 0)
            {
                hexString = "0" + hexString;
            }
            int numChars = hexString.Length;
            byte[] bytes = new byte[numChars / 2];
            for (int i = 0; i < numChars; i += 2)
            {
                // Any character left that is not a hex digit makes Convert.ToByte throw
                // FormatException.
                bytes[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
            }

            return bytes;
        }

        /// <summary>
        /// Convert a string to bytes - 1 character in 1 byte
        /// </summary>
        /// <param name="hexString">The string to convert</param>
        /// <returns>The resulting byte array</returns>
        public static byte[] StringToBytes(string hexString)
        {
            Regex rx = new Regex(",|0x|0X|\\s");
            hexString = rx.Replace(hexString, "");
            if ((hexString.Length & 1) != 0)
            {
                // The same leading zero is added even though each digit becomes its own byte, so
                // "ABC" gives {0x00, 0x0A, 0x0B, 0x0C}.
                hexString = "0" + hexString;
            }
            int numChars = hexString.Length;
            byte[] bytes = new byte[numChars];
            for (int i = 0; i < numChars; i++)
            {
                // One byte per hex digit, each in 0..15: "A5" gives {0x0A, 0x05}.
                bytes[i] = Convert.ToByte(hexString.Substring(i, 1), 16);
            }

            return bytes;
        }

        /// <summary>
        /// Convert byte array to a string
        /// </summary>
        /// <param name="data">The data to convert</param>
        /// <returns>A string</returns>
        public static string ToString(byte[] data)
        {
            string theString = "";
            for (int i = 0; i < data.Length; i++)
            {
                int tmp = data[i];
                // Each byte becomes the character with the same code, so bytes 128..255 map
                // straight into the Latin-1 range with no decoding.
                char c = Convert.ToChar(tmp);
                theString += c.ToString();
            }
            return theString;
        }
        /// <summary>
        /// Convert a string to bytes
        /// </summary>
        /// <param name="data">The string to convert</param>
        /// <returns>An array of bytes</returns>
        public static byte[] GetBytes(string data)
        {
            Encoding encoding = Encoding.ASCII;
            // Encoding.ASCII replaces characters outside 0..127 with '?'.
            byte[] bytes = encoding.GetBytes(data);
            return (bytes);
        }
        /// <summary>
        /// Convert a long data type to a byte array
        /// </summary>
        /// <param name="data">The long to convert</param>
        /// <returns>The converted byte</returns>
        public static byte[] GetBytes(long data)
        {
            //Check how many bytes are being used 
            int numberOfBytes = 1;
            // The result is least significant byte first and only as long as needed: 0 gives
            // {0x00} and 0x1234 gives {0x34, 0x12}. A negative value ends on a byte whose top bit
            // is set: -320 gives {0xC0, 0xFE, 0xFF}.
            byte[] returnBytes = new byte[numberOfBytes];
            returnBytes[0] = (byte)data;
            do
            {
                data = data >> 8;
                if (data == 0)
                {
                    // In a do-while, continue jumps to the loop condition, which is false once the
                    // value reaches 0, so the loop ends here.
                    continue;
                }
                else
                {
                    numberOfBytes++;
                    Array.Resize(ref returnBytes, numberOfBytes);
                    returnBytes[numberOfBytes - 1] = (byte)data;
                }
            } while (data > 0 || (data < 0 && (data != -1 || returnBytes[numberOfBytes - 1] < 0x80)));

            return returnBytes;
        }
        /// <summary>
        /// Convert a signed Int64 to an array of bytes with a given length
        /// </summary>
        /// <param name="value">The integer value convert</param>
        /// <param name="numberOfBytes">How many bytes should the result be</param>
        /// <returns>A byte array of bytes converted from the integer</returns>
        public static byte[] GetBytes(long value, int numberOfBytes)
        {
            byte[] resultData = new byte[numberOfBytes];
            try
            {
                byte[] theData = GetBytes(value);
                // Reversed to most significant byte first, so the padding below goes in front.
                theData = Reverse(theData);
                if (theData.Length < numberOfBytes)
                {
                    //We need to have other indices replaced and then add the other bytes
                    int addSpace = resultData.Length - theData.Length;
                    // Shorter values are right-aligned behind zero bytes, or 0xFF sign bytes for a
                    // negative value: 0x1234 with 4 bytes gives {0x00, 0x00, 0x12, 0x34}.
                    Array.Copy(theData, 0, resultData, addSpace, theData.Length);
                    if (value < 0)
                        for (int i = 0; i < addSpace; i++)
                            resultData[i] = 0xFF;
                }
                else
                {
                    // A value that needs more bytes than requested keeps its own length and is not
                    // truncated: 0x123456 with 2 bytes gives 3 bytes.
                    resultData = theData;
                }
            }
            catch (Exception ex)
            {
                // Callers see a plain Exception carrying only the inner message text.
                throw new Exception("Failed to get bytes: " + ex.Message);
            }
            return resultData;
        }
        /// <summary>
        /// Reverse the order of byte array
        /// </summary>
        /// <param name="dataIn">The byte array to reverse</param>
        /// <returns>The reversed byte array</returns>
        public static byte[] Reverse(byte[] dataIn)
        {
            // A new array is returned, and the input is left unchanged.
            byte[] dataOut = new byte[dataIn.Length];
            for (int i = 0; i < dataIn.Length; i++)
            {
                dataOut[dataOut.Length - 1 - i] = dataIn[i];
            }
            return dataOut;
        }
        /// <summary>
        /// Join two byte arrays together
        /// </summary>
        /// <param name="leadingData">The bytes to have first in the resulting array</param>
        /// <param name="trailingData">The bytes to have last in the result array</param>
        /// <returns>The resulting byte array</returns>
        public static byte[] JoinBytes(byte[] leadingData, byte[] trailingData)
        {
            // Every argument must be non-null. The inputs are copied, not modified.
            byte[] newData = new byte[leadingData.Length + trailingData.Length];
            leadingData.CopyTo(newData, 0);
            trailingData.CopyTo(newData, leadingData.Length);
            return newData;
        }

        /// <summary>
        /// Join three byte arrays together
        /// </summary>
        /// <param name="leadingData">The bytes to have at the front of the resulting array</param>
        /// <param name="middleData">The bytes to have at the middle of the resulting array</param>
        /// <param name="trailingData">The bytes to have at the end of the resulting array</param>
        /// <returns>The resulting byte array</returns>
        public static byte[] JoinBytes(byte[] leadingData, byte[] middleData, byte[] trailingData)
        {
            byte[] newData = new byte[leadingData.Length + middleData.Length + trailingData.Length];
            leadingData.CopyTo(newData, 0);
            middleData.CopyTo(newData, leadingData.Length);
            trailingData.CopyTo(newData, leadingData.Length + middleData.Length);
            return newData;
        }
        /// <summary>
        /// Join a byte and a byte array together
        /// </summary>
        /// <param name="leadingData">The bytes to place first in the result</param>
        /// <param name="trailingData">A byte to place last in the result</param>
        /// <returns>The resulting byte array</returns>
        public static byte[] JoinBytes(byte[] leadingData, byte trailingData)
        {
            byte[] newData = new byte[leadingData.Length + 1];
            leadingData.CopyTo(newData, 0);
            newData[leadingData.Length] = trailingData;
            return newData;
        }

        /// <summary>
        /// Convert a byte array to a long
        /// </summary>
        /// <param name="data">The byte array to convert</param>
        /// <returns>The converted long</returns>
        public static long ToLong(byte[] data)
        {
            long returnVal = 0;

            try
            {
                // Only an array of exactly 8 bytes is converted, most significant byte first, and
                // any other length returns 0. Example: seven 0x00 bytes then 0x01 give 1.
                if (data.Length == 8)
                {
                    byte[] left = new byte[4];
                    Array.Copy(data, left, 4);

                    byte[] right = new byte[4];
                    Array.Copy(data, 4, right, 0, 4);

                    // Each half is reversed because ToInt passes 4 bytes to BitConverter, which
                    // reads least significant first on little-endian machines. The mask drops the
                    // sign extension of a negative int so it cannot fill the upper 32 bits.
                    long leftVal = ToInt(Reverse(left)) & 0xFFFFFFFF;
                    long rightVal = ToInt(Reverse(right)) & 0xFFFFFFFF;

                    returnVal = (leftVal << 32) | (rightVal);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to convert byte data to long: " + ex.Message);
            }

            return returnVal;
        }

        /// <summary>
        /// Convert a byte string to a long
        /// </summary>
        /// <param name="byteString">The string to convert to a long</param>
        /// <returns>The long that the string represents</returns>
        public static long ToLong(string byteString)
        {
            // After separators are stripped the string must hold exactly 16 hex digits, otherwise
            // the result is 0.
            byte[] data = HexStringToBytes(byteString);
            return ToLong(data);
        }

        /// <summary>
        /// Convert a byte array to an int
        /// </summary>
        /// <param name="data">The byte array to convert to an int</param>
        /// <returns>The resulting int</returns>
        public static int ToInt(byte[] data)
        {
            int returnVal = 0;

            // A single byte is returned as 0..255 and more than 4 bytes return 0. An empty array
            // is padded to four zero bytes and returns 0.
            if (data.Length == 1)
            {
                returnVal = data[0];
            }
            else if (data.Length > 4)
            {
                //Number exceeds representation of an int
                //return zero
            }
            else
            {
                int numberOfZerosToAdd = 4 - data.Length;
                if (numberOfZerosToAdd > 0)
                {
                    //Need to add 0x00 to the most significant bytes
                    for (int i = 0; i < numberOfZerosToAdd; i++)
                    {
                        // Padding goes at the end, which BitConverter reads as the most
                        // significant bytes on little-endian machines, so input is least
                        // significant first: {0x34, 0x12} gives 0x1234. JoinBytes returns a new
                        // array, so the caller's array is not changed.
                        data = JoinBytes(data, 0x00);
                    }
                }
                returnVal = BitConverter.ToInt32(data, 0);
            }

            return returnVal;
        }


        /// <summary>
        /// Convert a byte array to a -16 bit integer (short)
        /// </summary>
        /// <param name="data">The array of bytes to convert</param>
        /// <returns> The signed 16bit number</returns>
        public static short ToShort(byte[] data)
        {
            short returnVal = 0;
            // Array.Reverse works in place, so the caller's array stays reversed after this call.
            // Input is therefore read most significant first: {0x12, 0x34} gives 0x1234.
            Array.Reverse(data);
            if (data.Length == 1)
            {
                // A single byte is returned as 0..255, and more than 2 bytes return 0.
                returnVal = data[0];
            }
            else if (data.Length > 2)
            {
                //Number exceeds representation of an int
                //return zero
            }
            else
            {
                int numberOfZerosToAdd = 2 - data.Length;
                if (numberOfZerosToAdd > 0)
                {
                    //Need to add 0x00 to the most significant bytes
                    for (int i = 0; i < numberOfZerosToAdd; i++)
                    {
                        data = JoinBytes(data, 0x00);
                    }
                }
                returnVal = BitConverter.ToInt16(data, 0);
            }

            return returnVal;
        }

        /// <summary>
        /// Encode a raw data byte array that is 8 bit ascii into the serial number format above (converted to 6bit ASCII)
        /// </summary>
        /// <param name="dataIn">The data to be converted to an 11 byte array</param>
        /// <returns>An 11 byte array containing the converted ascii code</returns>
        public static byte[] EncodedStationId(byte[] dataIn)
        {
            // Input must be exactly 14 bytes, and each one must have an entry in the 6-bit table.
            if (dataIn.Length != 14)
            {
                throw new ArgumentException("Incorrect station id length");
            }
            int originalBitSize = 6;
            int eightBitSize = 8;

            int initialBytes = 2;
            int remainingBytesToConvert = dataIn.Length - initialBytes;
            // The 12 remaining characters at 6 bits each fill 12 * 6 / 8 = 9 bytes, so the result
            // is 2 + 9 = 11 bytes.
            int convertedBytes = (remainingBytesToConvert * originalBitSize) / eightBitSize;
            int totalBytes = initialBytes + convertedBytes;

            byte[] resultBytes = new byte[totalBytes];
            byte[] converted8bitTo6bitBytesNoGaps;
            Ascii8BitTo6BitLookup conversionLookUp = new Ascii8BitTo6BitLookup();
            try
            {
                // Throws ArgumentException at the first byte with no 6-bit translation.
                converted8bitTo6bitBytesNoGaps = conversionLookUp.Get6BitFrom8Bit(dataIn);
            }
            catch (ArgumentException ex)
            {
                throw ex;
            }

            // The first two 6-bit values take 12 bits right-aligned in two bytes. Byte 0 holds the
            // top four bits of the first value; byte 1 holds its low two bits followed by the
            // second value.
            resultBytes[0] = (byte)(converted8bitTo6bitBytesNoGaps[0] >> 2);
            resultBytes[1] = (byte)(converted8bitTo6bitBytesNoGaps[0] << 6 | converted8bitTo6bitBytesNoGaps[1]);

            for (int i = 0; i < convertedBytes / 3; i++)
            {
                int index1 = (i * 3) + 2;
                int index2 = (i * 3) + 3;
                int index3 = (i * 3) + 4;
                // Each group of three output bytes packs four source values.
                int source = (i * 4) + 2;
                resultBytes[index1] = (byte)(converted8bitTo6bitBytesNoGaps[source] << 2);
                resultBytes[index1] = (byte)(resultBytes[index1] | (byte)(converted8bitTo6bitBytesNoGaps[source + 1] >> 4));
                resultBytes[index2] = (byte)(converted8bitTo6bitBytesNoGaps[source + 1] << 4);
                resultBytes[index2] = (byte)(resultBytes[index2] | (byte)(converted8bitTo6bitBytesNoGaps[source + 2] >> 2));
                resultBytes[index3] = (byte)(converted8bitTo6bitBytesNoGaps[source + 2] << 6);
                resultBytes[index3] = (byte)(resultBytes[index3] | converted8bitTo6bitBytesNoGaps[source + 3]);
            }
            return resultBytes;
        }

        /// <summary>
        /// Take a byte and make it little endian, if it was big endian, or vice versa
        /// </summary>
        /// <param name="currentEndianByte">The byte to convert</param>
        /// <returns>A byte with it's endianness changed</returns>
        public static byte SwapByteEndianness(byte currentEndianByte)
        {

            byte result = 0;
            // The high and low nibbles trade places and the bit order inside each nibble is kept:
            // 0x12 gives 0x21 and 0xA5 gives 0x5A. Applying it twice restores the byte.
            int resultCal = ((currentEndianByte & 0x80) >> 4);
            resultCal |= (currentEndianByte & 0x40) >> 4;
            resultCal |= (currentEndianByte & 0x20) >> 4;
            resultCal |= (currentEndianByte & 0x10) >> 4;
            resultCal |= (currentEndianByte & 0x08) << 4;
            resultCal |= (currentEndianByte & 0x04) << 4;
            resultCal |= (currentEndianByte & 0x02) << 4;
            resultCal |= (currentEndianByte & 0x01) << 4;
            result = (byte)resultCal;
            return result;
        }

        /// <summary>
        /// Flip the endianness of a byte array
        /// </summary>
        /// <param name="currentEndianBytes">The byte array to change</param>
        /// <returns>The byte array with it's endianness changed</returns>
        public static byte[] SwapByteArrayEndianness(byte[] currentEndianBytes)
        {
            // Byte order is kept and only each byte's nibbles are swapped: {0x12, 0x34} gives
            // {0x21, 0x43}.
            byte[] resultBytes = new byte[currentEndianBytes.Length];
            int i = 0;
            foreach (byte currentEndianByte in currentEndianBytes)
            {
                resultBytes[i] = SwapByteEndianness(currentEndianByte);
                i++;
            }
            return resultBytes;
        }
    }
}
