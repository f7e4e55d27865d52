// Stand-in for the application server behind ServiceReference.IBridgeService (contract
// IKSlCapruWCF), which can't be had here. It answers from its input and from what earlier calls
// kept in one store that all sessions share, and refuses every call but ProgramLogin in a session
// that has not logged in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using KSlCapruBD.ServiceReference;

namespace BridgeServer
{
[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
public class BridgeServer : IBridgeService
{
	// The store: each provider's data and params, and the last values of ActualizarSalidas and
	// AsignaEmpresa.
	static readonly object bloqueo = new object();
	static readonly Dictionary<string, object> datos = new Dictionary<string, object>();
	static readonly Dictionary<string, object> parametros = new Dictionary<string, object>();
	public static string UltimaSalida;
	public static object[] UltimaEmpresa;

	bool logueado;

	public static ServiceHost Abrir(int puerto)
	{
		ServiceHost host = new ServiceHost(typeof(BridgeServer));
		host.AddServiceEndpoint(typeof(IBridgeService), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + puerto + "/KSlCapruWCF");
		host.Open();
		return host;
	}

	public static void Main(string[] args)
	{
		ServiceHost host = Abrir(int.Parse(args[0]));
		Console.WriteLine("Escuchando en " + host.Description.Endpoints[0].Address);
		Console.ReadLine();
		host.Close();
	}

	static void Registrar(string operacion, object entrada)
	{
		object[] arreglo = entrada as object[];
		Console.WriteLine(operacion + " " + (arreglo == null ? entrada : "{" + string.Join(", ", arreglo) + "}"));
	}

	void Verificar(string operacion, object entrada)
	{
		Registrar(operacion, entrada);
		if (!logueado)
			throw new FaultException("Debe iniciar sesión antes de llamar a " + operacion);
	}

	public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
	{
		Registrar("ProgramLogin", pDataIN);
		if (pDataIN == null || pDataIN.Length == 0 || string.IsNullOrEmpty(pDataIN[0] as string))
		{
			pDataOUT = null;
			pStError = "Usuario no válido: ingrese un usuario";
			return 1;
		}
		logueado = true;
		pDataOUT = new object[] { pDataIN[0] };
		pStError = "";
		return 0;
	}

	public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
	{
		Verificar("AS_ApplyUpdates", ProviderName);
		lock (bloqueo)
			datos[ProviderName] = Delta;
		ErrorCount = 0;
		return null;
	}

	public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
	{
		Verificar("AS_GetRecords", ProviderName);
		object res;
		lock (bloqueo)
			datos.TryGetValue(ProviderName, out res);
		RecsOut = res == null ? 0 : 1;
		return res;
	}

	public object AS_DataRequest(string ProviderName, object[] Data)
	{
		Verificar("AS_DataRequest", ProviderName);
		return Data.Length;
	}

	public object AS_GetProviderNames()
	{
		Verificar("AS_GetProviderNames", null);
		lock (bloqueo)
			return string.Join(",", datos.Keys.Union(parametros.Keys).OrderBy(n => n, StringComparer.Ordinal));
	}

	public object AS_GetParams(string ProviderName, ref object OwnerData)
	{
		Verificar("AS_GetParams", ProviderName);
		object res;
		lock (bloqueo)
			parametros.TryGetValue(ProviderName, out res);
		return res;
	}

	public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
	{
		Verificar("AS_RowRequest", ProviderName);
		return Row;
	}

	public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
	{
		Verificar("AS_Execute", ProviderName);
		lock (bloqueo)
			parametros[ProviderName] = Params;
	}

	public int Generic(object[] pDataIN, out object[] pDataOUT)
	{
		Verificar("Generic", pDataIN);
		pDataOUT = pDataIN;
		return pDataIN.Length;
	}

	public DateTime BuscarFechaServidor()
	{
		Verificar("BuscarFechaServidor", null);
		return DateTime.Now;
	}

	public void ActualizarSalidas(string pStCodProg)
	{
		Verificar("ActualizarSalidas", pStCodProg);
		UltimaSalida = pStCodProg;
	}

	public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
	{
		Verificar("BuscarPathProgramaArreglo", pArrPrograma);
		pDataOUT = pArrPrograma.Select(programa => (object)("/kactus/programas/" + programa + ".exe")).ToArray();
	}

	public int GenerarRMT(object[] pDataIN)
	{
		Verificar("GenerarRMT", pDataIN);
		return pDataIN.Length;
	}

	public void AsignaEmpresa(object[] pDataIN)
	{
		Verificar("AsignaEmpresa", pDataIN);
		UltimaEmpresa = pDataIN;
	}

	int Devolver(string operacion, object[] pDataIN, out object[] pDataOUT, out string pStError)
	{
		Verificar(operacion, pDataIN);
		pDataOUT = pDataIN;
		pStError = "";
		return 0;
	}

	public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
	{
		return Devolver("EjecutarSQL", pDataIN, out pDataOUT, out pStError);
	}

	public int ManejoTransac(object[] pDataIn, out object[] pDataOut, out string pStError)
	{
		return Devolver("ManejoTransac", pDataIn, out pDataOut, out pStError);
	}

	public int EnviarCorreo(object[] pDataIn, out object[] pDataOut, out string pStError)
	{
		return Devolver("EnviarCorreo", pDataIn, out pDataOut, out pStError);
	}
}
}
