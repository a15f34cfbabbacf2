/*
 * Starts the program's main window in this process and checks what it brings up: an open database
 * connection, a UDP listener this process holds on port 8010, and the home page as an MDI child.
 * Closing must free the port and set safe_to_close in the closing table. A second test adds a row
 * to translation.mdb, checks the home page shows it, then empties that table. The helpers run ss
 * and sqlite3 and pump the message loop so the form's handlers run while a test waits.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WiFi_TH;
using Xunit;

namespace Tests
{
    /// <summary>WiFiTH's main window as Program.Main creates it, on the database built into the test output.</summary>
    public class WiFiTHStartTests
    {
        static void Pump(int ms)
        {
            // Runs DoEvents every 20 ms until the wall-clock deadline, so timers and load handlers
            // fire on this thread.
            DateTime until = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < until) { Application.DoEvents(); Thread.Sleep(20); }
        }

        /// <summary>Whether this process holds a UDP socket on the port (other programs on the machine may too).</summary>
        static bool UdpBound(int port)
        {
            // ss -lunpH lists UDP sockets with their owning processes and no header. The trailing
            // comma in "pid=1234," keeps pid 12345 from matching.
            return Run("ss", "-lunpH").Split('\n').Any(l => l.Contains(":" + port + " ") && l.Contains("pid=" + Process.GetCurrentProcess().Id + ","));
        }

        static string Run(string exe, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true };
            // Reads all output before WaitForExit, so a full pipe cannot stall the child.
            using (Process p = Process.Start(psi)) { string o = p.StandardOutput.ReadToEnd(); p.WaitForExit(); return o.Trim(); }
        }

        static string Sql(string sql, string file = null)
        {
            return Run("sqlite3", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file ?? outerwin.dbfile) + "\" \"" + sql + "\"");
        }

        [Fact]
        public void StartsWithDatabaseListenerAndHomePage_AndClosingStopsTheListenerThroughTheClosingTable()
        {
            outerwin w = new outerwin();
            w.Show();
            Pump(1500);

            Assert.Equal(ConnectionState.Open, globalclass.dbconn.State);
            Assert.NotNull(w.listener);
            Assert.True(UdpBound(8010));
            Assert.True(w.homepage.Visible);
            Assert.Same(w, w.homepage.MdiParent);

            w.Close();
            // Polls up to 50 times at 100 ms, about 5 s, for the listener to release the port.
            for (int i = 0; i < 50 && UdpBound(8010); i++) Pump(100);

            Assert.Null(w.listener);
            Assert.False(UdpBound(8010));
            Assert.Equal("1", Sql("SELECT safe_to_close FROM closing"));
        }

        // A row filed under another form is found by getTrans's second query (like, over all forms).
        [Fact]
        public void TranslationRowShowsOnTheHomePage()
        {
            Sql("INSERT INTO translation(form,english,translation) VALUES ('misc','View sensors','Voir les capteurs')", "translation.mdb");
            outerwin w = new outerwin();
            try
            {
                w.Show();
                Pump(500);
                Assert.Equal("Voir les capteurs", w.homepage.viewbut.Text);
                Assert.Equal("Set up a sensor (USB)", w.homepage.setupbut.Text);
            }
            finally
            {
                w.Close();
                // Deletes every translation row, not just the one added, so later windows show
                // English.
                Sql("DELETE FROM translation", "translation.mdb");
            }
        }
    }
}
