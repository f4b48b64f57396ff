using ProtoBuf;

namespace Meltatec
{
    #region Enumerations

    /// <summary>
    /// 交易所市场
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum MarketType
    {
        /// <summary>
        /// The placeholder also means "all markets" where a request filters by market.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kMarket_Placeholder")]
        kMarketPlaceholder = 0,  // 占位
        [ProtoBuf.ProtoEnum(Name = @"kMarket_SSE")]
        kMarketSSE = 1,  // 上交所
        [ProtoBuf.ProtoEnum(Name = @"kMarket_SZSE")]
        kMarketSZSE = 2,  // 深交所
    }

    /// <summary>
    /// 委托方向
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum OrderSide
    {
        /// <summary>
        /// The numbers are the broker's side codes, the ones NORTAVELHelper.GetTradeSide reads.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kOrderSide_Placeholder")]
        kOrderSidePlaceholder = 0,  // 占位
        [ProtoBuf.ProtoEnum(Name = @"kOrderSide_Bid")]
        kOrderSideBid = 1,  // 买入
        [ProtoBuf.ProtoEnum(Name = @"kOrderSide_Ask")]
        kOrderSideAsk = 2,  // 卖出
        [ProtoBuf.ProtoEnum(Name = @"kOrderSide_ETFCreate")]
        kOrderSideETFCreate = 17,  // ETF申购
        [ProtoBuf.ProtoEnum(Name = @"kOrderSide_ETFRedeem")]
        kOrderSideETFRedeem = 18,  // ETF赎回
        [ProtoBuf.ProtoEnum(Name = @"kOrderSide_ReverseRepurchase")]
        kOrderSideReverseRepurchase = 19,  // 逆回购
        [ProtoBuf.ProtoEnum(Name = @"kOrderSide_IPOBid")]
        kOrderSideIPOBid = 27,  // 新股申购
        [ProtoBuf.ProtoEnum(Name = @"kOrderSide_AHFPTBid")]
        kOrderSideAHFPTBid = 28,  // 盘后买入
        [ProtoBuf.ProtoEnum(Name = @"kOrderSide_AHFPTAsk")]
        kOrderSideAHFPTAsk = 29,  // 盘后卖出
    }

    /// <summary>
    /// 报价类型
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum OrderType
    {
        [ProtoBuf.ProtoEnum(Name = @"kOrderType_Placeholder")]
        kOrderTypePlaceholder = 0,  // 占位
        [ProtoBuf.ProtoEnum(Name = @"kOrderType_LMT")]
        kOrderTypeLMT = 1,  // 限价
    }

    /// <summary>
    /// 成交类型
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum MatchType
    {
        [ProtoBuf.ProtoEnum(Name = @"kMatchType_Placeholder")]
        kMatchTypePlaceholder = 0,  // 占位
        [ProtoBuf.ProtoEnum(Name = @"kMatchType_Normal")]
        kMatchTypeNormal = 1,  // 普通成交
        [ProtoBuf.ProtoEnum(Name = @"kMatchType_Cancel")]
        kMatchTypeCancel = 2,  // 撤单成交
        [ProtoBuf.ProtoEnum(Name = @"kMatchType_Abolish")]
        kMatchTypeAbolish = 3,  // 废单
        [ProtoBuf.ProtoEnum(Name = @"kMatchType_InsideCancel")]
        kMatchTypeInsideCancel = 4,  // 内部撤单
        [ProtoBuf.ProtoEnum(Name = @"kMatchType_CancelAbolish")]
        kMatchTypeCancelAbolish = 5,  // 撤单废单
    }

    /// <summary>
    /// 撤单标志 T-是，F-否
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum CancelFlag
    {
        /// <summary>
        /// Zero is neither T nor F, so a sender must set the flag explicitly.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kCancelFlag_Placeholder")]
        kCancelFlagPlaceholder = 0,  // 占位
        [ProtoBuf.ProtoEnum(Name = @"kCancelFlag_T")]
        kCancelFlagT = 1,  // 是
        [ProtoBuf.ProtoEnum(Name = @"kCancelFlag_F")]
        kCancelFlagF = 2,  // 否
    }

    /// <summary>
    /// 币种
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum CurrencyType
    {
        [ProtoBuf.ProtoEnum(Name = @"kCurrencyType_Placeholder")]
        kCurrencyTypePlaceholder = 0,  // 占位
        [ProtoBuf.ProtoEnum(Name = @"kCurrencyType_CNY")]
        kCurrencyTypeCNY = 1,  // 人民币
    }

    /// <summary>
    /// 账户类型
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum AccountType
    {
        [ProtoBuf.ProtoEnum(Name = @"kAccountType_Placeholder")]
        kAccountTypePlaceholder = 0,  // 占位
    }

    /// <summary>
    /// 文件类型
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum FileType
    {
        [ProtoBuf.ProtoEnum(Name = @"kFileType_Placeholder")]
        kFileTypePlaceholder = 0,  // 占位
    }

    /// <summary>
    /// 行情频率
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum MarketDataFrequency
    {
        [ProtoBuf.ProtoEnum(Name = @"kMarketDataFrequency_Placeholder")]
        kMarketDataFrequencyPlaceholder = 0,  // 占位
    }

    #endregion
}
