/*
 * Exposes a COM-visible object whose members forward each call to a WCF session channel,
 * converting COM-style arguments such as DBNull or untyped variants into the object arrays the
 * service contract expects. Set_Appserver must run first to build the channel, and ProgramLogin
 * records the login input that a later reconnect replays. Some methods react to a
 * CommunicationException by rebuilding the channel through InicializaServer and sending the
 * request once more. The rest turn every failure into a COMException, so the COM caller sees one
 * error type, and Dispose closes or aborts whichever channel is current.
 */
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;

namespace KSlCapruBD
{
/// <summary>
/// AutoDual exposes every public member of the class to COM through a dual interface, and the fixed
/// Guid and ProgId give COM clients a stable identity to register and create it by.
/// </summary>
[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Guid("29F9127E-E319-4E16-AE01-D066B24E0D37"), ProgId("KSlCapruBD.KSlCapru")]
public class KSlCapru : IKSlCapru, Midas.IAppServer, IDisposable
{
	/// <summary>
	/// Stays null until Set_Appserver runs; a call made before that throws NullReferenceException
	/// inside the try, and the catch-all turns it into a COMException.
	/// </summary>
	ServiceReference.IBridgeService com;
    /// <summary>
    /// Input of the most recent ProgramLogin call, kept so InicializaServer can log in again on a
    /// new channel with the same data.
    /// </summary>
    object g_data_in;
    /// <summary>
    /// Only ever written, by the login that InicializaServer replays.
    /// </summary>
    object g_data_out;
    /// <summary>
    /// Filled by the replayed login; its text becomes the COMException message when that login
    /// returns 1.
    /// </summary>
    string g_Txterror;
	/// <summary>
	/// Together with g_valueB, the two endpoint values from the last Set_Appserver, reused on every
	/// reconnect.
	/// </summary>
	string g_valueA;
	string g_valueB;
	/// <summary>
	/// Appended after the exception's type name when a timeout or lost connection is reported to
	/// COM, directly in the AS_ methods and after two spaces from BuscarFechaServidor on, e.g.
	/// "System.TimeoutException" followed by this text.
	/// </summary>
	string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

	/// <summary>
	/// Builds no channel, so Set_Appserver has to be called before any service method.
	/// </summary>
	public KSlCapru()
	{
    }
	/// <summary>
	/// Reconnect path used from catch blocks: it rebuilds the channel from the stored endpoint
	/// values, then replays the stored login on it before the caller retries its request.
	/// </summary>
	void InicializaServer()
	{
		Set_Appserver(g_valueA, g_valueB);
		// Only a result of 1 counts as failure here; ProgramLogin returns 0 when the login itself
		// hits a communication or timeout error, so those cases raise nothing at this point.
		if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
			throw new System.Runtime.InteropServices.COMException(g_Txterror);
	}
	/// <summary>
	/// The two values are stored before the channel is built, so a later reconnect uses the same
	/// endpoint. The channel being replaced, often a broken one, is aborted.
	/// </summary>
	public void Set_Appserver(String valueA, String valueB)
	{
		g_valueA = valueA;
		g_valueB = valueB;
		if (com != null)
			((System.ServiceModel.IClientChannel)com).Abort();
		com = new KactusDiscovery.ServiceWrapper<ServiceReference.IBridgeService>(valueA, valueB).Channel;
	}
	/// <summary>
	/// A dropped connection leads to one reconnect and one retry. Anything the retry throws leaves
	/// this method unwrapped, because the catch clauses below do not cover exceptions thrown inside a
	/// sibling catch block. A timeout only reconnects: the server may already have applied the delta.
	/// </summary>
	public object AS_ApplyUpdates(String ProviderName, object Delta, Int32 MaxErrors, out Int32 ErrorCount, ref object OwnerData)
	{
		// FaultException must be caught before CommunicationException because it derives from it;
		// in the other order, server faults would take the reconnect path.
		try
		{
			object res = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
			// A null result is replaced with DBNull.Value, so COM receives DBNull rather than a
			// null reference.
			return ( res == null ? DBNull.Value : res );
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException)
		{
			InicializaServer();
			object res = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
			return ( res == null ? DBNull.Value : res );
		}
		catch (TimeoutException ex)
		{
			InicializaServer();
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
		}
	}
	/// <summary>
	/// Normalizes COM arguments before the call: a null CommandText becomes "", and Params always
	/// reaches the service as an object array. For example, DBNull becomes "" and then the
	/// one-element array {""}, a scalar 5 becomes {5}, and an existing object[] passes unchanged.
	/// </summary>
	public object AS_GetRecords(String ProviderName, Int32 Count, out Int32 RecsOut, Int32 Options, String CommandText, ref object Params, ref object OwnerData)
	{
		object[] olParams;
		if (CommandText == null)
			CommandText = "";
		if (Params is DBNull)
			Params = "";
		if (Params is object[] && !(Params is DBNull))
			olParams = (object[])Params;
		else
		{
			olParams = new object[1];
			olParams[0] = Params;
		}
		try
		{
			object res = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref olParams, ref OwnerData);
			// Params comes back to the caller as "" after every successful call, whatever the
			// service wrote into olParams; RecsOut and OwnerData carry the outputs.
			Params = "";
			return res;
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException)
		{
			InicializaServer();
			object res = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref olParams, ref OwnerData);
			Params = "";
			return res;
		}
		catch (TimeoutException)
		{
			// Unlike AS_ApplyUpdates, a timeout here reconnects and sends the read once more.
			InicializaServer();
			object res = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref olParams, ref OwnerData);
			Params = "";
			return res;
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
		}
	}
	public object AS_DataRequest(String ProviderName, object Data)
	{
		object[] olData;
		// This cast sits outside the try, so a Data value that is neither DBNull nor an object
		// array raises InvalidCastException without the COMException wrapping used below; null
		// passes through as a null array.
		if (!(Data is DBNull))
			olData = (object[])Data;
		else
		{
			// DBNull becomes the one-element array {""}, so the service never receives DBNull.
			olData = new object[1];
			olData[0] = "";
		}
		try
		{
			return this.com.AS_DataRequest(ProviderName, olData);
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException)
		{
			// Reconnects and repeats once; a timeout, by contrast, is only reported.
			InicializaServer();
			return this.com.AS_DataRequest(ProviderName, olData);
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
		}
	}
	/// <summary>
	/// AS_GetProviderNames, AS_GetParams and AS_RowRequest handle errors like AS_DataRequest: a
	/// communication error reconnects and repeats once, and a timeout is reported without
	/// reconnecting.
	/// </summary>
	public object AS_GetProviderNames()
	{
		try
		{
			return this.com.AS_GetProviderNames();
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException)
		{
			InicializaServer();
			return this.com.AS_GetProviderNames();
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
		}
	}
	public object AS_GetParams(String ProviderName, ref object OwnerData)
	{ 
		try
		{
			return this.com.AS_GetParams(ProviderName, ref OwnerData);
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException)
		{
			InicializaServer();
			return this.com.AS_GetParams(ProviderName, ref OwnerData);
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
		}
	}
	public object AS_RowRequest(String ProviderName, object Row, Int32 RequestType, ref object OwnerData)
	{

		try
		{
			return this.com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException)
		{
			InicializaServer();
			return this.com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
		}
	}
	public void AS_Execute(String ProviderName, String CommandText, ref object Params, ref object OwnerData)
	{
		try
		{
			this.com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
		}
		catch (System.ServiceModel.FaultException ex)
		{
            throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException ex)
		{
			// No reconnect on any error here; a lost connection is reported with the exception's
			// own message, not the inactivity text.
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
		}
	}
	/// <summary>
	/// Returns the service's result code, and InicializaServer treats 1 as a failed login. The
	/// input must be an object array; the cast happens inside the try, so anything else surfaces as
	/// a COMException carrying the cast error's message.
	/// </summary>
	public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
	{  
		try
		{
            // Stored before the call, so even a login that fails is the one a later reconnect
            // replays.
            g_data_in = p_data_in;
			object[] olData_out;
			int oiInteger = com.ProgramLogin((object[])p_data_in, out olData_out, out p_txtError);
			p_data_out = olData_out;
            return oiInteger;
		}
		catch (System.ServiceModel.FaultException ex)
		{
		    throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException ex)
		{
			// Communication and timeout failures are not thrown: the method returns 0 with the
			// integer 0 as output data, and the only sign of the failure is the exception text in
			// p_txtError.
			p_data_out = 0;
			p_txtError = ex.Message;
            return 0;
		}
		catch (TimeoutException ex)
		{
			p_data_out = 0;
			p_txtError = ex.Message;
            return 0;
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
	}
	public int Generic(object pDataIN, out object pDataOUT)
	{
		object[] olData_in;
		// DBNull input becomes {""}; any other value must be an object array, and because the cast
		// is outside the try, a mismatch escapes as InvalidCastException instead of a
		// COMException.
		if (pDataIN is DBNull)
		{
			olData_in = new object[1];
			olData_in[0] = "";
		}
		else
			olData_in = (object[])(pDataIN);
       
		try
		{
			object[] olData_out;
			int oiInteger = com.Generic(olData_in, out olData_out);
			pDataOUT = olData_out;
			return oiInteger;
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException ex)
		{
			// Generic and the methods after it, apart from EjecutarSQL, never reconnect; a lost
			// connection and a timeout are both reported with the inactivity text.
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
		}
	}
	/// <summary>
	/// The server's date comes back as a DateTime; from here on, error messages put two spaces
	/// between the exception type name and the text.
	/// </summary>
	public DateTime BuscarFechaServidor()
	{
		try
		{
			return this.com.BuscarFechaServidor();
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName+ "  "+Message);
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
		}
	}
	public void ActualizarSalidas(string pStCodProg)
	{
		try
		{
			this.com.ActualizarSalidas(pStCodProg);
		}
		catch (System.ServiceModel.FaultException ex)
		{ 
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
		} 
	}
	public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
	{
		try
		{
			// The cast is inside the try, so a non-array argument comes back as a COMException
			// whose message starts with System.InvalidCastException.
			object[] pData_in = (object[])pArrPrograma;
			object[] pData_out;
			com.BuscarPathProgramaArreglo(pData_in, pStParams, pStTipUsua, pStCodUsua, out pData_out);
			pDataOUT = pData_out;
		}
		catch (System.ServiceModel.FaultException ex)
		{ 
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
		} 
	}
	public int GenerarRMT(object pDataIN)
	{
        try
        {
            object[] olData_in = (object[])(pDataIN);
            return com.GenerarRMT(olData_in);
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
		}
	}
	public void AsignaEmpresa(object pDataIN)
	{
		try
		{
			object[] olData_in = (object[])(pDataIN);
			com.AsignaEmpresa(olData_in);
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
		}
	}
	public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
	{
		try
		{
			object[] olData_in = (object[])(pDataIN), olData_out;
			int oiInteger = com.EjecutarSQL(olData_in, out olData_out, out pStError);
			pDataOUT = olData_out;
			return oiInteger;
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException)
		{
			// A lost connection reconnects and sends the statement again; anything thrown by
			// InicializaServer or by this second call leaves the method without the COMException
			// wrapping of the other branches.
			InicializaServer();
			object[] olData_in = (object[])(pDataIN), olData_out;
			int oiInteger = com.EjecutarSQL(olData_in, out olData_out, out pStError);
			pDataOUT = olData_out;
			return oiInteger;
		}
		catch (TimeoutException ex)
		{
			// The server may still complete the statement, so it is not sent again.
			InicializaServer();
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
		}
	}
	/// <summary>
	/// ManejoTransac and EnviarCorreo have the same array-in, array-out shape as EjecutarSQL, but
	/// they report lost connections instead of retrying.
	/// </summary>
	public int ManejoTransac(object pDataIn, out object pDataOut, out string pStError)
	{
		try
		{
			object[] olData_in = (object[])(pDataIn);
			object[] olData_out;
			int oiInteger = com.ManejoTransac(olData_in, out olData_out, out pStError);
			pDataOut = olData_out;
			return oiInteger;
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
		}
	}
	public int EnviarCorreo(object pDataIn, out object pDataOut, out string pStError)
	{
		try
		{
			object[] olData_in = (object[])(pDataIn);
			object[] olData_out;
			int oiInteger = com.EnviarCorreo(olData_in, out olData_out, out pStError);
			pDataOut = olData_out;
			return oiInteger;
		}
		catch (System.ServiceModel.FaultException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.Message);
		}
		catch (System.ServiceModel.CommunicationException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (TimeoutException ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + Message);
		}
		catch (Exception ex)
		{
			throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
		}
	}
	private void OnChannelFaulted(object sender, EventArgs e)
	{
	}
	/// <summary>
	/// Does nothing when Set_Appserver never ran, since com is still null then.
	/// </summary>
	public void Dispose()
	{
		if (com != null)
		{
			// Close on a faulted channel throws, so a faulted channel is aborted instead; only the
			// current channel needs handling, because Set_Appserver already aborted earlier ones.
			if (((System.ServiceModel.IClientChannel)com).State == System.ServiceModel.CommunicationState.Faulted)
				((System.ServiceModel.IClientChannel)com).Abort();
			else
				((System.ServiceModel.IClientChannel)com).Close();
		}
	}
}
/// <summary>
/// The AS_ methods are not declared here; COM clients reach them through the AutoDual class
/// interface.
/// </summary>
[ComVisible(true), Guid("DA400713-674F-4FF5-AB2C-94562C3005CE")]
public interface IKSlCapru
{
	void Set_Appserver(String valueA, String valueB);
	int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
	int Generic(object pDataIN, out object pDataOUT);
	DateTime BuscarFechaServidor();
	void ActualizarSalidas(string pStCodProg);
	void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
	int GenerarRMT(object pDataIN);
	void AsignaEmpresa(object pDataIN);
	int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
	int ManejoTransac(object pDataIn, out object pDataOut, out string pStError);
	int EnviarCorreo(object pDataIn, out object pDataOut, out string pStError);
}
}
