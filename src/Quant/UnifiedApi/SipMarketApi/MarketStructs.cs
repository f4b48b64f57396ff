using System.Runtime.InteropServices;

namespace Quant.UnifiedApi.SipMarketApi
{
    // Records the SIP market API hands to its data callback. Prices are integers scaled by
    // 10^digits (the digits of the security); volumes are in shares, amounts in yuan.

    /// <summary>
    /// Head of a binary futures message (market 0, service 3); the body follows it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct CThostFtdcMessageHead
    {
        public int nMsgType;
        public int nBodyLength;
    }

    /// <summary>
    /// One K-line bar (market 1/2, service 7); prices in thousandths.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Stock_KData
    {
        public int nDate;       // yyyyMMdd
        public int nTime;       // HHmm
        public int nPreClose;
        public int nOpen;
        public int nHigh;
        public int nLow;
        public int nClose;
        public long iVolume;
        public long iTurnover;
    }

    /// <summary>
    /// Level-1 quote with five bid/ask levels (market 1 service 9, market 2 service 6).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Stock_MarketDataL1
    {
        public int nMarketId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szCode;
        public int nTime;       // HHmmssfff
        public int nPreClose;
        public int nOpen;
        public int nHigh;
        public int nLow;
        public int nMatch;
        public long iVolume;
        public long iTurnover;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] nAskPrice;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public long[] nAskVol;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] nBidPrice;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public long[] nBidVol;
    }

    /// <summary>
    /// Level-2 quote with ten bid/ask levels (market 1/2, service 4).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Stock_MarketDataL2
    {
        public int nMarketId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szCode;
        public int nTime;
        public int nPreClose;
        public int nOpen;
        public int nHigh;
        public int nLow;
        public int nMatch;
        public long iVolume;
        public long iTurnover;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] nAskPrice;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public long[] nAskVol;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public int[] nBidPrice;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public long[] nBidVol;
    }

    /// <summary>
    /// A Shanghai tick-by-tick trade (market 1, service 1).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SH_StockStepTrade
    {
        public int nTradeIndex;
        public int nTradeTime;  // HHmmssfff
        public int nTradePrice;
        public long iTradeQty;
        public long iTradeMoney;
        public byte chBSFlag;   // 'B', 'S', 'N'
    }

    /// <summary>
    /// A Shenzhen tick-by-tick trade or cancel (market 2, service 1).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SZ_StockStepTrade
    {
        public int nApplSeqNum;
        public int nTradeTime;  // HHmmssfff
        public int nTradePrice;
        public long iTradeQty;
        public byte chExecType; // 'F' trade, '4' cancel
    }

    /// <summary>
    /// An index quote (market 1/2, service 0); values in thousandths.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Stock_IndexData
    {
        public int nTime;
        public int nPreClose;
        public int nOpen;
        public int nHigh;
        public int nLow;
        public int nLast;
        public long iVolume;
        public long iTurnover;
    }

    /// <summary>
    /// A futures quote with one bid/ask level (markets 3-6, service 1).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Futures_MarketData
    {
        public int nMarketId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szCode;
        public int nTime;
        public int nPreClose;
        public int nPreSettle;
        public int nOpen;
        public int nHigh;
        public int nLow;
        public int nMatch;
        public long iVolume;
        public long iTurnover;
        public long iOpenInterest;
        public int nAskPrice;
        public int nAskVol;
        public int nBidPrice;
        public int nBidVol;
    }

    /// <summary>
    /// Closing quote of a Shanghai option (market 8).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SHOP_MarketData
    {
        public int nPreSettle;
        public int nClose;
        public int nSettle;
        public long iVolume;
    }

    /// <summary>
    /// A Hong Kong quote, the body of a <see cref="PomdPacket"/>.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct HK_MarketData
    {
        public int nMarketId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szCode;
        public int nPreClose;
        public int nOpen;
        public int nHigh;
        public int nLow;
        public int nMatch;
        public long iVolume;
        public long iTurnover;
    }

    /// <summary>
    /// A Hong Kong market-data packet (market 9).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PomdPacket
    {
        public ushort PktSize;
        public ushort MsgType;
        public uint SeqNum;
        public HK_MarketData MarketData;
    }
}
