#region using
#endregion

namespace Lansano.Library.Component.LogFile
{
	/// <summary>
	/// Kind of event a logger records.
	/// </summary>
	public enum LogEventType
	{
		None, 
		State,
		Rising,
		Falling,
		Count
	}
}
