using System;

namespace Lansano.Library.Component.Utils
{
    /// <summary>
    /// A class to convert 8 bit ascii to 6 bit ascii 
    /// 8 bit ASCII refers to the standard ASCII set
    /// 6 bit ASCII refers to a set of 64 values
    ///</summary>
    public class Ascii8BitTo6BitLookup
    {
        // Create a table where each index in the two arrays represents a character code
        // then one will be the 8 bit representation and the other will be the 6 bit representation
        private byte[] eightBitValue = new byte[255];
        /// <summary>
        /// Both tables have 255 entries, indices 0..254. Byte value 255 therefore raises
        /// IndexOutOfRangeException in the lookups instead of the ArgumentException used for other
        /// unmapped codes.
        /// </summary>
        private byte[] sixBitValue = new byte[255];
        /// <summary>
        /// Every mapped value is below 64, so 255 never collides with a real translation.
        /// </summary>
        private int nonConvertable = 255;
        
        /// <summary>
        /// Property returns an array of grouped 8 bit ascii bits
        /// </summary>
        public byte[] EightBitValue
        { 
            get 
            {
                // The internal array itself is returned, so writes through this property change
                // the lookup.
                return eightBitValue;
            }
        
        }
        
        /// <summary>
        /// Property returns an array of grouped 6 bit ascii bits
        /// </summary>
        public byte[] SixBitValue
        { 
            get 
            {
                return sixBitValue;
            }        
        }

        /// <summary>
        /// Constructor - Build tables on construction
        /// </summary>
        public Ascii8BitTo6BitLookup()
        {
            BuildTables();
        }
        
        /// <summary>
        /// Build the tables which maps 8 bit values to 6 bit values
        /// This is a direct conversion of ASCII to an alternate set of ascii called 'sixbit ascii'
        /// </summary>
        private void BuildTables()
        {
            for (int i = 0; i < eightBitValue.Length; i++)
            {
                eightBitValue[i] = (byte)i;
                // Examples: 'A' (65) maps to 33, '0' (48) maps to 16 and '$' (36) maps to 28.
                if ((i == 0)) //zero
                {
                    sixBitValue[i] = (byte)(i + 32);
                }
                else if ((i >= 1 && i <= 7)) //1-7
                {
                    sixBitValue[i] = (byte)(i + 8);
                }
                else if ((i >= 36 && i <= 39)) // 36-39
                {
                    sixBitValue[i] = (byte)(i - 8);
                }
                else if ((i >= 40 && i <= 57)) //40-57
                {
                    sixBitValue[i] = (byte)(i - 32);
                }
                else if ((i >= 65 && i <= 91)) //65-91
                {
                    sixBitValue[i] = (byte)(i - 32);
                }
                else if (i == 163) // £
                {
                    sixBitValue[i] = 60;
                }
                else if (i == 93) // ]
                {
                    sixBitValue[i] = 61;
                }
                else if (i == 27) // Esc/[
                {
                    sixBitValue[i] = 62;
                }
                else if (i == 127) // a box
                {
                    sixBitValue[i] = 63;
                }
                else
                {
                    sixBitValue[i] = (byte)nonConvertable;
                }
            }
        }

        /// <summary>
        /// Methods returns whether the requested character can be translated
        /// </summary>
        /// <param name="eightBitAsciiCode">The code in 8bit ascii form</param>
        /// <returns>Can / Can't be translated</returns>
        public bool NotConvertable(int eightBitAsciiCode)
        {
            // True means the code has no translation. The argument must be 0..254, or the array
            // access throws.
            return sixBitValue[eightBitAsciiCode] == nonConvertable;
        }

        /// <summary>
        /// Convert a single character to a 6 bit ascii rep
        /// </summary>
        /// <param name="eightBitAsciiIndex">The 8 bit ascii to convert to a 6 bit</param>
        /// <returns>The 6 bit representation</returns>
        public byte Get6BitFrom8Bit(byte eightBitAsciiIndex)
        {
            if (sixBitValue[eightBitAsciiIndex] == nonConvertable)
            {
                throw new ArgumentException("The 8 bit character code " + eightBitAsciiIndex.ToString() + " does not have a translation in the 6 bit ascii table");
            }
            return sixBitValue[eightBitAsciiIndex];
        }

        /// <summary>
        /// Use this method to translate a byte array into a 6 bit representation
        /// </summary>
        /// <param name="eightBitAsciiIndex">The bytes to convert to 6 bit</param>
        /// <returns>The new 6 bit representation</returns>
        public byte[] Get6BitFrom8Bit(byte[] eightBitAsciiIndex)
        {
            byte[] result = new byte[eightBitAsciiIndex.Length];
            for (int i = 0; i < eightBitAsciiIndex.Length; i++)
            {
                // Conversion stops at the first unmapped byte, and no partial result is returned.
                if (sixBitValue[eightBitAsciiIndex[i]] == nonConvertable)
                {
                    throw new ArgumentException("The 8 bit character code " + eightBitAsciiIndex[i].ToString() + " does not have a translation in the 6 bit ascii table");
                }
                result[i] = sixBitValue[eightBitAsciiIndex[i]];
            }
            return result;
        }
    }
}
