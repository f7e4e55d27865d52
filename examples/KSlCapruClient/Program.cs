// Does a COM client's part: KSlCapruClient <host> <port> <user>
using System;
using KSlCapruBD;

namespace KSlCapruClient
{
class Program
{
	static int Main(string[] args)
	{
		KSlCapru kslcapru = new KSlCapru();
		// Host and port come from args[0] and args[1]; with fewer than three arguments the
		// indexing throws IndexOutOfRangeException.
		kslcapru.Set_Appserver(args[0], args[1]);
		object dataOut;
		string txtError;
		int codigo = kslcapru.ProgramLogin(new object[] { args[2] }, out dataOut, out txtError);
		Console.WriteLine("ProgramLogin: " + codigo + " " + txtError);
		if (codigo == 1)
			return 1;
		Console.WriteLine("BuscarFechaServidor: " + kslcapru.BuscarFechaServidor());
		int errores, registros;
		object ownerData = null, parametros = DBNull.Value;
		kslcapru.AS_ApplyUpdates("Empleados", new byte[] { 1, 2, 3, 4 }, 0, out errores, ref ownerData);
		byte[] paquete = (byte[])kslcapru.AS_GetRecords("Empleados", -1, out registros, 0, null, ref parametros, ref ownerData);
		Console.WriteLine("AS_GetRecords: " + registros + " registro(s), paquete " + BitConverter.ToString(paquete));
		Console.WriteLine("AS_GetProviderNames: " + kslcapru.AS_GetProviderNames());
		kslcapru.Dispose();
		return 0;
	}
}
}
