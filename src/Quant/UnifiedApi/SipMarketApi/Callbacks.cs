using System;
using System.Runtime.InteropServices;

namespace Quant.UnifiedApi.SipMarketApi
{
    /// <summary>
    /// Data callback of the SIP market API: one message of a market and service.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public delegate void ReceiveDataCallback(IntPtr pUserParam, int nDate, int nMarketId, string sCode, string sName, int nServiceId, IntPtr pData, int nLen);

    /// <summary>
    /// Error callback of the SIP market API.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void ErrorMsgCallback(IntPtr pUserParam, int nError, int nErrSource, uint uData);
}
