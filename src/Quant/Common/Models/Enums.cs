namespace Quant.Common.Models
{
    /// <summary>
    /// An order's state. The two gateways name some states differently; names of one state share
    /// one value.
    /// </summary>
    public enum OrderStatus
    {
        /// <summary>Not yet reported to the exchange</summary>
        DataReported = 0,
        /// <summary>Reported, nothing filled</summary>
        Reported = 1,
        /// <summary>Partly filled</summary>
        Matched = 2,
        HalfFilled = Matched,
        PartialFilled = Matched,
        PartFill = Matched,
        /// <summary>Completely filled</summary>
        AllMatched = 3,
        /// <summary>Cancel requested, not yet done</summary>
        Canceling = 4,
        /// <summary>Cancelled, nothing filled</summary>
        CancelReported = 5,
        Cancelled = CancelReported,
        Cancel = CancelReported,
        /// <summary>Cancelled after a partial fill</summary>
        CanCancel = 6,
        PartialCancelled = CanCancel,
        PartCancel = CanCancel,
        PartCancelComplate = CanCancel,
        /// <summary>Rejected</summary>
        Abolish = 7
    }

    /// <summary>
    /// Trade sides, valued as the broker's side codes.
    /// </summary>
    public enum TradeSideEnum
    {
        Buy = 1,
        Sell = 2,
        ETF_Create = 17,
        ETF_Redeem = 18,
        Reverse_Repurchase = 19,
        IPO_Bid = 27,
        /// <summary>STAR Market after-hours fixed-price buy</summary>
        Block_Buy = 28,
        /// <summary>STAR Market after-hours fixed-price sell</summary>
        Block_Sell = 29
    }

    /// <summary>
    /// Kind of a match.
    /// </summary>
    public enum MatchType
    {
        Normal,
        Cancel,
        Abolish,
        InsideCancel,
        CancelAbolish
    }

    /// <summary>
    /// How a large order is split.
    /// </summary>
    public enum DisassembleTypeEnum
    {
        /// <summary>Not split</summary>
        None = 0,
        /// <summary>Pieces of a fixed quantity</summary>
        Fix = 1,
        /// <summary>Pieces of a random quantity between a low and a high bound</summary>
        Random = 2
    }

    /// <summary>
    /// K-line period.
    /// </summary>
    public enum PeriodTypeEnum
    {
        Day = 0,
        Week = 1,
        Month = 2,
        Year = 3
    }

    /// <summary>
    /// Price restoration (adjustment) of K-line bars; the history server and the cache file name
    /// carry it as a number.
    /// </summary>
    public enum KdataRestoreType
    {
    }

    /// <summary>
    /// Which price of a quote to use.
    /// </summary>
    public enum PriceLevel
    {
        Current = 0
    }
}
