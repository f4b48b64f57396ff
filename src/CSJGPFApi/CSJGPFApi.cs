/*
 * Declares the native entry points of JG_PlatFrameApi.dll and the data types passed to them.
 * JGPFImport exposes five cdecl functions, and JG_PF_SetCfg is the general channel among them.
 * Each JG_PF_SetCfg call is selected by a JGCFG_TYPE value and carries an unmanaged pointer, a
 * count and two integer parameters. The sequential ANSI structs mirror native records for market
 * servers, trade servers and trade accounts. The enums supply the integer codes that those records
 * and calls carry.
 */
using System;
using System.Runtime.InteropServices;


namespace CSJGPFApi
{
    /// <summary>
    /// Every function returns the native int result unchanged. With no access modifier the class is
    /// internal, so code outside this assembly reaches it only through JGPFHelper.
    /// </summary>
    class JGPFImport
    {
        [DllImport("JG_PlatFrameApi.dll", CallingConvention =CallingConvention.Cdecl)]
        public static extern int JG_PF_Init();

        [DllImport("JG_PlatFrameApi.dll", CallingConvention =CallingConvention.Cdecl)]
        public static extern int JG_PF_UnInit();

        /// <summary>
        /// nCfgType is a JGCFG_TYPE cast to int, and what pcfg, nCount, nParam1 and nParam2 hold
        /// depends on it. Some codes send an array of structs with its length, while others send
        /// IntPtr.Zero and reuse the count slot for a module code.
        /// </summary>
        [DllImport("JG_PlatFrameApi.dll", CallingConvention =CallingConvention.Cdecl)]
        public static extern int JG_PF_SetCfg(int nCfgType, IntPtr pcfg , int nCount , int nParam1 , int nParam2);

        /// <summary>
        /// No CharSet is given on this DllImport, so the C# default of ANSI applies when the string
        /// is marshaled.
        /// </summary>
        [DllImport("JG_PlatFrameApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int JG_PF_SetTheme(string theme);

        [DllImport("JG_PlatFrameApi.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int JG_PF_ActiveModule(int nHwnd, int nModuleType);
    }

    public  class JGPFStructDef
    {   
        /// <summary>
        /// Field order and the SizeConst lengths fix the native byte layout, so reordering a field
        /// or changing a length shifts every field after it. Each ByValTStr field is an inline
        /// fixed-size character buffer, not a pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
        public struct STJGMarketServerInfo
        {   
            
    		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
            public string szServerIP ;			    //行情服务器IP
    		public int nServerPort ;					//行情服务器port
    		
    		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
            public string szName ; 					//登录名
    		
    		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=20)]
            public string szPassWord ;				//登录密码
    		
    		/// <summary>
    		/// Enum fields marshal as their underlying int, so they occupy four bytes in the
    		/// record.
    		/// </summary>
    		public JGSVRADDR_TYPE SvrMode	;			//标识IP还是域名
    		public JGDCMARKETSVR_TYPE nMarketType;	//行情服务器类型
        }
        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
        public struct STJGTradeServerInfo
        {   
            
    		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
            public string szServerIP ;			    //交易服务器IP
    		public int nServerPort ;					//交易服务器port
    		
    		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=128)]
            public string szName ; 					//登录名
    		
    		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=20)]
            public string szPassWord ;				//登录密码
    		
    		public JGSVRADDR_TYPE SvrMode	;			//标识IP还是域名
    		public JGDCTRADESVR_TYPE nTradeType;	//交易服务器类型
        }

        [StructLayout(LayoutKind.Sequential, CharSet=CharSet.Ansi)]
        public struct STTradeAccountInfo
        {   
    		public JGDCTRADESVR_TYPE nTradeType;		//交易账户类型
    		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=39)]
            public string szUser ;				//资金账户
    		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=20)]
            public string szPwd ;				//交易服务器密码
    		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=8)]
            public string szBranchNo ;			//营业部ID
        }

        //推送配置类型
        public enum JGCFG_TYPE
        {
            JGCFGTYPE_MDSERVER  ,   //行情服务器
            JGCFGTYPE_TDSERVER  ,   //交易服务器
            JGCFGTYPE_MDPROXY ,   // 行情代理服务器
            JGCFGTYPE_TDPROXY ,   // 交易代理服务器
            JGCFGTYPE_FUNDACCOUNT , // 资金账户推送
            JGCFGTYPE_CLIENTINFO  , // 客户端信息
            JGCFGTYPE_UPDATE_WNDSIZE  ,   //长宽更新
            JGCFGTYPE_CLOSEMODULEWND , // 关闭模块
            JGCFGTYPE_TABCHANGED     , // TAB切换
            JGCFGTYPE_MAIN_HIDE_RESTORE  ,//隐藏或者恢复主窗口
            JGCFGTYPE_LOGOUT   //注销登录状态
        }

        //交易服务器类型
        public enum JGDCTRADESVR_TYPE 
        {
            JGDCTRADE_TYPE_STOCK		= 10111	,	//现货交易
            JGDCTRADE_TYPE_CREDIT		= 10112	,	//股票质押登记交易
            JGDCTRADE_TYPE_FUTURE		= 10113	,	//股指交易
            JGDCTRADE_TYPE_OPTION		= 10114	,	//期权交易
            JGDCTRADE_TYPE_MANAGE		= 10115	,	//管理交易
	    }

        //行情服务器类型
        public enum JGDCMARKETSVR_TYPE
        {
            JGDCMARKET_TYPE_STOCK		= 10211	,	//现货交易
            JGDCMARKET_TYPE_FUTURE		= 10212	,
            JGDCMARKET_TYPE_OPTION		= 10213	,
            JGDCMARKET_TYPE_HKSTOCK 	= 10214 //港股交易
	    }
        //模块类型
        public enum JGMODULE
        {
        	/// <summary>
        	/// -1 marks a value that is not a module. The other members are fixed codes that are
        	/// passed through as ints.
        	/// </summary>
        	JGMODULE_NOT_JGMODULE = -1,
        	JGMODULE_COMBARB	= 10005,//组合套保
        	JGMODULE_DAYOFARB	= 10011	,	//日历套利
        	JGMODULE_FLASHTRADES  = 10020,   //闪电交易
        	JGMODULE_HKHFTRADE = 10021,	//港股高频交易
        	JGMODULE_ETFTRADE  = 20001 ,   //ETF交易
        	JGMODULE_ETFARB    = 20002 ,   //ETF套利
        	JGMODULE_ETFMONITOR= 20003 ,   //ETF监控
        }
        
        //服务器地址类型
        public enum JGSVRADDR_TYPE
        {	
        	JGSVR_IP		=	0,		//行情服务器IP
    	    JGSVR_DOMAIN		=	1		//行情服务器域名
        }
    }
}
