using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace WiFi_TH
{
    public partial class serialportform : System.Windows.Forms.Form
    {
        public bool runAudioTest(string sound, string volume)
        {
            this.readingval.Text = "";
            this.whatdoin = 8;
            this.checkit = 0;
            try
            {
                this.serialPort1.WriteLine("#TA=" + sound + "," + volume + Environment.NewLine);

                this.checkit = 0;
                this.retryval = 0;
                this.checktimer.Enabled = true;

                while (this.checkit < 1)
                {
                    Application.DoEvents();
                }
                this.checktimer.Enabled = false;

                if (this.checkit == 1)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        public bool runAlertSave(string retry, string paramstring)
        {

            this.readingval.Text = "";
            this.whatdoin = 7;
            this.checkit = 0;
            try
            {

                while (true)
                {

                    this.serialPort1.WriteLine("#SC=" + paramstring + Environment.NewLine);

                    this.checkit = 0;
                    this.retryval = 0;
                    this.checktimer.Enabled = true;

                    while (this.checkit < 1)
                    {
                        Application.DoEvents();
                    }
                    this.checktimer.Enabled = false;

                    this.retryval = 0;
                    if (this.checkit == 1)
                    {
                        this.checkit = 3;
                        if (this.checkit == 3)
                        {
                            this.readingval.Text = "";
                            this.serialPort1.WriteLine("#SD=FF.FF.FF.FF.FF.FF" + Environment.NewLine);

                            this.retryval = 0;
                            this.checktimer.Enabled = true;

                            while (this.checkit < 5)
                            {
                                Application.DoEvents();
                            }
                            this.checktimer.Enabled = false;

                            this.retryval = 0;
                            if (this.checkit == 5)
                            {
                                this.readingval.Text = "";
                                string[] aggs = globalclass.attachedsensors.Split(new char[]
							{
								','
							});
                                int passes = 1;
                                for (int i = 0; i < passes; i++)
                                {
                                    this.checkit = 5;
                                    this.readingval.Text = "";
                                    string agg = "FF.FF.FF.FF.FF.FF";
                                    if (!(agg != ""))
                                    {
                                        return false;
                                    }
                                    this.serialPort1.WriteLine("#SA=" + agg + Environment.NewLine);

                                    this.retryval = 0;
                                    this.checktimer.Enabled = true;

                                    while (this.checkit < 7)
                                    {
                                        Application.DoEvents();
                                    }
                                    this.checktimer.Enabled = false;

                                    this.retryval = 0;
                                    if (this.checkit != 7)
                                    {
                                        break;
                                    }
                                }

                                if (this.checkit == 7)
                                {
                                    string text = "";
                                    this.readingval.Text = "";
                                    this.serialPort1.WriteLine("#SK" + Environment.NewLine);

                                    this.retryval = 0;
                                    this.checktimer.Enabled = true;

                                    while (this.checkit < 9)
                                    {
                                        Application.DoEvents();
                                    }
                                    this.checktimer.Enabled = false;

                                    this.retryval = 0;
                                    if (this.checkit == 9)
                                    {
                                        globalclass.testmacaddress = globalclass.macaddress;
                                        this.readingval.Text = "";
                                        this.serialPort1.WriteLine("#TC" + Environment.NewLine);

                                        this.retryval = 0;
                                        this.checktimer.Enabled = true;

                                        while (this.checkit < 11)
                                        {
                                            Application.DoEvents();
                                        }
                                        this.checktimer.Enabled = false;

                                        this.retryval = 0;
                                        if (this.checkit == 11)
                                        {
                                            globalclass.recreateData = true;
                                            OleDbCommand command = new OleDbCommand("SELECT sensorid from sensors where macaddress = ?", globalclass.dbconn);
                                            command.Parameters.AddWithValue("?", globalclass.sensormac ?? "");
                                            try
                                            {
                                                text = command.ExecuteScalar().ToString();
                                            }
                                            catch
                                            {
                                            }
                                            command.Dispose();
                                            if (text != "")
                                            {

                                                command = new OleDbCommand("UPDATE sensors set sensorname = ?, tempunit = 1, dateadded = now(), sampleperiod = 10, oldsampleperiod = 10, nosamples = 6, updated = 0, ssid = ?, sensortype = ?, firmwareversion = ?, alertvol = " + globalclass.alertvol.ToString() + ", alerttone = ?, visualalert = " + globalclass.visualalert.ToString() + ", alertmute = " + globalclass.alertmute.ToString() + ", tempminalarm = 1, tempmin = 0, adaptorname = ? where sensorid = ?", globalclass.dbconn);
                                                command.Parameters.AddWithValue("?", globalclass.sensorname ?? "");
                                                command.Parameters.AddWithValue("?", globalclass.ssid);
                                                command.Parameters.AddWithValue("?", globalclass.sensortype ?? "");
                                                command.Parameters.AddWithValue("?", globalclass.fullsensorfv ?? "");
                                                command.Parameters.AddWithValue("?", globalclass.alertsound.Replace("Audio", "").Trim());
                                                command.Parameters.AddWithValue("?", globalclass.networkadaptor);
                                                command.Parameters.AddWithValue("?", text);
                                                try
                                                {
                                                    command.ExecuteNonQuery();
                                                }
                                                catch
                                                {
                                                    command.Dispose();
                                                    return false;
                                                }
                                            }
                                            else
                                            {
                                                int value = 0;
                                                command = new OleDbCommand("SELECT max(sensorno) from sensors", globalclass.dbconn);
                                                try
                                                {
                                                    value = Convert.ToInt32(command.ExecuteScalar());
                                                }
                                                catch
                                                {
                                                }
                                                command.Dispose();
                                                value++;
                                                int value2 = 0;
                                                command = new OleDbCommand("SELECT max(so) from sensors", globalclass.dbconn);

                                                if (command.ExecuteScalar() != DBNull.Value)
                                                {
                                                    value2 = Convert.ToInt32(command.ExecuteScalar()) + 1;
                                                }
                                                else
                                                {
                                                    value2 = 1;
                                                }
                                                command.Dispose();
                                                command = new OleDbCommand("INSERT INTO sensors(macaddress,sensorname,sensorno,isAlert,alertvol,alerttone,visualalert,alertmute,tempunit,dateadded,sampleperiod,oldsampleperiod,nosamples,updated,so,ssid,sensortype,firmwareversion,tempminalarm,tempmin,adaptorname) VALUES (?,?," + value.ToString() + ",-1," + globalclass.alertvol.ToString() + ",?," + globalclass.visualalert.ToString() + "," + globalclass.alertmute.ToString() + ",1,now(),10,10,6,0," + value2.ToString() + ",?,?,?,1,0,?)", globalclass.dbconn);
                                                command.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                                command.Parameters.AddWithValue("?", globalclass.sensorname ?? "");
                                                command.Parameters.AddWithValue("?", globalclass.alertsound.Replace("Audio", "").Trim());
                                                command.Parameters.AddWithValue("?", globalclass.ssid);
                                                command.Parameters.AddWithValue("?", globalclass.sensortype ?? "");
                                                command.Parameters.AddWithValue("?", globalclass.fullsensorfv ?? "");
                                                command.Parameters.AddWithValue("?", globalclass.networkadaptor);
                                                try
                                                {
                                                    command.ExecuteNonQuery();
                                                }
                                                catch
                                                {
                                                    command.Dispose();
                                                    return false;
                                                }
                                                command.Dispose();
                                                command = new OleDbCommand("SELECT max(sensorid) from sensors where macaddress = ?", globalclass.dbconn);
                                                command.Parameters.AddWithValue("?", globalclass.sensormac ?? "");
                                                try
                                                {
                                                    text = command.ExecuteScalar().ToString();
                                                }
                                                catch
                                                {
                                                }
                                                command.Dispose();
                                            }
                                            command.Dispose();

                                            return true;
                                        }
                                        if (this.checkit == 100)
                                        {
                                            if (!this.serialPort1.IsOpen)
                                            {
                                                this.serialPort1.Open();
                                            }
                                            this.serialPort1.WriteLine("#AK" + Environment.NewLine);

                                            this.retryval = 0;
                                            this.readingval.Text = "";
                                            this.checktimer.Interval = 500;
                                            this.checktimer.Enabled = true;

                                            while (this.checkit < 101)
                                            {
                                                Application.DoEvents();
                                            }
                                            this.checktimer.Enabled = false;

                                            if (this.checkit == 101)
                                            {
                                                continue;
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    if (this.checkit == 100)
                                    {
                                        if (!this.serialPort1.IsOpen)
                                        {
                                            this.serialPort1.Open();
                                        }
                                        this.serialPort1.WriteLine("#AK" + Environment.NewLine);

                                        this.retryval = 0;
                                        this.readingval.Text = "";
                                        this.checktimer.Interval = 500;
                                        this.checktimer.Enabled = true;

                                        while (this.checkit < 101)
                                        {
                                            Application.DoEvents();
                                        }
                                        this.checktimer.Enabled = false;

                                        if (this.checkit == 101)
                                        {
                                            continue;
                                        }
                                        return false;
                                    }
                                    return false;
                                }

                                if (this.checkit == 100)
                                {
                                    if (!this.serialPort1.IsOpen)
                                    {
                                        this.serialPort1.Open();
                                    }
                                    this.serialPort1.WriteLine("#AK" + Environment.NewLine);

                                    this.retryval = 0;
                                    this.readingval.Text = "";
                                    this.checktimer.Interval = 500;
                                    this.checktimer.Enabled = true;

                                    while (this.checkit < 101)
                                    {
                                        Application.DoEvents();
                                    }
                                    this.checktimer.Enabled = false;

                                    if (this.checkit == 101)
                                    {
                                        continue;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            if (this.checkit == 100)
                            {
                                if (!this.serialPort1.IsOpen)
                                {
                                    this.serialPort1.Open();
                                }
                                this.serialPort1.WriteLine("#AK" + Environment.NewLine);

                                this.retryval = 0;
                                this.readingval.Text = "";
                                this.checktimer.Interval = 500;
                                this.checktimer.Enabled = true;

                                while (this.checkit < 101)
                                {
                                    Application.DoEvents();
                                }
                                this.checktimer.Enabled = false;

                                if (this.checkit == 101)
                                {
                                    continue;
                                }
                                return false;
                            }
                            return false;
                        }
                        if (this.checkit == 100)
                        {
                            if (!this.serialPort1.IsOpen)
                            {
                                this.serialPort1.Open();
                            }
                            this.serialPort1.WriteLine("#AK" + Environment.NewLine);

                            this.retryval = 0;
                            this.readingval.Text = "";
                            this.checktimer.Interval = 500;
                            this.checktimer.Enabled = true;

                            while (this.checkit < 101)
                            {
                                Application.DoEvents();
                            }
                            this.checktimer.Enabled = false;

                            if (this.checkit == 101)
                            {
                                continue;
                            }
                            return false;
                        }
                        return false;
                    }
                    else
                    {
                        if (this.checkit != 100)
                        {
                            break;
                        }
                        if (!this.serialPort1.IsOpen)
                        {
                            this.serialPort1.Open();
                        }
                        this.serialPort1.WriteLine("#AK" + Environment.NewLine);

                        this.retryval = 0;
                        this.readingval.Text = "";
                        this.checktimer.Interval = 500;
                        this.checktimer.Enabled = true;

                        while (this.checkit < 101)
                        {
                            Application.DoEvents();
                        }
                        this.checktimer.Enabled = false;

                        if (this.checkit != 101)
                        {
                            break;
                        }
                    }
                }
                return false;
            }
            catch {
                return false;
            }
        }

        public bool testConnection()
        {
            this.readingval.Text = "";
            this.whatdoin = 6;
            int tries = 0;
            this.checkit = 0;
            
            try
            {
                while (true)
                {
                    this.checkit = 0;
                    this.serialPort1.WriteLine("#TC" + Environment.NewLine);

                    this.retryval = 0;
                    this.checktimer.Enabled = true;

                    while (this.checkit < 1)
                    {
                        Application.DoEvents();
                    }
                    this.checktimer.Enabled = false;

                    if (this.checkit == 1)
                    {
                        return true;
                    }
                    if (this.checkit != 100)
                    {
                        return false;
                    }
                    while (true)
                    {
                        if (!this.serialPort1.IsOpen)
                        {
                            this.serialPort1.Open();
                        }
                        this.serialPort1.WriteLine("#AK" + Environment.NewLine);

                        this.retryval = 0;
                        this.readingval.Text = "";
                        this.checktimer.Interval = 500;
                        this.checktimer.Enabled = true;

                        while (this.checkit < 101)
                        {
                            Application.DoEvents();
                        }
                        this.checktimer.Enabled = false;

                        if (this.checkit == 101)
                        {
                            break;
                        }
                        if (tries >= 3)
                        {
                            tries = 0;
                            return false;
                        }
                        tries++;
                        this.checkit = 100;
                    }
                }
            }
            catch
            {
                return false;
            }
        }

        public bool sendToCloud(string paramstring)
        {
            this.readingval.Text = "";
            this.whatdoin = 10;
            int tries = 0;
            try
            {
                while (true)
                {
                    this.serialPort1.WriteLine("#SC=" + paramstring + Environment.NewLine);

                    this.checkit = 0;
                    this.retryval = 0;
                    this.checktimer.Enabled = true;

                    while (this.checkit < 1)
                    {
                        Application.DoEvents();
                    }
                    if (this.checkit == 1)
                    {

                        if (globalclass.probetype > 0 && globalclass.sensortype.ToLower().Contains("el-wifi-tp"))
                        {
                            this.checkit = 7;
                            this.readingval.Text = "";
                            this.serialPort1.WriteLine("#TP=" + globalclass.probetype.ToString() + Environment.NewLine);

                            this.retryval = 0;
                            this.checktimer.Enabled = true;

                            while (this.checkit < 9)
                            {
                                Application.DoEvents();
                            }
                            this.checktimer.Enabled = false;

                            this.retryval = 0;

                            if (this.checkit == 9)
                            {
                                this.checkit = 1;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (globalclass.sensortype.ToLower().Contains("el-wifi-dtc") || globalclass.sensortype.ToLower().Contains("el-wifi-dtp"))
                        {
                            this.checkit = 7;
                            this.readingval.Text = "";
                            this.serialPort1.WriteLine("#SP=" + globalclass.probetype.ToString() + "," + globalclass.probetype2.ToString() + Environment.NewLine);

                            this.retryval = 0;
                            this.checktimer.Enabled = true;

                            while (this.checkit < 9)
                            {
                                Application.DoEvents();
                            }
                            this.checktimer.Enabled = false;

                            this.retryval = 0;

                            if (this.checkit == 9)
                            {
                                this.checkit = 1;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (globalclass.sensortype.ToLower().Contains("el-wifi-tc"))
                        {
                            this.checkit = 7;
                            this.readingval.Text = "";
                            this.serialPort1.WriteLine("#SP=" + globalclass.probetype.ToString() + Environment.NewLine);

                            this.retryval = 0;
                            this.checktimer.Enabled = true;

                            while (this.checkit < 9)
                            {
                                Application.DoEvents();
                            }
                            this.checktimer.Enabled = false;

                            this.retryval = 0;

                            if (this.checkit == 9)
                            {
                                this.checkit = 1;
                            }
                            else
                            {
                                return false;
                            }
                        }

                        this.readingval.Text = "";
                        this.serialPort1.WriteLine("#DS=" + globalclass.listenerUrl + "," + globalclass.listenerPort.ToString() + Environment.NewLine);

                        this.retryval = 0;
                        this.checktimer.Enabled = true;

                        while (this.checkit < 3)
                        {
                            Application.DoEvents();
                        }

                        if (this.checkit == 3)
                        {
                            byte b = 1;
                            while (true)
                            {
                                this.checkit = 13;
                                this.readingval.Text = "";

                                this.serialPort1.WriteLine("#AS=" + b.ToString() + ",0,0,0,0,0" + Environment.NewLine);

                                this.retryval = 0;
                                this.checktimer.Enabled = true;

                                while (this.checkit < 15)
                                {
                                    Application.DoEvents();
                                }

                                if (this.checkit != 15)
                                {
                                    break;
                                }
                                if ((!globalclass.sensortype.ToLower().Contains("el-wifi-dtc") && !globalclass.sensortype.ToLower().Contains("el-wifi-dtp") && !globalclass.sensortype.ToLower().Contains("el-wifi-th")) || b != 1)
                                {
                                    break;
                                }
                                b += 1;
                            }

                            if (this.checkit == 15)
                            {
                                this.checkit = 3;
                                this.readingval.Text = "";
                                this.serialPort1.WriteLine("#PK" + Environment.NewLine);

                                this.retryval = 0;
                                this.checktimer.Enabled = true;

                                while (this.checkit < 5)
                                {
                                    Application.DoEvents();
                                }

                                if (this.checkit == 5)
                                {
                                    this.readingval.Text = "";
                                    this.serialPort1.WriteLine("#TC" + Environment.NewLine);

                                    this.retryval = 0;
                                    this.checktimer.Enabled = true;

                                    while (this.checkit < 7)
                                    {
                                        Application.DoEvents();
                                    }

                                    if (this.checkit == 7)
                                    {
                                        return true;
                                    }
                                    if (this.checkit != 100)
                                    {
                                        return this.checkit != 8;
                                    }
                                }
                                else if (this.checkit != 100)
                                {
                                    return this.checkit != 6;
                                }
                            }
                            else if (this.checkit != 100)
                            {
                                return this.checkit != 16;
                            }
                        }
                        else if (this.checkit != 100)
                        {
                            return this.checkit != 4;
                        }
                    }
                    else if (this.checkit != 100)
                    {
                        return this.checkit != 2;
                    }

                    while (true)
                    {
                        if (!this.serialPort1.IsOpen)
                        {
                            this.serialPort1.Open();
                        }
                        this.serialPort1.WriteLine("#AK" + Environment.NewLine);

                        this.retryval = 0;
                        this.readingval.Text = "";
                        this.checktimer.Interval = 500;
                        this.checktimer.Enabled = true;

                        while (this.checkit < 101)
                        {
                            Application.DoEvents();
                        }
                        this.checktimer.Enabled = false;

                        if (this.checkit == 101)
                        {
                            break;
                        }
                        if (tries >= 3)
                        {
                            tries = 0;
                            return false;
                        }
                        tries++;
                        this.checkit = 100;
                    }
                }
            }
            catch {
                return false;
            }
        }
    }
}
