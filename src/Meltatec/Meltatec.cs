/*
 * Defines the protobuf-net message contracts for paged queries and related requests: fund history,
 * portfolio history, orders, trades, login history, strategies, backtest counts and instances,
 * plus deleting an instance. Each query comes as a request/response pair. The request carries an
 * InFixedParam at tag 1 followed by optional date bounds and paging. The response carries an
 * OutFixedParam at tag 1, two paging totals at tags 2 and 3, and a repeated item list at tag 4. No
 * class holds logic or shared state; the only behaviour is protobuf-net's own, driven by the
 * attributes. Wire compatibility depends on the tag numbers, not on member order or property
 * names.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Meltatec
{
    /// <summary>
    /// Fund history request: a date range (tags 2 and 3) and a page selector (tags 4 and 5) after
    /// the common input block. Its items come back in QueryFundHisListRsp as AccountFund entries.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class QueryFundHisListReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds any fields whose tags this class does not declare when a message is read.
        /// protobuf-net writes them back out on serialization, so a newer peer's extra fields
        /// survive a read-modify-write round trip. The same pattern repeats in every class below.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Explicit IExtensible implementation that protobuf-net calls during (de)serialization.
        /// The field is passed by ref so Extensible.GetExtensionObject can allocate and store the
        /// backing object on first use when createIfMissing is true. When createIfMissing is false
        /// it can return nothing for a message that had no unknown fields.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Tag 1 in every request class; the nested InFixedParam is encoded as a length-prefixed
        /// sub-message. If left null, the field is simply omitted from the output.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        /// <summary>
        /// Plain int; with protobuf-net's implicit zero default, a value of 0 is not written. A
        /// receiver therefore cannot tell "0" from "not sent" for the date bounds or paging fields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"begin_date")]
        public int BeginDate { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"end_date")]
        public int EndDate { get; set; }

        /// <summary>
        /// Paging in history-style requests sits at tags 4 and 5, after the two date bounds. In the
        /// non-history requests below, the same fields use tags 2 and 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"page_num")]
        public int PageNum { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"page_size")]
        public int PageSize { get; set; }
    }

    /// <summary>
    /// Fund history response. Totals describe the whole result set, while Items holds only the page
    /// requested by PageNum/PageSize.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class QueryFundHisListRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// In this response family, total_page_num is tag 2 and total_record_num is tag 3. The
        /// login, strategy, backtest and instance responses put the record count first instead, so
        /// check tags when copying between them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"total_page_num")]
        public int TotalPageNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"total_record_num")]
        public int TotalRecordNum { get; set; }

        /// <summary>
        /// Get-only and initialised once, so the list is never null. protobuf-net adds decoded
        /// elements into this existing instance rather than replacing it. Deserializing into an
        /// object that already holds items appends to them; e.g. 3 existing plus 5 read gives 6
        /// unique slots only if the caller cleared it first, otherwise 8.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AccountFund> Items { get; } = new List<AccountFund>();
    }

    /// <summary>
    /// Same shape as the fund history request, but its response lists Position entries instead of
    /// AccountFund.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class QueryInstancePortfolioHistoryListReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"begin_date")]
        public int BeginDate { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"end_date")]
        public int EndDate { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"page_num")]
        public int PageNum { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"page_size")]
        public int PageSize { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class QueryInstancePortfolioHistoryListRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"total_page_num")]
        public int TotalPageNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"total_record_num")]
        public int TotalRecordNum { get; set; }

        /// <summary>
        /// Position entries at tag 4; an empty page encodes no tag-4 fields at all, leaving the
        /// list empty after deserialization.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Position> Items { get; } = new List<Position>();
    }

    //------------------orders---------------

    [global::ProtoBuf.ProtoContract()]
    public class QueryInstanceOrderListReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The current order list has no date range, so paging moves up to tags 2 and 3. Sending a
        /// history request's field layout here would put begin_date where page_num is expected.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"page_num")]
        public int PageNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"page_size")]
        public int PageSize { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class QueryInstanceOrderListRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"total_page_num")]
        public int TotalPageNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"total_record_num")]
        public int TotalRecordNum { get; set; }

        /// <summary>
        /// Uses the same Order contract as the order history response, so both can be handled by
        /// the same item code.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Order> Items { get; } = new List<Order>();
    }

    [global::ProtoBuf.ProtoContract()]
    public class QueryInstanceOrderHistoryListReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Order history request: tags 2 and 3 bound the date range, and tags 4 and 5 page through
        /// it, matching the fund and portfolio history layouts.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"begin_date")]
        public int BeginDate { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"end_date")]
        public int EndDate { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"page_num")]
        public int PageNum { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"page_size")]
        public int PageSize { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class QueryInstanceOrderHistoryListRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"total_page_num")]
        public int TotalPageNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"total_record_num")]
        public int TotalRecordNum { get; set; }

        /// <summary>
        /// Order items for the requested history page; TotalRecordNum counts across all pages, not
        /// just these.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Order> Items { get; } = new List<Order>();
    }

    // ------------------trades---------------

    [global::ProtoBuf.ProtoContract()]
    public class QueryInstanceTradeListReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Trade list request mirrors the order list request: common input, then paging at tags 2
        /// and 3 with no dates.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"page_num")]
        public int PageNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"page_size")]
        public int PageSize { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class QueryInstanceTradeListRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"total_page_num")]
        public int TotalPageNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"total_record_num")]
        public int TotalRecordNum { get; set; }

        /// <summary>
        /// Trade entries for the current page; the Trade contract is shared with the trade history
        /// response.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Trade> Items { get; } = new List<Trade>();
    }

    [global::ProtoBuf.ProtoContract()]
    public class QueryInstanceTradeHistoryListReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Trade history request uses the four-field date-and-paging layout at tags 2 to 5.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"begin_date")]
        public int BeginDate { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"end_date")]
        public int EndDate { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"page_num")]
        public int PageNum { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"page_size")]
        public int PageSize { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class QueryInstanceTradeHistoryListRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"total_page_num")]
        public int TotalPageNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"total_record_num")]
        public int TotalRecordNum { get; set; }

        /// <summary>
        /// Items decoded here follow the same append-into-existing-list rule as every other
        /// get-only repeated field in this file.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Trade> Items { get; } = new List<Trade>();
    }

    /// <summary>
    /// Delete request: the common input block plus the run mode at tag 2. There is no paging
    /// because no list is returned.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class DeleteInstanceReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        /// <summary>
        /// Enum field, written as the varint of its underlying value. As with ints, a value equal
        /// to the enum's zero default is not emitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"run_mode")]
        public StrategyRunMode RunMode { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class DeleteInstanceRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// The DefaultValue("") attribute and the "" initializer work as a pair. protobuf-net skips
        /// writing a string equal to the declared default, and on read an absent field leaves the
        /// initializer's "" instead of null. Removing either one changes that: without the
        /// initializer an absent field would read back as null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"strategy_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string StrategyId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(3, Name = @"run_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string RunId { get; set; } = "";
    }

    /// <summary>
    /// Login history query: common input then paging at tags 2 and 3, with no date bounds.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class GetLoginHistoryReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// DataFormat.Default on a message-typed member is protobuf-net's normal length-prefixed
        /// encoding. It matches the untagged-format InParam fields elsewhere on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public InFixedParam InParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"page_num")]
        public int PageNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"page_size")]
        public int PageSize { get; set; }
    }

    /// <summary>
    /// Declares no members, so every field of an incoming entry lands in the extension storage.
    /// Such fields are reachable only through the IExtensible API and are re-emitted unchanged when
    /// the entry is serialized.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class LoginHistory : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetLoginHistoryRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// This family uses total_num at tag 2 and total_page at tag 3: record count first, page
        /// count second. That is the reverse of the Query*Rsp classes above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"total_num")]
        public int TotalNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"total_page")]
        public int TotalPage { get; set; }

        /// <summary>
        /// Repeated LoginHistory sub-messages at tag 4; the property is get-only so it always
        /// exists, possibly empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"login_history", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<LoginHistory> LoginHistories { get; } = new List<LoginHistory>();
    }

    // ------------------strategies---------------

    [global::ProtoBuf.ProtoContract()]
    public class GetStrategyListReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        /// <summary>
        /// Only a single start date at tag 2, unlike the begin/end pairs above. Paging follows at
        /// tags 3 and 4.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"start_date")]
        public int StartDate { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"page_num")]
        public int PageNum { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"page_size")]
        public int PageSize { get; set; }
    }

    /// <summary>
    /// One entry per strategy in GetStrategyListRsp. Its string fields all use the empty-string
    /// default pattern, so blanks are omitted on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class StrategyInfo : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"strategy_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string StrategyId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(2, Name = @"strategy_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string StrategyName { get; set; } = "";

        [global::ProtoBuf.ProtoMember(3, Name = @"lang_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string LangType { get; set; } = "";

        /// <summary>
        /// Creation time is a long, while the last-run times at tags 7, 9 and 11 are strings.
        /// Converting between the two is left to callers.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"create_time")]
        public long CreateTime { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"summary", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Summary { get; set; } = "";

        [global::ProtoBuf.ProtoMember(6, Name = @"remark", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Remark { get; set; } = "";

        /// <summary>
        /// Time and count for each run kind come in pairs: backtest at tags 7 and 8, emulate at
        /// tags 9 and 10, livetrade at tags 11 and 12. Each count is 0 and unwritten when nothing
        /// has run.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"backtest_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string BacktestTime { get; set; } = "";

        [global::ProtoBuf.ProtoMember(8, Name = @"backtest_count")]
        public int BacktestCount { get; set; }

        [global::ProtoBuf.ProtoMember(9, Name = @"emulate_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string EmulateTime { get; set; } = "";

        [global::ProtoBuf.ProtoMember(10, Name = @"emulate_count")]
        public int EmulateCount { get; set; }

        [global::ProtoBuf.ProtoMember(11, Name = @"livetrade_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string LivetradeTime { get; set; } = "";

        [global::ProtoBuf.ProtoMember(12, Name = @"livetrade_count")]
        public int LivetradeCount { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetStrategyListRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// Record count at tag 2 and page count at tag 3, following the login history layout.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"total_num")]
        public int TotalNum { get; set; }


        [global::ProtoBuf.ProtoMember(3, Name = @"total_page")]
        public int TotalPage { get; set; }

        /// <summary>
        /// Strategy entries for the requested page, decoded as length-prefixed StrategyInfo
        /// messages.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"strategy_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<StrategyInfo> StrategyInfoes { get; } = new List<StrategyInfo>();
    }

    // ------------------backtestcounts---------------

    [global::ProtoBuf.ProtoContract()]
    public class GetBackTestCountsReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Backtest count query takes no strategy filter field, only the common input and paging at
        /// tags 2 and 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"page_num")]
        public int PageNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"page_size")]
        public int PageSize { get; set; }
    }

    /// <summary>
    /// Per-strategy backtest summary; a strategy is identified by the string at tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class BackTestCountInfo : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"strategy_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string StrategyId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(2, Name = @"bt_count")]
        public int BtCount { get; set; }

        /// <summary>
        /// Last run time is a long here, unlike StrategyInfo.BacktestTime, which is a string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"bt_lastrun_time")]
        public long BtLastrunTime { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetBackTestCountsRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"total_num")]
        public int TotalNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"total_page")]
        public int TotalPage { get; set; }

        /// <summary>
        /// BackTestCountInfo entries at tag 4; totals at tags 2 and 3 follow the
        /// total_num/total_page order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"backtestcount_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<BackTestCountInfo> BacktestcountInfoes { get; } = new List<BackTestCountInfo>();
    }

    // ------------------instances---------------

    [global::ProtoBuf.ProtoContract()]
    public class GetInstanceListReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Instance list request: common input then paging at tags 2 and 3, like the other undated
        /// list requests.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"page_num")]
        public int PageNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"page_size")]
        public int PageSize { get; set; }
    }

    /// <summary>
    /// Largest contract in the file with 19 tags. It uses string identifiers and text at tags 1 to
    /// 4 and 9 to 12, and long timestamps at 6, 7 and 13 to 18.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class InstanceInfo : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"run_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string RunId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(2, Name = @"strategy_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string StrategyId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(3, Name = @"sys_account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string SysAccountId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(4, Name = @"instance_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string InstanceName { get; set; } = "";

        /// <summary>
        /// Enum status at tag 5; its zero-valued member is the one a receiver sees when the field
        /// is absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"status")]
        public StrategyRunStatus Status { get; set; }

        [global::ProtoBuf.ProtoMember(6, Name = @"create_time")]
        public long CreateTime { get; set; }

        [global::ProtoBuf.ProtoMember(7, Name = @"end_time")]
        public long EndTime { get; set; }

        /// <summary>
        /// Plain int flag; 0 is not written, so absence and 0 decode identically.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name = @"flag")]
        public int Flag { get; set; }

        [global::ProtoBuf.ProtoMember(9, Name = @"tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Tag { get; set; } = "";

        [global::ProtoBuf.ProtoMember(10, Name = @"remark", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Remark { get; set; } = "";

        [global::ProtoBuf.ProtoMember(11, Name = @"cloud_ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string CloudIp { get; set; } = "";

        [global::ProtoBuf.ProtoMember(12, Name = @"strategy_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string StrategyName { get; set; } = "";

        [global::ProtoBuf.ProtoMember(13, Name = @"update_time")]
        public long UpdateTime { get; set; }

        [global::ProtoBuf.ProtoMember(14, Name = @"start_time")]
        public long StartTime { get; set; }

        [global::ProtoBuf.ProtoMember(15, Name = @"stop_time")]
        public long StopTime { get; set; }

        /// <summary>
        /// The three backtest times at tags 16 to 18 are longs with a zero default, so an instance
        /// that never ran a backtest sends none of them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, Name = @"bt_start_time")]
        public long BtStartTime { get; set; }

        [global::ProtoBuf.ProtoMember(17, Name = @"bt_end_time")]
        public long BtEndTime { get; set; }

        [global::ProtoBuf.ProtoMember(18, Name = @"bt_cur_time")]
        public long BtCurTime { get; set; }

        /// <summary>
        /// Enum at tag 19, written and defaulted like Status.
        /// </summary>
        [global::ProtoBuf.ProtoMember(19, Name = @"md_frequency")]
        public MarketDataFrequency MdFrequency { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetInstanceListRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"total_num")]
        public int TotalNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"total_page")]
        public int TotalPage { get; set; }

        /// <summary>
        /// InstanceInfo entries for the page; TotalNum and TotalPage above give the whole-set
        /// totals.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"instance_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<InstanceInfo> InstanceInfoes { get; } = new List<InstanceInfo>();
    }
}
