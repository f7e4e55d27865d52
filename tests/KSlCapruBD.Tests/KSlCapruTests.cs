using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using Xunit;
using KSlCapruBD;

namespace KSlCapruBD.Tests
{
/// <summary>
/// Drives KSlCapru as a COM client does, against the stand-in server hosted on a free loopback port.
/// </summary>
public class KSlCapruTests : IDisposable
{
	/// <summary>
	/// The message the tests expect in a COMException when a call hits a dropped or timed-out
	/// connection.
	/// </summary>
	const string Inactividad = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
	readonly int puerto;
	ServiceHost host;
	readonly KSlCapru kslcapru = new KSlCapru();
	object dataOut, ownerData;
	string txtError;

	public KSlCapruTests()
	{
		// Binding to port 0 lets the OS pick a free port; the listener is stopped so the host can
		// open that same port.
		TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
		libre.Start();
		puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
		libre.Stop();
		host = BridgeServer.BridgeServer.Abrir(puerto);
		kslcapru.Set_Appserver("localhost", puerto.ToString());
	}

	public void Dispose()
	{
		// Abort tears the host down at once, without the graceful shutdown that Close waits for.
		host.Abort();
	}

	void Login(string usuario, int esperado)
	{
		Assert.Equal(esperado, kslcapru.ProgramLogin(new object[] { usuario }, out dataOut, out txtError));
	}

	void Reiniciar()
	{
		// Aborting drops every open session, and logueado is per session, so the client must log
		// in again on the new host.
		host.Abort();
		host = BridgeServer.BridgeServer.Abrir(puerto);
	}

	[Fact]
	public void AS_DataRequest_ConValorQueNoEsArreglo_LanzaInvalidCast()
	{
		// No login happens here, yet the test expects InvalidCastException rather than a server
		// fault, so the cast of Data must fail before any call goes out.
		Assert.Throws<InvalidCastException>(() => kslcapru.AS_DataRequest("proveedor", 5));
	}

	[Fact]
	public void ProgramLogin_DevuelveUsuario_OElRechazoDelServidor()
	{
		Login("ana", 0);
		Assert.Equal(new object[] { "ana" }, dataOut);
		Assert.Equal("", txtError);
		Login("", 1);
		Assert.Contains("Usuario no válido", txtError);
	}

	[Fact]
	public void AS_ApplyUpdates_Y_AS_GetRecords_DevuelvenElPaquete()
	{
		Login("ana", 0);
		int errores, registros;
		object parametros = DBNull.Value;
		Assert.Equal(DBNull.Value, kslcapru.AS_ApplyUpdates("Paquetes", new byte[] { 1, 2, 3 }, 0, out errores, ref ownerData));
		Assert.Equal(new byte[] { 1, 2, 3 }, kslcapru.AS_GetRecords("Paquetes", -1, out registros, 0, null, ref parametros, ref ownerData));
		Assert.Equal(1, registros);
		// parametros went in as DBNull.Value, and the test expects it to come back as an empty
		// string.
		Assert.Equal("", parametros);
	}

	[Fact]
	public void LlamadasDeProveedor_DevuelvenLoQueElServidorGuardo()
	{
		Login("ana", 0);
		object parametros = new byte[] { 7 };
		kslcapru.AS_Execute("Nomina", "select 1", ref parametros, ref ownerData);
		Assert.Equal(new byte[] { 7 }, kslcapru.AS_GetParams("Nomina", ref ownerData));
		// Contains rather than Equal, because other tests add their own providers to the same
		// static store.
		Assert.Contains("Nomina", ((string)kslcapru.AS_GetProviderNames()).Split(','));
		Assert.Equal("fila", kslcapru.AS_RowRequest("Nomina", "fila", 0, ref ownerData));
		Assert.Equal(1, kslcapru.AS_DataRequest("Nomina", DBNull.Value));
		Assert.Equal(3, kslcapru.AS_DataRequest("Nomina", new object[] { 1, "b", 3 }));
	}

	[Fact]
	public void LlamadasPropias_ObtienenSuRespuesta()
	{
		Login("ana", 0);
		Assert.Equal(1, kslcapru.Generic(DBNull.Value, out dataOut));
		Assert.Equal(new object[] { "" }, dataOut);
		Assert.InRange(kslcapru.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
		kslcapru.ActualizarSalidas("NM001");
		Assert.Equal("NM001", BridgeServer.BridgeServer.UltimaSalida);
		kslcapru.AsignaEmpresa(new object[] { "E01" });
		Assert.Equal(new object[] { "E01" }, BridgeServer.BridgeServer.UltimaEmpresa);
		kslcapru.BuscarPathProgramaArreglo(new object[] { "NM001" }, "", "A", "ana", out dataOut);
		Assert.Contains("NM001", (string)((object[])dataOut)[0]);
		Assert.Equal(2, kslcapru.GenerarRMT(new object[] { "a", "b" }));
		Assert.Equal(0, kslcapru.EjecutarSQL(new object[] { "select 1" }, out dataOut, out txtError));
		Assert.Equal(new object[] { "select 1" }, dataOut);
		Assert.Equal(0, kslcapru.ManejoTransac(new object[] { "commit" }, out dataOut, out txtError));
		Assert.Equal(new object[] { "commit" }, dataOut);
		Assert.Equal(0, kslcapru.EnviarCorreo(new object[] { "ana@kactus" }, out dataOut, out txtError));
		Assert.Equal(new object[] { "ana@kactus" }, dataOut);
	}

	[Fact]
	public void FallaDelServidor_LlegaComoCOMExceptionConSuTexto()
	{
		COMException ex = Assert.Throws<COMException>(() => kslcapru.GenerarRMT(new object[] { "a" }));
		Assert.Contains("Debe iniciar sesión", ex.Message);
	}

	[Fact]
	public void ConexionCaida_ReconectaYRepiteElLogin()
	{
		Login("ana", 0);
		Reiniciar();
		// Mono reports this drop as a timeout: the statement is not sent again, but the reconnect is made.
		COMException ex = Assert.Throws<COMException>(() => kslcapru.EjecutarSQL(new object[] { "select 1" }, out dataOut, out txtError));
		Assert.Contains(Inactividad, ex.Message);
		Assert.Equal(0, kslcapru.EjecutarSQL(new object[] { "select 1" }, out dataOut, out txtError));
		Reiniciar();
		int registros;
		object parametros = DBNull.Value;
		kslcapru.AS_GetRecords("Vacio", -1, out registros, 0, "", ref parametros, ref ownerData);
		Assert.Equal(0, registros);
		Reiniciar();
		ex = Assert.Throws<COMException>(() => kslcapru.Generic(new object[] { "a" }, out dataOut));
		Assert.Contains(Inactividad, ex.Message);
		// Set_Appserver is called again before the login that the next restart will drop.
		kslcapru.Set_Appserver("localhost", puerto.ToString());
		Login("ana", 0);
		Reiniciar();
		Assert.Equal(0, kslcapru.ProgramLogin(new object[] { "ana" }, out dataOut, out txtError));
		Assert.Equal(0, dataOut);
		Assert.NotEmpty(txtError);
	}

	/// <summary>
	/// Holds each AS_ApplyUpdates and EjecutarSQL that the stand-in logs for two seconds before it
	/// applies it, so a client that waits one second times out while the server still does the work.
	/// </summary>
	class RegistroLento : StringWriter
	{
		/// <summary>
		/// Registrar logs with Console.WriteLine before it stores anything, and Console.SetOut
		/// redirects the whole process, so this sleep stalls the server thread for 2 s.
		/// </summary>
		public override void WriteLine(string linea)
		{
			base.WriteLine(linea);
			if (linea.StartsWith("AS_ApplyUpdates") || linea.StartsWith("EjecutarSQL"))
				Thread.Sleep(2000);
		}
	}

	/// <summary>
	/// Reads KSlCapru's non-public field "com" by reflection and sets a one-second OperationTimeout
	/// on it; the test calls it again before each slow call.
	/// </summary>
	void EsperarUnSegundo()
	{
		((IContextChannel)typeof(KSlCapru).GetField("com", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(kslcapru)).OperationTimeout = TimeSpan.FromSeconds(1);
	}

	[Fact]
	public void Timeout_NoReenviaLaActualizacionNiLaSentencia()
	{
		Login("ana", 0);
		// Kept so the finally block can restore the process-wide console writer even if an
		// assertion throws.
		TextWriter consola = Console.Out;
		RegistroLento registro = new RegistroLento();
		Console.SetOut(registro);
		try
		{
			int errores;
			EsperarUnSegundo();
			COMException ex = Assert.Throws<COMException>(() => kslcapru.AS_ApplyUpdates("Lento", new byte[] { 1 }, 0, out errores, ref ownerData));
			Assert.Contains(Inactividad, ex.Message);
			EsperarUnSegundo();
			ex = Assert.Throws<COMException>(() => kslcapru.EjecutarSQL(new object[] { "insert" }, out dataOut, out txtError));
			Assert.Contains(Inactividad, ex.Message);
		}
		finally
		{
			Console.SetOut(consola);
		}
		string[] lineas = registro.ToString().Split('\n');
		// Registrar writes one line per request that reaches the server, so a single line for each
		// operation shows that the timed-out call was not sent again.
		Assert.Single(lineas, linea => linea.StartsWith("AS_ApplyUpdates"));
		Assert.Single(lineas, linea => linea.StartsWith("EjecutarSQL"));
	}

	[Fact]
	public void ConexionCaida_ConLoginRechazado_LanzaElTextoDelServidor()
	{
		Login("", 1);
		Reiniciar();
		COMException ex = Assert.Throws<COMException>(() => kslcapru.EjecutarSQL(new object[] { "select 1" }, out dataOut, out txtError));
		Assert.Contains("Usuario no válido", ex.Message);
	}

	[Fact]
	public void Dispose_CierraElCanal()
	{
		Login("ana", 0);
		kslcapru.Dispose();
		// After Dispose, any call is expected to fail with COMException.
		Assert.Throws<COMException>(() => kslcapru.Generic(new object[] { "a" }, out dataOut));
	}
}
}
