/*
 * Parses a comma-separated data-logger export into LogRecord rows and derives the metadata needed
 * to chart it: the title and MAC suffix, which columns belong to the primary (y1) and secondary
 * (y2) axis, the event type, alarm thresholds, decimal places, start and end time, sampling
 * interval and per-column statistics. Load drives everything through ReadLogFile. It reads the
 * first line for the title and for user-calibration and event columns. A second pass then takes
 * the first line without "null" as the column header (InitialiseRecords) and every later such line
 * as a record, with the first data line going to InitialiseFirstRecord. Afterwards CalculateStats,
 * CalculateFrequency and CalculateMinMax fill the summary fields, all readable only through the
 * explicit ILogFile members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Globalization;
using System.Threading;
using Lansano.Library.Component.ErrorLog;

namespace Lansano.Library.Component.LogFile
{
    /// <summary>
    /// A class to load, manage acess and get specs of a log file.
    /// </summary>
    public class LogFile : ILogFile
    {
        #region Internal Variables

        /// <summary>
        /// Count of data lines whose LogRecord came back invalid during the current read; reset at
        /// the start of ReadLogFile and decremented again if InitialiseFirstRecord rescues the
        /// first record.
        /// </summary>
        private int m_errors = 0;

        /// <summary>
        /// Sampling interval in seconds, taken from the gap between the first two records, or 1
        /// when there are fewer than two.
        /// </summary>
        private double m_frequency;
        /// <summary>
        /// Optional error sink; when it is null, LogError writes to the console instead.
        /// </summary>
        private IErrorLog m_errorLog = null;
        string m_filePath = "";
        string m_title = "";
        string m_serialno = "";
        string m_fileName = "";
        string m_macaddress = "";
        string m_highalarmstr = "";
        string m_lowalarmstr = "";
        List<string> m_columns = null;
        List<LogRecord> m_logRecords = null;

        bool m_isFahrenheit = false;
        bool m_isY2Axis = false;
        bool m_isSerialNumber = false;
        /// <summary>
        /// Index of the column whose header equals "serial number" once case and spaces are
        /// ignored, or -1 when there is none.
        /// </summary>
        int m_serialNumberPos = -1;
        /// <summary>
        /// Parsed from the first data row only, alongside the raw text kept in m_serialno.
        /// </summary>
        long m_serialNumber = 0;
        /// <summary>
        /// Column indexes plotted on the primary axis; InitialiseRecords always puts column 2
        /// first, so the i-th entry lines up with a record's y1List[i] in CalculateStats.
        /// </summary>
        List<int> m_y1Pos = null;
        List<int> m_y2Pos = null;
        List<int> m_y1Events = null;
        List<int> m_y2Events = null;

        /// <summary>
        /// Axis ranges set by CalculateMinMax after a successful load, widened so every named alarm
        /// threshold also falls inside them.
        /// </summary>
        double m_y1Min;
        double m_y1Max;
        double m_y2Min;
        double m_y2Max;
        /// <summary>
        /// Alarm thresholds read from the first data row; each "2" field holds a second alarm
        /// column of the same kind when the header has more than one.
        /// </summary>
        double m_y1LowAlarm;
        double m_y1HighAlarm;
        double m_y1LowAlarm2;
        double m_y1HighAlarm2;
        double m_y2LowAlarm;
        double m_y2HighAlarm;
        double m_y2LowAlarm2;
        double m_y2HighAlarm2;

        /// <summary>
        /// Column headers of the alarms; an empty name means that alarm was not found, and
        /// CalculateMinMax uses a non-zero length as its test for whether the matching threshold is
        /// meaningful.
        /// </summary>
        string m_y1LowAlarmName = "";
        string m_y1HighAlarmName = "";
        string m_y1LowAlarmName2 = "";
        string m_y1HighAlarmName2 = "";
        string m_y2LowAlarmName = "";
        string m_y2HighAlarmName = "";
        string m_y2LowAlarmName2 = "";
        string m_y2HighAlarmName2 = "";

        /// <summary>
        /// Number of digits after the decimal point in the first data row's first y1 or y2 value,
        /// used when rounding statistics.
        /// </summary>
        int m_y1NoDecimals;
        int m_y2NoDecimals;

        /// <summary>
        /// Start comes from column 1 of the first data line; end comes from column 1 of the last
        /// record that was accepted as valid.
        /// </summary>
        DateTime m_startTime;
        DateTime m_endTime;

        /// <summary>
        /// True when FindEventColumn recognised one of the event column kinds in the header.
        /// </summary>
        bool m_isEventLogger = false;
        LogEventType m_logEventType = LogEventType.None;
        string m_errorMessage = "";
        string m_errorDetails = "";
        /// <summary>
        /// Set when the first line of the file has a column named exactly "event", ignoring case.
        /// </summary>
        bool m_gotEvents = false;
        /// <summary>
        /// Pipe-separated summary built after reading: each axis column name followed by its max,
        /// min, mean and standard deviation.
        /// </summary>
        string m_fullsessionContent = "";
        string m_currentviewContent = "";
        DataTable m_dataToView = new DataTable();
        /// <summary>
        /// Index of the column named "comments" (case and spaces ignored), or -1; reset on each
        /// first-record pass.
        /// </summary>
        int m_commentsPos = -1;
        string m_comments = "";

        /// <summary>
        /// Gates the branch in ReadLogFile that appends user-calibration probe IDs to the title; it
        /// starts false.
        /// </summary>
        bool showusercal = false;
        #endregion

        #region Public

        #region Constructor

        /// <summary>
        /// Create new instance of class. Optionally pass ErrorLog component to
        /// method at start, so that errors are recorded to it.
        /// </summary>
        public LogFile()
        {
            // The list exists from construction, so RecordCount and the Clear at the start of
            // ReadLogFile work before any load.
            m_logRecords = new List<LogRecord>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the record list is created here as well.
        /// </summary>
        public LogFile(IErrorLog errorLog) : this()
        {
            m_errorLog = errorLog;
        }

        #endregion

        #region Properties Create File

        /// <summary>
        /// Explicit interface implementations: these members are reachable only through an ILogFile
        /// reference, not through a LogFile variable. Columns stays null until a load reaches a
        /// header line.
        /// </summary>
        List<string> ILogFile.Columns { get { return m_columns; } }
        List<LogRecord> ILogFile.Records { get { return m_logRecords; } }
        /// <summary>
        /// Guards against a null list and reports 0 in that case.
        /// </summary>
        int ILogFile.RecordCount { get { return m_logRecords != null ? m_logRecords.Count : 0; } }
        double ILogFile.Frequency { get { return m_frequency; } }
        string ILogFile.FilePath { get { return m_filePath; } }
        string ILogFile.FileName { get { return m_fileName; } }
        string ILogFile.serialNo { get { return m_serialno; } set { m_serialno = value; } }
        string ILogFile.macAddress { get { return m_macaddress; } set { m_macaddress = value; } }
        bool ILogFile.IsEventLogger { get { return m_isEventLogger; } }
        bool ILogFile.gotEvents { get { return m_gotEvents; } }
        LogEventType ILogFile.EventType { get { return m_logEventType; } }
        bool ILogFile.IsFahrenheit { get { return m_isFahrenheit; } }
        bool ILogFile.IsY2Axis { get { return m_isY2Axis; } }
        bool ILogFile.IsSerialNumber { get { return m_isSerialNumber; } }
        List<int> ILogFile.Y1Positions { get { return m_y1Pos; } }
        List<int> ILogFile.Y1Events { get { return m_y1Events; } }
        List<int> ILogFile.Y2Positions { get { return m_y2Pos; } }
        List<int> ILogFile.Y2Events { get { return m_y2Events; } }
        string ILogFile.Y1LowAlarmName { get { return m_y1LowAlarmName; } }
        string ILogFile.Y1HighAlarmName { get { return m_y1HighAlarmName; } }
        string ILogFile.Y1LowAlarmName2 { get { return m_y1LowAlarmName2; } }
        string ILogFile.Y1HighAlarmName2 { get { return m_y1HighAlarmName2; } }
        string ILogFile.Y2LowAlarmName { get { return m_y2LowAlarmName; } }
        string ILogFile.Y2HighAlarmName { get { return m_y2HighAlarmName; } }
        string ILogFile.Y2LowAlarmName2 { get { return m_y2LowAlarmName2; } }
        string ILogFile.Y2HighAlarmName2 { get { return m_y2HighAlarmName2; } }
        double ILogFile.Y1LowAlarm { get { return m_y1LowAlarm; } }
        double ILogFile.Y1HighAlarm { get { return m_y1HighAlarm; } }
        double ILogFile.Y1LowAlarm2 { get { return m_y1LowAlarm2; } }
        double ILogFile.Y1HighAlarm2 { get { return m_y1HighAlarm2; } }
        double ILogFile.Y2LowAlarm { get { return m_y2LowAlarm; } }
        double ILogFile.Y2HighAlarm { get { return m_y2HighAlarm; } }
        double ILogFile.Y2LowAlarm2 { get { return m_y2LowAlarm2; } }
        double ILogFile.Y2HighAlarm2 { get { return m_y2HighAlarm2; } }
        double ILogFile.Y1Min { get { return m_y1Min; } }
        double ILogFile.Y1Max { get { return m_y1Max; } }
        double ILogFile.Y2Min { get { return m_y2Min; } }
        double ILogFile.Y2Max { get { return m_y2Max; } }
        /// <summary>
        /// Writable from outside, but a load overwrites it from the first data row whenever that
        /// row produces a y1 list, and the statistics are rounded during the load, so a value set
        /// afterwards only changes later readers.
        /// </summary>
        int ILogFile.y1NoDecimals { get { return m_y1NoDecimals; } set { m_y1NoDecimals = value; } }
        int ILogFile.y2NoDecimals { get { return m_y2NoDecimals; } }
        DateTime ILogFile.StartTime { get { return m_startTime; } }
        DateTime ILogFile.EndTime { get { return m_endTime; } }

        /// <summary>
        /// Stores the full path and, via FileInfo.Name, the name without its directory, then
        /// parses. A null or empty path makes the FileInfo constructor throw here, before
        /// ReadLogFile's own error handling.
        /// </summary>
        bool ILogFile.Load(string filePath)
        {
            
            m_filePath = filePath;
            FileInfo fi = new FileInfo(filePath);
            m_fileName = fi.Name;
            return ReadLogFile(filePath);
        }
        string ILogFile.Title { get { return m_title; } set { m_title = value; } }
        string ILogFile.highalarmStr { get { return m_highalarmstr; } set { m_highalarmstr = value; } }
        string ILogFile.lowalarmStr { get { return m_lowalarmstr; } set { m_lowalarmstr = value; } }
        /// <summary>
        /// Returns only the header columns of the given file; it leaves this object's columns,
        /// records and error fields untouched.
        /// </summary>
        List<string> ILogFile.LoadColums(string filePath)
        {
            return ReadLogColumns(filePath);
        }
        string ILogFile.ErrorMessage { get { return m_errorMessage; } }
        string ILogFile.ErrorDetails { get { return m_errorDetails; } }
        string ILogFile.fullsessionContent { get { return m_fullsessionContent; } }
        string ILogFile.currentviewContent { get { return m_currentviewContent; } }
        /// <summary>
        /// Callers can replace the table and the comments index; nothing in this class reads the
        /// table.
        /// </summary>
        DataTable ILogFile.dataToView { get { return m_dataToView; } set { m_dataToView = value;} }
        int ILogFile.commentsPos { get { return m_commentsPos; } set { m_commentsPos = value; } }
    #endregion

        #endregion

        #region Private Methods

    /// <summary>
    /// Get log file columns without reading any of the actual log records
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
        private List<string> ReadLogColumns(string filePath)
        {
            // Starts as an empty list, which is what the caller gets back when no line qualifies
            // or reading fails.
            List<string> columns = new List<string>();
            try
            {
                // Any exception from opening or reading the file is caught below and passed to
                // LogError rather than rethrown.
                using (StreamReader reader = new StreamReader(filePath))
                {
                    string line = "";
                    while ((line = reader.ReadLine()) != null)
                    {
                        // A line containing the substring "null" anywhere (case-sensitive) is
                        // skipped, so the header is the first line without it; that line is split
                        // on every comma with no quote handling.
                        if(!line.Contains("null"))
                        {
                            columns = new List<string>(line.Split(','));
                            break;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                LogError("Failed to get log columns: " + ex.Message);
            }
            return columns;
        }

        /// <summary>
        /// Load picolog log file. Set to culture format dd/MM/yyyy because some logs
        /// come in that format so parseExact fails
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool ReadLogFile(string filePath)
        {
            // Becomes true only if the whole parse completes with at least one record; every
            // failure path leaves it false.
            bool success = false;
            // Store culture and set proper datetime culture
            CultureInfo originalculture = Thread.CurrentThread.CurrentCulture;
            CultureInfo c = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            c.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
            Thread.CurrentThread.CurrentCulture = c;
            try
            {
                m_filePath = filePath;
                m_errorMessage = "";
                m_errors = 0;
                // Clearing lets the same object be reloaded without mixing records from the
                // previous file.
                m_logRecords.Clear();
                List<int> events = new List<int>();
                int i;
                using (StreamReader reader = new StreamReader(filePath))
                {
                    // First pass: only the first line is read here, to find the title and special
                    // columns.
                    string line = reader.ReadLine();
                    if(line != null)
                    {
                        // Zero doubles as "not found" for both positions, since column 0 is the
                        // title cell rather than a data column.
                        byte ch1usercalpos = 0;
                        byte ch2usercalpos = 0;
                        Int16 colcnt = -1;
                        // Get title - removing chr(127) terminating character
                        string[] titlesplit = line.Split(',');

                        // colcnt becomes the zero-based column index; header matches are
                        // case-insensitive and exact, so a cell "Event" at index 4 adds 4 to
                        // events.
                        foreach (string col in titlesplit)
                        {
                            colcnt++;
                            // look for user calibration title bar
                            if(col.ToLower() == "ch1 user calibrated" || col.ToLower() == "user calibrated")
                            {
                                // Convert.ToByte throws OverflowException past index 255; that
                                // exception reaches the outer catch and fails the load.
                                ch1usercalpos = Convert.ToByte(colcnt);
                            }
                            else if(col.ToLower() == "ch2 user calibrated")
                            {
                                ch2usercalpos = Convert.ToByte(colcnt);
                            }
                            // This file is definetly event so lets find out which column that is
                            else if(col.ToLower() == "event")
                            {
                                // Every index collected here is passed to each LogRecord
                                // constructor in the second pass.
                                events.Add(colcnt);
                            }
                        }

                        // yes we have user cal
                        if ((ch1usercalpos > 0 || ch2usercalpos > 0) && showusercal)
                        {
                            // Refresh line here
                            line = reader.ReadLine();
                            // split to get the data
                            string[] probeids = line.Split(',');

                            // store the titlebar with no user cal details
                            m_title = titlesplit[0].Replace('\u0007', ' ').Replace('\u007F', ' ').TrimEnd();

                            // check that we have title bar, data in cell, and the datacell is not zero then add the title bar to it
                            if (probeids[ch1usercalpos] != null && probeids[ch1usercalpos] != "" && ch1usercalpos > 0 &&
                                probeids[ch2usercalpos] != null && probeids[ch2usercalpos] != "" && ch2usercalpos > 0)
                            {
                                // The second line supplies probe IDs at the same indexes as the
                                // user-calibration headers; for example ch1 at 5 holding "A1" with
                                // no ch2 column gives "<title> - User Calibrated, Probe ID: A1". A
                                // missing second line makes Split throw into the outer catch.
                                m_title = m_title + " - User Calibrated, CH1 Probe ID: " + probeids[ch1usercalpos] + ", CH2 Probe ID: " + probeids[ch2usercalpos];
                            }
                            else if (probeids[ch1usercalpos] != null && probeids[ch1usercalpos] != "" && ch1usercalpos > 0)
                            {
                                m_title = m_title + " - User Calibrated, Probe ID: " + probeids[ch1usercalpos];
                            }
                            else if (probeids[ch2usercalpos] != null && probeids[ch2usercalpos] != "" && ch2usercalpos > 0)
                            {
                                m_title = m_title + " - User Calibrated, Probe ID: " + probeids[ch2usercalpos];
                            }
                            else
                            {
                                m_title = titlesplit[0] + " - User Calibrated";
                            }
                        }
                        else
                        {
                            // Add a space at start for formatting
                            m_title = " " + titlesplit[0].Replace('\u0007', ' ').Replace('\u007F', ' ').TrimEnd();
                        }

                        // Check if title contains mac address and if so strip it off
                        if (m_title.Contains("98:8B:AD"))
                        {
                            // Everything from the first occurrence of the fixed prefix to the end
                            // of the title moves into m_macaddress, and the title keeps only the
                            // text before it.
                            m_macaddress = m_title.Substring(m_title.IndexOf("98:8B:AD")).Trim();
                            m_title = m_title.Substring(0, m_title.IndexOf("98:8B:AD")).TrimEnd();
                        }
                    }
                }
                // Only set to true here; a file without an "event" header leaves the value from
                // any earlier load.
                if(events.Count > 0)
                {
                    m_gotEvents = true;
                }
                m_currentviewContent = "current";
                // Second pass reopens the file from the start with UTF-7 decoding, so the line
                // used for the title above is read again and becomes the header if it lacks
                // "null".
                using (StreamReader reader = new StreamReader(filePath, Encoding.UTF7))
                {
                    bool firstTime = true;
                    bool initColumns = true;
                    string line;
                    int lineNo = 0;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if(!line.Contains("null"))
                        {
                            // The header must be processed before any record: InitialiseRecords
                            // fills the axis positions and event type that InitialiseFirstRecord
                            // reads.
                            if (initColumns)
                            {
                                m_columns = new List<string>(line.Split(','));
                                InitialiseRecords();
                                initColumns = false;
                            }
                            else
                            {
                                List<string> parts = new List<string>(line.Split(','));
                                // Each data line is split on commas; LogRecord decides validity
                                // from those parts and the event column indexes, and invalid lines
                                // are only counted.
                                LogRecord record = new LogRecord(this, parts, events);
                                if (record.isvalid == true)
                                {
                                    // Column 1 is parsed as the timestamp under the day-first
                                    // culture; a value that cannot be parsed throws and fails the
                                    // whole load, and m_endTime ends on the last valid line.
                                    m_endTime = DateTime.Parse(parts[1]);
                                    m_logRecords.Add(record);
                                }
                                else
                                {
                                    m_errors++;
                                }
                                // The first data line goes to InitialiseFirstRecord whether or not
                                // it was valid; it runs after the add so a rescued invalid record
                                // is appended there exactly once.
                                if (firstTime)
                                {

                                    InitialiseFirstRecord(record, parts);
                                    firstTime = false;
                                }
                                lineNo++;
                            }
                        }
                    }
                }
                // Invalid lines do not stop the load; for example 3 of them give details of the
                // path, a CRLF and "file contains 3 invalid records", while success still depends
                // only on valid records.
                if (m_errors > 0)
                {
                    m_errorMessage = "Invalid records found in log file";
                    m_errorDetails = m_filePath + "\r\n";
                    string lmsg = "file contains " + m_errors.ToString() + " invalid records";
                    m_errorDetails += lmsg;
                    LogError(lmsg);
                }
                //write values 
                i = -1;
                m_fullsessionContent = "";
                // If no header line was found, m_y1Pos can still be null here and the foreach
                // throws into the catch below.
                foreach (int item in m_y1Pos)
                {
                    i += 1;
                    if (m_fullsessionContent != "")
                    { m_fullsessionContent += "|" + m_columns[item].ToString(); }
                    else { m_fullsessionContent += m_columns[item].ToString(); }
                    // With no valid records, CalculateStats throws because Average is called on an
                    // empty list, so the load fails here rather than succeeding with no data.
                    CalculateStats(i, "y1");
                }
                i = -1;
                foreach (int item in m_y2Pos)
                {
                    i += 1;
                    if (m_fullsessionContent != "")
                    { m_fullsessionContent += "|" + m_columns[item].ToString(); }
                    else { m_fullsessionContent += m_columns[item].ToString(); }
                    CalculateStats(i, "y2");
                }
                success = m_logRecords.Count > 0;
            }
            catch (Exception e)
            {
                // Any failure clears the records and the path and fills both error fields, while
                // m_fileName from Load is left in place.
                m_errorMessage = "Failed to open log file";
                m_errorDetails = m_filePath + "\r\n";
                m_errorDetails += e.Message;
                LogError("Failed to open log file: " + e.Message);
                m_logRecords.Clear();
                m_filePath = "";
            }
            if (success)
            {
                // Frequency and axis ranges are computed only after a successful parse, because
                // both walk m_logRecords.
                CalculateFrequency();
                CalculateMinMax();
                // for some reason count files appears to miss first event - my hack is to
                // deduct one frequency from start time
                if (m_logEventType == LogEventType.Count)
                {
                    // The cast truncates the interval to whole seconds, so 60.0 moves the start
                    // back one minute while an interval below one second moves it by zero.
                    m_startTime -= new TimeSpan(0, 0, (int)m_frequency);
                }
            }
            // Restore original culture after we have parsed 
            Thread.CurrentThread.CurrentCulture = originalculture;
            return success;
        }


        /// <summary>
        /// Find out in items we are interested in - alarms, temps etc
        /// </summary>
        private void InitialiseRecords()
        {
            // Column 2's unit in parentheses is the reference: each later column with a unit equal
            // to it (ignoring case) joins y1 and any other unit goes to y2. For example [id, time,
            // "T1 (°C)", "T2 (°C)", "Hum (%RH)"] gives y1 [2,3] and y2 [4]. Columns without
            // parentheses are ignored, and fewer than three columns makes m_columns[2] throw.
            m_y1Pos = new List<int>();
            m_y2Pos = new List<int>();
            m_y1Pos.Add(2); // 1st pos is sample id, 2nd pos is real time
            string siUnits = "";
            string prevSiUnits = GetAxisType(m_columns[2]);
            for (int i = 3; i < m_columns.Count; i++)
            {
                siUnits = GetAxisType(m_columns[i]);
                if (siUnits != "")
                {
                    if (siUnits.ToLower() == prevSiUnits.ToLower())
                    {
                        m_y1Pos.Add(i);
                    }
                    else
                    {
                        m_y2Pos.Add(i);
                        m_isY2Axis = true;
                    }
                }
            }

            // Sets m_logEventType as a side effect; the return value is not needed here.
            FindEventColumn(); // Find logger type - state/rising/falling
            m_isEventLogger = m_logEventType != LogEventType.None ? true : false;
            // Substring match after removing spaces and lowercasing each header, so "Temp (°F)"
            // matches "(°f)".
            int pos = GetFieldPosition(m_columns, "(°f)", false);
            m_isFahrenheit = (pos == -1) ? false : true;
            // Exact match after the same normalisation, so "Serial Number" matches while "Serial
            // Number 2" does not.
            m_serialNumberPos = GetFieldPosition(m_columns, "serial number", true);
            m_isSerialNumber = (m_serialNumberPos == -1) ? false : true;

        }

        /// <summary>
        /// Get the alarm values and range. Only reliable on 1st record. Need to get last record for upper range
        /// </summary>
        /// <param name="record"></param>
        /// <param name="parts"></param>
        private void InitialiseFirstRecord(LogRecord record, List<string> parts)
        {
            // Reads thresholds, start time, comments and serial columns, and the decimal places
            // from the first data row, tracking which alarm columns were used so the later "last
            // occurrence" searches do not repeat them.
            bool foundY1Low = false;
            bool foundY1High = false;
            int low1Pos = -1;
            int high1Pos = -1;
            bool foundY2Low = false;
            bool foundY2High = false;
            int low2Pos = -1;
            int high2Pos = -1;
            m_commentsPos = -1;
            m_startTime = DateTime.Parse(parts[1]);
            // The first column containing "low alarm" but not "low alarm rh", ignoring case, so a
            // humidity alarm is left for the y2 search below.
            int pos = GetFieldPosition2(m_columns, "low alarm", "low alarm rh");
            if (pos != -1)
            {
                if (m_y1Pos.Count > 0)
                {
                    // Counts how many y1 columns lie before the alarm column; with y1Pos [2,3] and
                    // the alarm at 5 the count is 2 and the value goes to the second slot, while
                    // with y1Pos [2] and the alarm at 4 it stays in the first.
                    byte cnt = 0;
                    foreach (int y1 in m_y1Pos)
                    {
                        if (pos > y1)
                        {
                            cnt++;
                        }
                    }
                    if (cnt > 1)
                    {
                        foundY1Low = true;
                        m_y1LowAlarmName2 = m_columns[pos];
                        // Parses with the thread's invariant-based culture; an empty or
                        // non-numeric cell throws and fails the whole load.
                        m_y1LowAlarm2 = Convert.ToDouble(parts[pos]);
                        low1Pos = pos;
                    }
                    else
                    {
                        foundY1Low = true;
                        m_y1LowAlarmName = m_columns[pos];
                        m_y1LowAlarm = Convert.ToDouble(parts[pos]);
                        low1Pos = pos;
                    }
                }
                else
                {
                    foundY1Low = true;
                    m_y1LowAlarmName = m_columns[pos];
                    m_y1LowAlarm = Convert.ToDouble(parts[pos]);
                    low1Pos = pos;
                }
            }
            pos = GetFieldPosition2(m_columns, "high alarm", "high alarm rh");
            if (pos != -1)
            {
                if (m_y1Pos.Count > 0)
                {
                    byte cnt = 0;
                    foreach (int y1 in m_y1Pos)
                    {
                        if (pos > y1)
                        {
                            cnt++;
                        }
                    }
                    if (cnt > 1)
                    {
                        foundY1High = true;
                        m_y1HighAlarmName2 = m_columns[pos];
                        m_y1HighAlarm2 = Convert.ToDouble(parts[pos]);
                        high1Pos = pos;
                    }
                    else
                    {
                        foundY1High = true;
                        m_y1HighAlarmName = m_columns[pos];
                        m_y1HighAlarm = Convert.ToDouble(parts[pos]);
                        high1Pos = pos;
                    }
                }
                else
                {
                    foundY1High = true;
                    m_y1HighAlarmName = m_columns[pos];
                    m_y1HighAlarm = Convert.ToDouble(parts[pos]);
                    high1Pos = pos;
                }
            }
            // With no low or high alarm columns, a column named exactly "warning level" is used as
            // the low alarm instead.
            if (!foundY1Low && !foundY1High)
            {
                pos = GetFieldPosition(m_columns, "warning level", true);
                if (pos != -1)
                {
                    m_y1LowAlarmName = m_columns[pos];
                    m_y1LowAlarm = Convert.ToDouble(parts[pos]);
                }
            }
            else
            {
                if (foundY1Low)
                {
                    // A later matching column fills the second slot; comparing against the first
                    // position prevents a single alarm column from filling both.
                    pos = GetLastFieldPosition2(m_columns, "low alarm", "low alarm rh");
                    if (pos != -1 && pos != low1Pos)
                    {
                        m_y1LowAlarmName2 = m_columns[pos];
                        m_y1LowAlarm2 = Convert.ToDouble(parts[pos]);
                    }
                }
                if (foundY1High)
                {
                    pos = GetLastFieldPosition2(m_columns, "high alarm", "high alarm rh");
                    if (pos != -1 && pos != high1Pos)
                    {
                        m_y1HighAlarmName2 = m_columns[pos];
                        m_y1HighAlarm2 = Convert.ToDouble(parts[pos]);
                    }
                }
            }
            // The notfield text is not expected in real headers, so in practice every column
            // containing "low alarm rh" qualifies for the y2 low alarm.
            pos = GetFieldPosition2(m_columns, "low alarm rh", "low alarm dummystringtoignore");
            if (pos != -1)
            {
                foundY2Low = true;
                m_y2LowAlarmName = m_columns[pos];
                m_y2LowAlarm = Convert.ToDouble(parts[pos]);
                low2Pos = pos;
            }
            pos = GetFieldPosition2(m_columns, "high alarm rh", "high alarm dummystringtoignore");
            if (pos != -1)
            {
                foundY2High = true;
                m_y2HighAlarmName = m_columns[pos];
                m_y2HighAlarm = Convert.ToDouble(parts[pos]);
                high2Pos = pos;
            }
            if (foundY2Low)
            {
                pos = GetLastFieldPosition2(m_columns, "low alarm rh", "low alarm dummystringtoignore");
                if (pos != -1 && pos != low2Pos)
                {
                    m_y2LowAlarmName2 = m_columns[pos];
                    m_y2LowAlarm2 = Convert.ToDouble(parts[pos]);
                }
            }
            if (foundY2High)
            {
                pos = GetLastFieldPosition2(m_columns, "high alarm rh", "high alarm dummystringtoignore");
                if (pos != -1 && pos != high2Pos)
                {
                    m_y2HighAlarmName2 = m_columns[pos];
                    m_y2HighAlarm2 = Convert.ToDouble(parts[pos]);
                }
            }
            // Get comments and put it as comments field
            pos = GetFieldPosition(m_columns, "comments", true);
            {
                if (pos != -1)
                {
                    m_commentsPos = pos;
                }
            }
            // The serial number comes from the first data row only; a row too short to reach that
            // column clears the flag, and non-numeric text makes Convert.ToInt64 throw and fail
            // the load.
            if (m_isSerialNumber && parts.Count > m_serialNumberPos)
            {
                m_serialNumber = Convert.ToInt64(parts[m_serialNumberPos]);
                m_serialno = parts[m_serialNumberPos];
            }
            else
            {
                m_isSerialNumber = false;
            }

            // Get y1 no. decimals
            if (record.y1List != null)
            {
                if (record.y1List.Count > 0)
                {
                    for (int i = 0; i < parts.Count; i++)
                    {
                        try
                        {
                            if (Convert.ToDouble(parts[i], CultureInfo.InvariantCulture) == record.y1List[0])
                            {
                                string[] temp = parts[i].Split('.');
                                if (temp.Length > 1)
                                {
                                    m_y1NoDecimals = temp[1].Length;
                                }
                                else
                                {
                                    m_y1NoDecimals = 0;
                                }
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    m_y1NoDecimals = 2;
                }
            }

            // Get y2 no. decimals
            if (record.y2List != null)
            {
                if (record.y2List.Count > 0)
                {
                    for (int i = 0; i < parts.Count; i++)
                    {
                        try
                        {
                            if (Convert.ToDouble(parts[i], CultureInfo.InvariantCulture) == record.y2List[0])
                            {
                                string[] temp = parts[i].Split('.');
                                if (temp.Length > 1)
                                {
                                    m_y2NoDecimals = temp[1].Length;
                                }
                                else
                                {
                                    m_y2NoDecimals = 0;
                                }
                                break;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    m_y2NoDecimals = 2;
                }
            }
            // No valid records so must be an event logger with missing data - assume -1
            if (!record.isvalid && m_isEventLogger && (m_logEventType == LogEventType.Rising || m_logEventType == LogEventType.Falling))
            {
                record.y1List.Add(-1);
                record.isvalid = true;
                m_errors--;
                m_logRecords.Add(record);
            }
        }

        /// <summary>
        /// Return string units eg (oC)
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private string GetAxisType(string column)
        {
            // Returns the text from the first '(' through the first ')', inclusive, so "Temp (°C)"
            // gives "(°C)"; no pair, or a ')' before the first '(', gives an empty string, and a
            // null column is caught and also gives empty.
            string axis = "";
            try
            {
                int index1 = -1;
                int index2 = column.IndexOf("(");
                if (index2 != -1)
                {
                    index1 = column.IndexOf(")");
                    if (index1 != -1 && index1 > index2)
                    {
                        axis = column.Substring(index2, (index1 - index2) + 1);
                    }
                }
            }
            catch (Exception)
            {
            }
            return axis;
        }

        /// <summary>
        /// return position in column (first occurance)
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="field"></param>
        /// <param name="equals"></param>
        /// <returns></returns>
        private int GetFieldPosition(List<string> columns, string field, bool equals)
        {
            // Each header is lowercased but field is not, so callers must pass lowercase text;
            // spaces are removed from both. First throws when nothing matches, and that exception
            // is swallowed to return -1.
            int pos = -1;
            try
            {
                if(equals)
                {
                    pos = columns.Select((item, i) => new { Item = item, Index = i }).First(x => x.Item.ToLower().Replace(" ", "") == field.Replace(" ", "")).Index;
                }
                else
                {
                    pos = columns.Select((item, i) => new { Item = item, Index = i }).First(x => x.Item.ToLower().Replace(" ", "").Contains(field.Replace(" ", ""))).Index;
                }
            }
            catch(Exception)
            {
            }
            return pos;
        }

        /// <summary>
        /// return position in column (first occurance) excluding "notfield"
        /// Used when you have two fields containing similar string - high alarm and high alarm rh
        /// and want to return one only
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="field"></param>
        /// <param name="notfield"></param>
        /// <returns></returns>
        private int GetFieldPosition2(List<string> columns, string field, string notfield)
        {
            // Case-insensitive substring search with spaces kept; for headers "High Alarm" and
            // "High Alarm RH" with field "high alarm" and notfield "high alarm rh", only the first
            // qualifies.
            int pos = -1;
            int itempos = -1;
            try
            {
                foreach(string item in columns)
                {
                    itempos++;
                    if (item.ToLower().Contains(field.ToLower()) && !item.ToLower().Contains(notfield.ToLower()))
                    {
                        pos = itempos;
                        break;
                    }
                }
            }
            catch (Exception)
            { 
            }
            return pos;
        }

        /// <summary>
        /// return position in column (last occurance) excluding "notfield"
        /// Used when you have two fields containing similar string - high alarm and high alarm rh
        /// and want to return one only
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="field"></param>
        /// <param name="notfield"></param>
        /// <returns></returns>
        private int GetLastFieldPosition2(List<string> columns, string field, string notfield)
        {
            // Same test as GetFieldPosition2, but the loop runs to the end so the index of the
            // last match wins.
            int pos = -1;
            int itempos = -1;
            try
            {
                foreach (string item in columns)
                {
                    itempos = itempos + 1;
                    if (item.ToLower().Contains(field.ToLower()) && !item.ToLower().Contains(notfield.ToLower()))
                    {
                        pos = itempos;
                    }
                }
            }
            catch (Exception)
            {
            }
            return pos;
        }

        /// <summary>
        /// return position in column (last occurance)
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="field"></param>
        /// <param name="equals"></param>
        /// <returns></returns>
        private int GetLastFieldPosition(List<string> columns, string field, bool equals)
        {
            // Same normalisation as GetFieldPosition, taking the last matching header; no match
            // throws inside Last and returns -1.
            int pos = -1;
            try
            {
                if (equals)
                {
                    pos = columns.Select((item, i) => new { Item = item, Index = i }).Last(
                        x => x.Item.ToLower().Replace(" ", "") == field.Replace(" ", "")).Index;
                }
                else
                {
                    pos = columns.Select((item, i) => new { Item = item, Index = i }).Last(
                        x => x.Item.ToLower().Replace(
                        " ", "").Contains(field.Replace(" ", ""))).Index;
                }
            }
            catch(Exception)
            {
            }
            return pos;
        }


        /// <summary>
        /// Read first two records and get the time difference
        /// </summary>
        private void CalculateFrequency()
        {
            // Errors are only logged, so the previous interval value stays in place if anything
            // here throws.
            try
            {
                if (m_logRecords.Count > 1)
                {
                    // Only the first two records are compared: timestamps a minute apart give 60,
                    // and equal timestamps give 0.
                    DateTime date1 = m_logRecords.Take(1).Single().dt;
                    DateTime date2 = m_logRecords.Skip(1).Take(1).Single().dt;
                    TimeSpan ts = date2 - date1;
                    m_frequency = ts.TotalSeconds;
                }
                else
                {
                    // A single record has no gap to measure, so the interval defaults to one
                    // second.
                    m_frequency = 1;
                }
            }
            catch (Exception e)
            {
                LogError("Failed to calculate log frequency: " + e.Message);
            }
        }



        /// <summary>
        /// Calculate min,max, mean and deviation value for each column
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="whichone"></param>
        private void CalculateStats(int pos, string whichone)
        {
            // -999999 marks min and max as unseeded, so the first value read seeds both.
            double min_y1 = -999999;
            double max_y1 = -999999;
            double y_avg = 0;
            double y_val, y_val2;
            double standardDeviation = 0;
            List<double> statList = new List<double>();

            // pos indexes the axis list, not the file column: y2 stats at pos 0 read each record's
            // y2List[0].
            foreach (LogRecord record in m_logRecords)
            {
                if (whichone == "y1")
                {
                    y_val = record.y1List[pos];
                    statList.Add(y_val);
                    if (min_y1 == -999999) { min_y1 = y_val; }
                    else { if (y_val < min_y1) min_y1 = y_val; }
                    y_val2 = record.y1List[pos];
                    if (max_y1 == -999999) { max_y1 = y_val2; }
                    else { if (y_val2 > max_y1) max_y1 = y_val2; }
                }
                else
                {
                    y_val = record.y2List[pos];
                    statList.Add(y_val);
                    if (min_y1 == -999999) { min_y1 = y_val; }
                    else { if (y_val < min_y1) min_y1 = y_val; }
                    y_val2 = record.y2List[pos];
                    if (max_y1 == -999999) { max_y1 = y_val2; }
                    else { if (y_val2 > max_y1) max_y1 = y_val2; }
                }
            }
            
            // Mean and population standard deviation (dividing by the count) are rounded to
            // m_y1NoDecimals for both axes; values 1, 2, 3 with 0 decimals give a mean of 2 and an
            // unrounded SD of about 0.816, which rounds to 1. An empty record list makes Average
            // throw.
            y_avg = Math.Round(statList.Average(), m_y1NoDecimals);
            standardDeviation = Math.Round(Math.Sqrt(statList.Average(v => Math.Pow(v - y_avg, 2))), m_y1NoDecimals);


            // Appends "|max|min|avg|sd" after the column name the caller already wrote; ToString
            // uses the thread culture, so decimals appear with '.'.
            m_fullsessionContent += "|" + max_y1.ToString() + "|" + min_y1.ToString() + "|" + y_avg.ToString() + "|" + standardDeviation.ToString();
        }

        private void CalculateMinMax()
        {
            try
            {
                // Starts from fixed bounds so the first record narrows them; each record
                // contributes its own min and max across all y1 (and, for two-axis files, y2)
                // values.
                m_y1Min = 9999.9;
                m_y2Min = 9999.9;
                m_y1Max = -9999.9;
                m_y2Max = -9999.9;
                double min;
                double max;
                foreach (LogRecord record in m_logRecords)
                {
                    // Min and Max throw on an empty list; the catch below only logs it, so the
                    // ranges stay as far as the loop got.
                    min = record.y1List.Min();
                    if (min < m_y1Min) m_y1Min = min;
                    max = record.y1List.Max();
                    if (max > m_y1Max) m_y1Max = max;
                    if (m_isY2Axis)
                    {
                        min = record.y2List.Min();
                        if (min < m_y2Min) m_y2Min = min;
                        max = record.y2List.Max();
                        if (max > m_y2Max) m_y2Max = max;
                    }
                }
                // Take into account alarms in setting max/min levels
                if (m_y1LowAlarmName.Length > 0)
                {
                    if (m_y1LowAlarm < m_y1Min) m_y1Min = m_y1LowAlarm;
                    if (m_y1LowAlarm > m_y1Max) m_y1Max = m_y1LowAlarm;
                }
                if (m_y1LowAlarmName2.Length > 0)
                {
                    if (m_y1LowAlarm2 < m_y1Min) m_y1Min = m_y1LowAlarm2;
                    if (m_y1LowAlarm2 > m_y1Max) m_y1Max = m_y1LowAlarm2;
                }
                if (m_y1HighAlarmName.Length > 0)
                {
                    if (m_y1HighAlarm < m_y1Min) m_y1Min = m_y1HighAlarm;
                    if (m_y1HighAlarm > m_y1Max) m_y1Max = m_y1HighAlarm;
                }
                if (m_y1HighAlarmName2.Length > 0)
                {
                    if (m_y1HighAlarm2 < m_y1Min) m_y1Min = m_y1HighAlarm2;
                    if (m_y1HighAlarm2 > m_y1Max) m_y1Max = m_y1HighAlarm2;
                }

                if (m_y2LowAlarmName.Length > 0)
                {
                    if (m_y2LowAlarm < m_y2Min) m_y2Min = m_y2LowAlarm;
                    if (m_y2LowAlarm > m_y2Max) m_y2Max = m_y2LowAlarm;
                }
                if (m_y2LowAlarmName2.Length > 0)
                {
                    if (m_y2LowAlarm2 < m_y2Min) m_y2Min = m_y2LowAlarm2;
                    if (m_y2LowAlarm2 > m_y2Max) m_y2Max = m_y2LowAlarm2;
                }
                if (m_y2HighAlarmName.Length > 0)
                {
                    if (m_y2HighAlarm < m_y2Min) m_y2Min = m_y2HighAlarm;
                    if (m_y2HighAlarm > m_y2Max) m_y2Max = m_y2HighAlarm;
                }
                if (m_y2HighAlarmName2.Length > 0)
                {
                    if (m_y2HighAlarm2 < m_y2Min) m_y2Min = m_y2HighAlarm2;
                    if (m_y2HighAlarm2 > m_y2Max) m_y2Max = m_y2HighAlarm2;
                }
            }
            catch (Exception e)
            {
                LogError("Failed to calculate min/max values: " + e.Message);
            }
        }

        /// <summary>
        /// Every error message from this class goes through here, to the injected error log when
        /// there is one and to the console otherwise.
        /// </summary>
        private void LogError(string message)
        {
            if (m_errorLog != null)
            {
                m_errorLog.Error(message);
            }
            else
            {
                Console.WriteLine(message);
            }
        }

        /// <summary>
        /// Checks falling, rising, state and count in that order and keeps the first kind found.
        /// Matching ignores case and spaces, so a header "Events (Count per minute)" contains
        /// "(countper)" and gives Count.
        /// </summary>
        private LogEventType FindEventColumn()
        {
            m_logEventType = LogEventType.None;
            if (GetFieldPosition(m_columns, "(falling)", false) != -1)
            {
                m_logEventType = LogEventType.Falling;
            }
            else if (GetFieldPosition(m_columns, "(rising)", false) != -1)
            {
                m_logEventType = LogEventType.Rising;
            }
            else if (GetFieldPosition(m_columns, "(state)", false) != -1)
            {
                m_logEventType = LogEventType.State;
            }
            else if (GetFieldPosition(m_columns, "(count per)", false) != -1)
            {
                m_logEventType = LogEventType.Count;
            }
            return m_logEventType;
        }


        #endregion

    }
}
