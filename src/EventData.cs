using System.Collections.Generic;

/// <summary>
/// An event's name and its optional values, e.g. "fromuser" for a resolution change.
/// </summary>
public class EventData
{
	public string Name;
	public Dictionary<string, object> Data = new Dictionary<string, object>();

	public EventData(string name)
	{
		Name = name;
	}
}
