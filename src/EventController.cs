/// <summary>
/// Only declares MethodContainer, the signature of a handler that takes an EventData.
/// </summary>
public class EventController
{
	public delegate void MethodContainer(EventData data);
}
