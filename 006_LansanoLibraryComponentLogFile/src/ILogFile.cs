/*
 * Declares what a parsed log file exposes: the columns and records, the axis column positions, the
 * alarm limits and value ranges, the start and end times, and error text. Load and LoadColums each
 * take a file path. LogRecord's constructor reads IsY2Axis, Y1Positions and Y2Positions to decide
 * which columns of a split line hold readings, so these must be set before any record is built.
 */
#region using
using System;
using System.Collections.Generic;
using System.Data;
#endregion

namespace Lansano.Library.Component.LogFile
{
	public interface ILogFile
	{
		string FilePath { get; }
		string FileName { get; }
		string Title { get; set; }
		List<string> Columns { get; }
		List<LogRecord> Records { get; }
		int RecordCount { get; }
		double Frequency { get; }
		bool IsEventLogger { get; }
		LogEventType EventType { get; }
		bool IsFahrenheit { get; }

		/// <summary>
		/// When false, LogRecord leaves its y2List null and never reads Y2Positions.
		/// </summary>
		bool IsY2Axis { get; }
		bool gotEvents { get; }
		bool IsSerialNumber { get; }
		/// <summary>
		/// Column indexes into a split line, in ascending order. LogRecord parses one reading per
		/// entry and pairs it with the first event column after it and before the next entry.
		/// </summary>
		List<int> Y1Positions { get; }
		List<int> Y2Positions { get; }
		List<int> Y1Events { get; }
		List<int> Y2Events { get; }

		string Y1LowAlarmName { get; }
		string Y1HighAlarmName { get; }
		double Y1LowAlarm { get; }
		double Y1HighAlarm { get; }

		string Y1LowAlarmName2 { get; }
		string Y1HighAlarmName2 { get; }
		double Y1LowAlarm2 { get; }
		double Y1HighAlarm2 { get; }

		string Y2LowAlarmName { get; }
		string Y2HighAlarmName { get; }
		double Y2LowAlarm { get; }
		double Y2HighAlarm { get; }

		string Y2LowAlarmName2 { get; }
		string Y2HighAlarmName2 { get; }
		double Y2LowAlarm2 { get; }
		double Y2HighAlarm2 { get; }

		double Y1Min { get; }
		double Y1Max { get; }
		double Y2Min { get; }
		double Y2Max { get; }

		int y1NoDecimals { get; set; }
		int y2NoDecimals { get; }

		DateTime StartTime { get; }
		DateTime EndTime { get; }

		bool Load(string filePath);
		List<String> LoadColums(string filePath);

		
		string ErrorMessage { get; }
		string ErrorDetails { get; }
		string fullsessionContent { get; }
		string currentviewContent { get; }
		string serialNo { get; set; }
		string macAddress { get; set; }
		string highalarmStr { get; set; }
		string lowalarmStr { get; set; }
		DataTable dataToView { get; set; }
		int commentsPos { get; set; }
	}
}
