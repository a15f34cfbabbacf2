#region using
#endregion

namespace Lansano.Library.Component.LogFile
{
	/// <summary>
	/// Kind of event a logger records. LogFile sets the first five; the other names are the ones
	/// the chart and viewer test, each the same value as the kind LogFile produces for it.
	/// </summary>
	public enum LogEventType
	{
		None, 
		State,
		Rising,
		Falling,
		Count,

		// A plain readings logger (no event column): its statistics are shown.
		Statistic = None,
		RisingEdge = Rising,
		FallingEdge = Falling,
		// The on/off kinds, drawn on the fixed -0.2 to 1.2 axis.
		ArmEvents = State,
		ButtonEvents = Rising,
		AlarmEvents = Falling
	}
}
