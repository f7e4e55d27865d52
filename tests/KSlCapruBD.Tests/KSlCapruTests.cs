using System;
using Xunit;
using KSlCapruBD;

namespace KSlCapruBD.Tests
{
public class KSlCapruTests
{
	[Fact]
	public void AS_DataRequest_ConValorQueNoEsArreglo_LanzaInvalidCast()
	{
		KSlCapru kslcapru = new KSlCapru();
		Assert.Throws<InvalidCastException>(() => kslcapru.AS_DataRequest("proveedor", 5));
	}
}
}
