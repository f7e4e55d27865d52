using System;
using System.ServiceModel;

namespace KactusDiscovery
{
/// <summary>
/// Builds the WCF session channel to the application server: valueA is its host name and valueB its
/// TCP port.
/// </summary>
public class ServiceWrapper<T>
{
	public T Channel { get; private set; }

	public ServiceWrapper(String valueA, String valueB)
	{
		ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), "net.tcp://" + valueA + ":" + valueB + "/KSlCapruWCF");
		Channel = factory.CreateChannel();
	}
}
}
