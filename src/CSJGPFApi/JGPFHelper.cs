/*
 * Wraps the native calls so that callers pass typed structs and enums instead of raw pointers.
 * Methods that send records copy them into a temporary unmanaged buffer, call JG_PF_SetCfg with
 * the matching JGCFG_TYPE, then free the buffer and return the result. The buffer therefore exists
 * only for the duration of that call. Control-style methods send IntPtr.Zero and put a module code
 * or flag in the count slot. Every method returns the native int code without interpreting it.
 */
using System;
using System.Runtime.InteropServices;

namespace CSJGPFApi
{
    public class JGPFHelper
    {             
        public static int JGPF_Init()
        {
            return JGPFImport.JG_PF_Init();
        }
        public static int JGPF_UnInit()
        {
            return JGPFImport.JG_PF_UnInit();
        }
        public static int JGPF_SetTDSerCfg(JGPFStructDef.STJGTradeServerInfo[] tradeSerInfo, int nTradeInfo, Boolean bProxy = false)
        {
            // Allocates one contiguous block sized for nTradeInfo structs. With 3 entries the
            // block is 3 * SizeOf bytes, and each struct lands at a SizeOf-byte stride. nTradeInfo
            // must not exceed the array length, or the indexing in the loop throws.
            IntPtr buffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(JGPFStructDef.STJGTradeServerInfo)) * nTradeInfo);
            IntPtr ptr = buffer;
            for (int i = 0; i < nTradeInfo; ++i)
            {
                Marshal.StructureToPtr(tradeSerInfo[i], ptr, true);
                ptr += Marshal.SizeOf(tradeSerInfo[i]);
            }
            // bProxy chooses between the proxy and the direct trade server code. The count tells
            // the native side how many records are in the buffer.
            int nRet = JGPFImport.JG_PF_SetCfg((int)(bProxy ? JGPFStructDef.JGCFG_TYPE.JGCFGTYPE_TDPROXY : JGPFStructDef.JGCFG_TYPE.JGCFGTYPE_TDSERVER), buffer, nTradeInfo, 0, 0);
            // The block is released as soon as the native call returns.
            Marshal.FreeCoTaskMem(buffer);
            return nRet;
        }
        public static int JGPF_SetMDSerCfg(JGPFStructDef.STJGMarketServerInfo[] marketSerInfo, int nMarketInfo, Boolean bProxy = false)
        {
            // Uses the same buffer layout as the trade server method, but with market server
            // records and the MDPROXY or MDSERVER code.
            IntPtr buffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(JGPFStructDef.STJGMarketServerInfo)) * nMarketInfo);
            IntPtr ptr = buffer;
            for (int i = 0; i < nMarketInfo; ++i)
            {
                Marshal.StructureToPtr(marketSerInfo[i], ptr, true);
                ptr += Marshal.SizeOf(marketSerInfo[i]);
            }
            int nRet = JGPFImport.JG_PF_SetCfg((int)(bProxy ? JGPFStructDef.JGCFG_TYPE.JGCFGTYPE_MDPROXY : JGPFStructDef.JGCFG_TYPE.JGCFGTYPE_MDSERVER), buffer, nMarketInfo, 0, 0);
            Marshal.FreeCoTaskMem(buffer);
            return nRet;
        }
        public static int JGPF_SetTDAccountCfg(JGPFStructDef.STTradeAccountInfo accountInfo)
        {
            IntPtr buffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(accountInfo));
            // false because the freshly allocated buffer holds no earlier structure to release.
            Marshal.StructureToPtr(accountInfo, buffer, false);
            // A single account record is sent, so the count is 1.
            int nRet = JGPFImport.JG_PF_SetCfg((int)JGPFStructDef.JGCFG_TYPE.JGCFGTYPE_FUNDACCOUNT, buffer, 1, 0, 0);
            Marshal.FreeCoTaskMem(buffer);
            return nRet;
        }
        public static int JGPF_SetTheme(string theme)
        {
            return JGPFImport.JG_PF_SetTheme(theme);
        }
        public static int JGPF_ActiveModule(int nHwnd, JGPFStructDef.JGMODULE eModule)
        {
            return JGPFImport.JG_PF_ActiveModule(nHwnd, (int)eModule);
        }
        public static int JGPF_UpdateWndSize(JGPFStructDef.JGMODULE eModule, int nWidth, int nHeight)
        {
            // No buffer is sent here. The module code goes in the count slot, and the width and
            // height go in the two extra parameters.
            return JGPFImport.JG_PF_SetCfg((int)JGPFStructDef.JGCFG_TYPE.JGCFGTYPE_UPDATE_WNDSIZE, System.IntPtr.Zero, (int)eModule, nWidth, nHeight);
        }
        public static int JGPF_SetClientInfo(string strClientInfo)
        {
            // Copies the string into a null-terminated ANSI buffer on the global heap, which is
            // released with the matching FreeHGlobal. The count is passed as 0.
            IntPtr buffer = Marshal.StringToHGlobalAnsi(strClientInfo);
            int nRet = JGPFImport.JG_PF_SetCfg((int)JGPFStructDef.JGCFG_TYPE.JGCFGTYPE_CLIENTINFO, buffer, 0, 0, 0);
            Marshal.FreeHGlobal(buffer);
            return nRet;
        }
        public static int JGPF_CloseModuleWnd(JGPFStructDef.JGMODULE eModule)
        {
            // The module code travels in the count slot, and no buffer is sent.
            return JGPFImport.JG_PF_SetCfg((int)JGPFStructDef.JGCFG_TYPE.JGCFGTYPE_CLOSEMODULEWND, IntPtr.Zero, (int)eModule, 0, 0);
        }
        public static int JGPF_TabChanged(JGPFStructDef.JGMODULE eModule)
        {
            return JGPFImport.JG_PF_SetCfg((int)JGPFStructDef.JGCFG_TYPE.JGCFGTYPE_TABCHANGED, IntPtr.Zero, (int)eModule, 0, 0);
        }
        public static int JGPF_MainWndHideOrRestore(Boolean bShow)
        {
            // true maps to 1 and false to 0, and the value is carried in the count slot.
            int nShowOrHide = bShow ? 1 : 0;
            return JGPFImport.JG_PF_SetCfg((int)JGPFStructDef.JGCFG_TYPE.JGCFGTYPE_MAIN_HIDE_RESTORE, IntPtr.Zero, nShowOrHide, 0, 0);
        }
        public static int JGPF_TDAccountLogout(JGPFStructDef.STTradeAccountInfo accountInfo)
        {
            IntPtr buffer = Marshal.AllocCoTaskMem(Marshal.SizeOf(accountInfo));
            Marshal.StructureToPtr(accountInfo, buffer, false);
            // Sends the same single account record as JGPF_SetTDAccountCfg, but under the LOGOUT
            // code.
            int nRet = JGPFImport.JG_PF_SetCfg((int)JGPFStructDef.JGCFG_TYPE.JGCFGTYPE_LOGOUT, buffer, 1, 0, 0);
            Marshal.FreeCoTaskMem(buffer);
            return nRet;
        }
    }
}
