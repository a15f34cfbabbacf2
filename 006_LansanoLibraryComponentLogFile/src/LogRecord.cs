/*
 * Turns one split log line into a timestamp and lists of readings and event values for the first
 * axis and, optionally, the second. For each reading column, the first event column that follows
 * it (and comes before the next reading column, if any) supplies that reading's event value;
 * otherwise the event value is 0. Parse failures mark the record invalid instead of throwing.
 */
#region using
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace Lansano.Library.Component.LogFile
{
	/// <summary>
	/// y2List is null when the file has no second axis, but y2Events is always an allocated list.
	/// </summary>
	public struct LogRecord
	{
		public bool isvalid;
		public DateTime dt;
		public List<double> y1List;
		public List<double> y2List;
		public List<int> y1Events;
		public List<int> y2Events;

		public LogRecord(ILogFile logFile, List<string> parts,List<int> eventpos)
		{
			isvalid = true;

			y1List = new List<double>();
			y2List = logFile.IsY2Axis ? new List<double>() : null;
			// The 1970 epoch stays in place if parts[1] fails to parse.
			dt = new DateTime(1970, 1, 1, 0, 0, 0,0);

			y1Events = new List<int>();
			y2Events = new List<int>();

			int i = 0;
			try
			{
				// Column 1 holds the timestamp; column 0 is not read.
				dt = DateTime.Parse(parts[1]);

				foreach (int pos in logFile.Y1Positions)
				{
					// i is incremented first, so Y1Positions[i] is the next reading column.
					// Example: positions {2,5} and eventpos {4}. For column 2, i is 1, and 4 lies
					// between 2 and 5, so parts[4] is its event value. For column 5, i is 2, which
					// is the last entry; no event column exceeds 5, so 0 is added.
					i++;
					double y;
					if (Double.TryParse(parts[pos], out y))
					{
						bool exitflag = false;
						y1List.Add(y);
						foreach (int ep in eventpos)
						{
                            if (i < logFile.Y1Positions.Count)
                            {
                                if (ep > pos && ep < logFile.Y1Positions[i])
                                {
                                    // Non-numeric or out-of-range text makes Convert.ToInt16
                                    // throw. The catch then marks the whole record invalid and
                                    // skips the remaining columns.
                                    y1Events.Add((int)Convert.ToInt16(parts[ep]));
                                    exitflag = true;
                                    break;
                                }
                            }
                            else
                            {
                                if (ep > pos)
                                {
                                    y1Events.Add((int)Convert.ToInt16(parts[ep]));
                                    exitflag = true;
                                    break;
                                }                               
                            }
						}
						if (! exitflag)
						y1Events.Add(0);
					}
					else
						isvalid = false;
				}

				// Resets i because it indexes Y2Positions the same way.
				i = 0;
				if (logFile.IsY2Axis)
				{
					foreach (int pos in logFile.Y2Positions)
					{
						i++;
						double y;
						if (Double.TryParse(parts[pos], out y))
						{
							bool exitflag = false;
							y2List.Add(y);
							foreach (int ep in eventpos)
							{
                                if (i < logFile.Y2Positions.Count)
                                {
                                    if (ep > pos && ep < logFile.Y2Positions[i])
                                    {
                                        y2Events.Add((int)Convert.ToInt16(parts[ep]));
                                        exitflag = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (ep > pos)
                                    {
                                        y2Events.Add((int)Convert.ToInt16(parts[ep]));
                                        exitflag = true;
                                        break;
                                    }  
                                }							
							}
							if (!exitflag)
							y2Events.Add(0);
						}
						else
							isvalid = false;
					}
				}
			}
			catch (Exception)
			{
				// Also catches a bad date or a position beyond the end of parts. Values added
				// before the failure stay in the lists.
				isvalid = false;
			}
		}
	}
}
