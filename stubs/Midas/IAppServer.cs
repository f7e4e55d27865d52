// Stand-in for the IAppServer COM interface of Borland's Midas type library, which no registry
// serves. It holds only the seven members that KSlCapru implements, with the signatures it gives
// them, in the same order.
using System;

namespace Midas
{
public interface IAppServer
{
	object AS_ApplyUpdates(String ProviderName, object Delta, Int32 MaxErrors, out Int32 ErrorCount, ref object OwnerData);
	object AS_GetRecords(String ProviderName, Int32 Count, out Int32 RecsOut, Int32 Options, String CommandText, ref object Params, ref object OwnerData);
	object AS_DataRequest(String ProviderName, object Data);
	object AS_GetProviderNames();
	object AS_GetParams(String ProviderName, ref object OwnerData);
	object AS_RowRequest(String ProviderName, object Row, Int32 RequestType, ref object OwnerData);
	void AS_Execute(String ProviderName, String CommandText, ref object Params, ref object OwnerData);
}
}
