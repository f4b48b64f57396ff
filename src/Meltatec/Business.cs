/*
 * Defines the protobuf-net wire contracts for a request/response protocol. It covers account lock
 * and unlock, login and logout, strategy creation and modification, id generation, fund transfers,
 * and portfolio setup and queries. Each request carries a shared InFixedParam at tag 1, and each
 * response an OutFixedParam, so callers fill the common header first and then the
 * operation-specific fields. Every class implements IExtensible and keeps unrecognised fields in a
 * private extension store, so they survive a read-then-write round trip. String members start as
 * empty and collections are created up front, so an absent field reads as empty rather than null.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace Meltatec
{
    /// <summary>
    /// Request for locking or unlocking an account; apart from the header, every field is a plain
    /// string, so any status value is passed through without checking here.
    /// </summary>
    [ProtoContract()]
    public class LockUnlockAccountReq : IExtensible
    {

        /// <summary>
        /// Stores fields whose tags match no member of this class. Extensible.GetExtensionObject
        /// creates it only when createIfMissing is true, so it stays null for messages that carry
        /// no unknown data.
        /// </summary>
        private IExtension __pbn__extensionData;
        /// <summary>
        /// Explicit interface implementation, reachable only through an IExtensible reference;
        /// protobuf-net calls it while reading or writing to get the store for unmapped tags.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        /// <summary>
        /// Has no initializer, so it stays null unless set; protobuf-net writes nothing for a null
        /// member, and the message then goes out without tag 1.
        /// </summary>
        [ProtoMember(1, Name = "in_param")]
        public InFixedParam InParam { get; set; }

        /// <summary>
        /// The DefaultValue("") attribute and the "" initializer work as a pair. protobuf-net skips
        /// a member equal to its declared default, so an empty OpCode is not written, and on
        /// reading the initializer supplies "" when the tag is absent.
        /// </summary>
        [ProtoMember(2, Name = "op_code")]
        [DefaultValue("")]
        public string OpCode { get; set; } = "";

        [ProtoMember(3, Name = "op_site")]
        [DefaultValue("")]
        public string OpSite { get; set; } = "";

        [ProtoMember(4, Name = "op_program")]
        [DefaultValue("")]
        public string OpProgram { get; set; } = "";

        [ProtoMember(5, Name = "mobile")]
        [DefaultValue("")]
        public string Mobile { get; set; } = "";

        [ProtoMember(6, Name = "password")]
        [DefaultValue("")]
        public string Password { get; set; } = "";

        [ProtoMember(7, Name = "user_code")]
        [DefaultValue("")]
        public string UserCode { get; set; } = "";

        [ProtoMember(8, Name = "user_status")]
        [DefaultValue("")]
        public string UserStatus { get; set; } = "";
    }

    /// <summary>
    /// Response carrying only the shared OutFixedParam header, which the caller inspects for the
    /// outcome.
    /// </summary>
    [ProtoContract()]
    public class LockUnlockAccountRsp : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "out_param")]
        public OutFixedParam OutParam { get; set; }
    }

    /// <summary>
    /// Holds nothing beyond the shared header; the id comes back in
    /// GenerateStrategyIdRsp.StrategyId.
    /// </summary>
    [ProtoContract()]
    public class GenerateStrategyIdReq : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "in_param")]
        public InFixedParam InParam { get; set; }
    }

    [ProtoContract()]
    public class GenerateStrategyIdRsp : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// Empty strings are omitted on the wire, so a response with no id reads back as "" rather
        /// than null.
        /// </summary>
        [ProtoMember(2, Name = "strategy_id")]
        [DefaultValue("")]
        public string StrategyId { get; set; } = "";
    }

    /// <summary>
    /// Creates a strategy from a name, language type and description; the assigned id is returned
    /// in CreateStrategyRsp.
    /// </summary>
    [ProtoContract()]
    public class CreateStrategyReq : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "in_param")]
        public InFixedParam InParam { get; set; }

        [ProtoMember(2, Name = "strategy_name")]
        [DefaultValue("")]
        public string StrategyName { get; set; } = "";

        [ProtoMember(3, Name = "lang_type")]
        [DefaultValue("")]
        public string LangType { get; set; } = "";

        [ProtoMember(4, Name = "strategy_description")]
        [DefaultValue("")]
        public string StrategyDescription { get; set; } = "";
    }

    [ProtoContract()]
    public class CreateStrategyRsp : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "out_param")]
        public OutFixedParam OutParam { get; set; }

        [ProtoMember(2, Name = "strategy_id")]
        [DefaultValue("")]
        public string StrategyId { get; set; } = "";
    }

    [ProtoContract()]
    public class ModifyStrategyReq : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "in_param")]
        public InFixedParam InParam { get; set; }

        /// <summary>
        /// Enum with no DefaultValue; protobuf-net treats zero as the implicit default and omits
        /// it, so the zero-valued run mode and an absent tag read back the same.
        /// </summary>
        [ProtoMember(2, Name = "run_mode")]
        public StrategyRunMode RunMode { get; set; }

        [ProtoMember(3, Name = "latest_time")]
        [DefaultValue("")]
        public string LatestTime { get; set; } = "";

        /// <summary>
        /// A Times of 0 is not written, and a missing tag also decodes as 0, so the receiver cannot
        /// tell the two apart.
        /// </summary>
        [ProtoMember(4, Name = "times")]
        public int Times { get; set; }

        [ProtoMember(5, Name = "context")]
        [DefaultValue("")]
        public string Context { get; set; } = "";
    }

    [ProtoContract()]
    public class ModifyStrategyRsp : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "out_param")]
        public OutFixedParam OutParam { get; set; }
    }

    /// <summary>
    /// Requests a run id for an instance; the strategy name, cloud IP and market frequency go out
    /// together with the header.
    /// </summary>
    [ProtoContract()]
    public class GenerateRunIdReq : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "in_param")]
        public InFixedParam InParam { get; set; }

        [ProtoMember(2, Name = "instance_name")]
        [DefaultValue("")]
        public string InstanceName { get; set; } = "";

        [ProtoMember(3, Name = "cloud_ip")]
        [DefaultValue("")]
        public string CloudIp { get; set; } = "";

        /// <summary>
        /// Like other enums here, the zero member is omitted when serialized and is the value seen
        /// when the tag is missing.
        /// </summary>
        [ProtoMember(4, Name = "market_frequency")]
        public MarketDataFrequency MarketFrequency { get; set; }

        [ProtoMember(5, Name = "strategy_name")]
        [DefaultValue("")]
        public string StrategyName { get; set; } = "";
    }

    [ProtoContract()]
    public class GenerateRunIdRsp : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "out_param")]
        public OutFixedParam OutParam { get; set; }

        [ProtoMember(2, Name = "run_id")]
        [DefaultValue("")]
        public string RunId { get; set; } = "";
    }

    [ProtoContract()]
    public class LoginReq : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "in_param")]
        public InFixedParam InParam { get; set; }
    }

    /// <summary>
    /// Unlike the other responses, out_param uses tag 2 here and tag 1 maps to no member. Peers
    /// must use the same numbering, because a tag-1 field would land in the extension store instead
    /// of OutParam.
    /// </summary>
    [ProtoContract()]
    public class LoginRsp : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(2, Name = "out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// Flag is an int with the implicit zero default, so a zero value is not transmitted.
        /// </summary>
        [ProtoMember(3, Name = "flag")]
        public int Flag { get; set; }
    }

    [ProtoContract()]
    public class LogoutReq : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "in_param")]
        public InFixedParam InParam { get; set; }
    }

    [ProtoContract()]
    public class LogoutRsp : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "out_param")]
        public OutFixedParam OutParam { get; set; }
    }

    /// <summary>
    /// Seeds a strategy portfolio with cash and position details sent in one message.
    /// </summary>
    [ProtoContract()]
    public class InitStrategyPortfolioReq : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "in_param")]
        public InFixedParam InParam { get; set; }

        /// <summary>
        /// Getter-only and pre-created, so protobuf-net appends decoded elements to the existing
        /// list. Each element is written as its own length-prefixed tag-2 entry, and an empty list
        /// writes nothing.
        /// </summary>
        [ProtoMember(2, Name = "cash_detail", DataFormat = DataFormat.Default)]
        public List<CashDetail> CashDetails { get; } = new List<CashDetail>();

        [ProtoMember(3, Name = "pos_detail", DataFormat = DataFormat.Default)]
        public List<PositionDetail> PosDetails { get; } = new List<PositionDetail>();
    }

    [ProtoContract()]
    public class InitStrategyPortfolioRsp : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "out_param")]
        public OutFixedParam OutParam { get; set; }
    }

    [ProtoContract()]
    public class FundInAndOutReq : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        /// <summary>
        /// Nested in the request; kFundIn is 0, so a fund-in request does not write tag 2 and a
        /// message lacking tag 2 decodes as kFundIn.
        /// </summary>
        [ProtoContract()]
        public enum FundSide
        {
            kFundIn = 0,
            kFundOut = 1
        }

        [ProtoMember(1, Name = "in_param")]
        public InFixedParam InParam { get; set; }

        /// <summary>
        /// Has no Name, so its schema name falls back to the member name fund_side; the property
        /// also keeps that snake-case spelling in C#.
        /// </summary>
        [ProtoMember(2)]
        public FundSide fund_side { get; set; }

        /// <summary>
        /// Written as a plain varint since no ZigZag DataFormat is set, so a negative amount would
        /// take ten bytes; a zero amount is omitted.
        /// </summary>
        [ProtoMember(3, Name = "fund_amount")]
        public long FundAmount { get; set; }
    }

    [ProtoContract()]
    public class FundInAndOutRsp : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "out_param")]
        public OutFixedParam OutParam { get; set; }
    }

    /// <summary>
    /// Updates an instance portfolio with position items under a given run mode.
    /// </summary>
    [ProtoContract()]
    public class UpdateInstancePortfolioReq : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "in_param")]
        public InFixedParam InParam { get; set; }

        [ProtoMember(2, Name = "run_mode")]
        public StrategyRunMode RunMode { get; set; }

        /// <summary>
        /// Num is set independently of Items; nothing here keeps it equal to Items.Count.
        /// </summary>
        [ProtoMember(3, Name = "num")]
        public int Num { get; set; }

        /// <summary>
        /// Lacks an explicit DataFormat but encodes the same way as the other message lists, with
        /// each PositionDetail as a separate tag-4 entry.
        /// </summary>
        [ProtoMember(4, Name = "items")]
        public List<PositionDetail> Items { get; } = new List<PositionDetail>();
    }

    [ProtoContract()]
    public class UpdateInstancePortfolioRsp : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// Returns the run mode with the strategy id, so the caller can match the reply to what it
        /// sent.
        /// </summary>
        [ProtoMember(2, Name = "run_mode")]
        public StrategyRunMode RunMode { get; set; }

        [ProtoMember(3, Name = "strategy_id")]
        [DefaultValue("")]
        public string StrategyId { get; set; } = "";
    }

    [ProtoContract()]
    public class QueryStrategyFundListReq : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "in_param")]
        public InFixedParam InParam { get; set; }
    }

    /// <summary>
    /// Fund list query result; Items is never null, and an empty list means no entries were
    /// returned.
    /// </summary>
    [ProtoContract()]
    public class QueryStrategyFundListRsp : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "out_param")]
        public OutFixedParam OutParam { get; set; }

        [ProtoMember(2, Name = "items", DataFormat = DataFormat.Default)]
        public List<AccountFund> Items { get; } = new List<AccountFund>();
    }

    [ProtoContract()]
    public class QueryInstancePortfolioListReq : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        /// <summary>
        /// Paging inputs are ints with implicit zero defaults, so a page number or size of 0 is not
        /// sent and looks the same as leaving it unset.
        /// </summary>
        [ProtoMember(1, Name = "in_param")]
        public InFixedParam InParam { get; set; }

        [ProtoMember(2, Name = "page_num")]
        public int PageNum { get; set; }

        [ProtoMember(3, Name = "page_size")]
        public int PageSize { get; set; }
    }

    [ProtoContract()]
    public class QueryInstancePortfolioListRsp : IExtensible
    {

        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }

        [ProtoMember(1, Name = "out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// Totals are filled by the responder; Items holds only the entries of the requested page.
        /// </summary>
        [ProtoMember(2, Name = "total_page_num")]
        public int TotalPageNum { get; set; }

        [ProtoMember(3, Name = "total_record_num")]
        public int TotalRecordNum { get; set; }

        /// <summary>
        /// Uses Position rather than the PositionDetail type taken by the portfolio requests, and
        /// is filled by appending to the pre-created list during deserialization.
        /// </summary>
        [ProtoMember(4, Name = "items", DataFormat = DataFormat.Default)]
        public List<Position> Items { get; } = new List<Position>();
    }
}
