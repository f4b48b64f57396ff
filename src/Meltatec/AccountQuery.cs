/*
 * Protobuf-net message contracts for the account queries sent to the gateway: market accounts,
 * cash, single-item cash, paged positions and fund transfer history. Every request puts the shared
 * InFixedParam head at tag 1, and every response puts the shared OutFixedParam result at tag 1. A
 * caller fills the head, sends the request, checks OutParam.Code, and only then reads the payload
 * fields at tag 2 and above. Repeated payloads are get-only lists that the serializer appends
 * into, and single payloads are nested messages that stay null when absent. Fields these contracts
 * do not declare are kept in each object's extension data.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Meltatec
{
    [global::ProtoBuf.ProtoContract()]
    public class GetMarketAccountReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Store for fields this contract does not declare. Protobuf-net fills it while reading
        /// unknown tags and writes it back on serialize, so a message read from the gateway and
        /// sent again keeps those fields. It stays null until something is stored.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// The serializer calls this through the IExtensible interface. With createIfMissing false
        /// it returns the current store, which may be null; with true it creates the store first.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The tag number, not the Name, identifies the field on the wire, so renumbering breaks
        /// compatibility with the gateway. A null InParam is simply not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }
    }

    /// <summary>
    /// The market accounts come back in OutParam.MarketAccounts.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class GetMarketAccountRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// This is null when the reply carries no tag 1, so test it before reaching into
        /// OutParam.MarketAccounts.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetAccountCashReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        /// <summary>
        /// Enum field; an unset CurrencyType is the enum's zero member.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"currency_type")]
        public CurrencyType CurrencyType { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetAccountCashRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// Get-only and created up front: protobuf-net adds each repeated tag 2 entry to this list
        /// while reading. It is therefore empty rather than null when no cash rows arrive, and
        /// callers add to it rather than assigning it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CashDetail> Items { get; } = new List<CashDetail>();
    }

    /// <summary>
    /// Cash of one account. Amounts are integers scaled by 10000.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class CashDetail : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The empty-string initializer matches the DefaultValue attribute, so an AccountId missing
        /// from the wire reads back as "" and never as null, and a "" value is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"account_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string AccountId { get; set; } = "";

        /// <summary>
        /// Scale example: 1,000.50 is held as 10005000, and dividing by 10000m as a decimal gives
        /// 1000.5 without floating-point rounding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"cash_value")]
        public long CashValue { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"available")]
        public long Available { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"cash_locked")]
        public long CashLocked { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"balance")]
        public long Balance { get; set; }

        /// <summary>
        /// At this scale a long holds amounts up to about 922 trillion before it overflows.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"asset_value")]
        public long AssetValue { get; set; }

        [global::ProtoBuf.ProtoMember(7, Name = @"stk_value")]
        public long StkValue { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetAccountPositionReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        /// <summary>
        /// PageNum and PageSize are plain ints that default to 0, and protobuf-net skips zero
        /// values when writing, so set both explicitly.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"page_num")]
        public int PageNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"page_size")]
        public int PageSize { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetAccountPositionRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// TotalNum and TotalPage are ints returned alongside Positions, which holds only the rows
        /// in this reply.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"total_num")]
        public int TotalNum { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"total_page")]
        public int TotalPage { get; set; }

        /// <summary>
        /// Positions is filled from repeated tag 4 entries in arrival order, and it is empty rather
        /// than null if the reply holds none.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Position> Positions { get; } = new List<Position>();
    }

    /// <summary>
    /// One holding. Market is the plain number (1 SH, 2 SZ); HoldCost is scaled by 10000.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Position : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"secuid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Secuid { get; set; } = "";

        /// <summary>
        /// Unlike MarketAccountParam.Market and the other contracts, this is a plain int rather
        /// than MarketType, so comparing it with MarketType values needs a cast.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"market")]
        public int Market { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"product_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string ProductId { get; set; } = "";

        /// <summary>
        /// BalanceVolume and AvailableVolume are ints with a ceiling of 2,147,483,647; a 0 cannot
        /// be told apart from an omitted field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"balance_volume")]
        public int BalanceVolume { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"available_volume")]
        public int AvailableVolume { get; set; }

        /// <summary>
        /// At the 10000 scale a cost of 12.34 is stored as 123400.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"hold_cost")]
        public long HoldCost { get; set; }
    }

    /// <summary>
    /// Element of the portfolio requests in Business.cs; nothing reads its fields.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class PositionDetail : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// It declares no members, so it serializes to an empty message. Any fields the gateway
        /// sends for it land in this extension store and are written back unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetJZJYAccountCashReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }
    }

    /// <summary>
    /// Item stays null when the gateway sends no bank-side cash.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class GetJZJYAccountCashRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// This is a single CashDetail rather than the list that GetAccountCashRsp returns, so this
        /// reply carries at most one cash row.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"item")]
        public CashDetail Item { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetFundInAndOutHistoryReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetFundInAndOutHistoryRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// Items is filled from repeated tag 2 entries, one per transfer record, and is empty
        /// rather than null when there are none.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<FundInAndOutRecord> Items { get; } = new List<FundInAndOutRecord>();
    }

    /// <summary>
    /// One fund transfer. Date is yyyyMMdd, TransactTime HHmmss, FundAmount scaled by 10000.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class FundInAndOutRecord : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The enum is nested inside FundInAndOutRecord, so outside code names it
        /// FundInAndOutRecord.FundSide.
        /// </summary>
        [global::ProtoBuf.ProtoContract()]
        public enum FundSide
        {
            /// <summary>
            /// kFundIn is 0, the enum default, so a record whose side field is missing reads as a
            /// fund-in.
            /// </summary>
            kFundIn = 0,
            kFundOut = 1
        }

        [global::ProtoBuf.ProtoMember(1, Name = @"index")]
        public long Index { get; set; }

        /// <summary>
        /// The date is held as an int of digits: 8 digits fit within int's 10, and numeric order of
        /// yyyyMMdd values matches calendar order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"date")]
        public int Date { get; set; }

        /// <summary>
        /// As an int, HHmmss drops a leading zero. For example, 09:30:05 arrives as 93005, so pad
        /// it to six digits before parsing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"transact_time")]
        public int TransactTime { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"account_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string AccountId { get; set; } = "";

        /// <summary>
        /// This is the only member here without a Name, and the property keeps the snake-case name;
        /// only tag 5 matters on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5)]
        public FundSide fund_side { get; set; }

        /// <summary>
        /// FundAmount uses the same scale as the CashDetail amounts: 500.00 is stored as 5000000.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"fund_amount")]
        public long FundAmount { get; set; }

        [global::ProtoBuf.ProtoMember(7, Name = @"remark")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Remark { get; set; } = "";
    }
}
