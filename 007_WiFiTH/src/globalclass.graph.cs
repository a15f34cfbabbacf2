using System;
using System.Reflection;

namespace WiFi_TH
{
    // The graph's part of globalclass.
    public static partial class globalclass
    {
        /// <summary>
        /// Whether the graph program can run: it is built on the .NET Framework 3.5 libraries, so
        /// true when they load here.
        /// </summary>
        public static bool net35()
        {
            try
            {
                Assembly.Load("System.Core, Version=3.5.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089");
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
