/*
 * Event object that carries one channel, set through its constructor and read-only from outside.
 */
using ElreRia.Model.Interfaces;

public class MresPLayerMonitorOpenedEvent
{
	public IChannel Channel { get; private set; }

	public MresPLayerMonitorOpenedEvent(IChannel channel)
	{
		Channel = channel;
	}
}
