/*
 * Protobuf-net contracts for the blocks every gateway message shares: the InFixedParam head that
 * requests carry, the OutFixedParam result that responses carry, and the MarketAccountParam pairs
 * that both of them list. A request builder fills the login and client-environment fields and adds
 * exchange accounts. A response reader checks Code, then picks up the echoed identity fields and
 * exchange accounts. Every string defaults to "" and both lists are created up front, so none of
 * these members reads as null after construction or deserialization.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Meltatec
{
    /// <summary>
    /// The common head of every gateway request: who logs in, from where, and on which account.
    /// MarketAccounts is never null, so callers can Add to a freshly built object.
    /// BusinessType 1 asks for STAR Market (科创板) business.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class InFixedParam : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds fields this contract does not declare, so head fields unknown here survive a read
        /// and re-send round trip.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Tags 1 to 13 are the wire identity of each field; the Name strings do not affect the
        /// binary encoding. Renumbering or reusing a tag breaks every message that embeds this
        /// head.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"login_system_type")]
        public SystemType LoginSystemType { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"login_account_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string LoginAccountId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(3, Name = @"login_account_pwd")]
        [global::System.ComponentModel.DefaultValue("")]
        public string LoginAccountPwd { get; set; } = "";

        [global::ProtoBuf.ProtoMember(4, Name = @"custorgid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Custorgid { get; set; } = "";

        [global::ProtoBuf.ProtoMember(5, Name = @"custbranchid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Custbranchid { get; set; } = "";

        [global::ProtoBuf.ProtoMember(6, Name = @"netaddr")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Netaddr { get; set; } = "";

        [global::ProtoBuf.ProtoMember(7, Name = @"intranet_ip")]
        [global::System.ComponentModel.DefaultValue("")]
        public string IntranetIp { get; set; } = "";

        [global::ProtoBuf.ProtoMember(8, Name = @"internet_ip")]
        [global::System.ComponentModel.DefaultValue("")]
        public string InternetIp { get; set; } = "";

        [global::ProtoBuf.ProtoMember(9, Name = @"harddisk_serial")]
        [global::System.ComponentModel.DefaultValue("")]
        public string HarddiskSerial { get; set; } = "";

        [global::ProtoBuf.ProtoMember(10, Name = @"cust_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string CustId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(11, Name = @"account_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string AccountId { get; set; } = "";

        /// <summary>
        /// Added entries are written as repeated tag 12 sub-messages in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name = @"market_accounts", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<MarketAccountParam> MarketAccounts { get; } = new List<MarketAccountParam>();

        /// <summary>
        /// BusinessType is an int, not an enum. Its default is 0, and that is what a head carries
        /// when BusinessType is left unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, Name = @"business_type")]
        public int BusinessType { get; set; }
    }

    /// <summary>
    /// The common result block of every gateway response. Code 0 is success; any other code comes
    /// with the reason in Msg. Time is written as the digits yyyyMMddHHmmss.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class OutFixedParam : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Readers check this first. Zero is the default and is not written, so a success reply
        /// normally omits tag 1 here, and a missing Code reads as success.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"code")]
        public int Code { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"msg")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Msg { get; set; } = "";

        /// <summary>
        /// yyyyMMddHHmmss has 14 digits, more than int's 10, hence the long. Dividing by 1000000
        /// yields the yyyyMMdd part, and the remainder is HHmmss.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"time")]
        public long Time { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"cust_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string CustId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(5, Name = @"login_account_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string LoginAccountId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(6, Name = @"account_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string AccountId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(7, Name = @"strategy_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string StrategyId { get; set; } = "";

        /// <summary>
        /// Like the request head's list, this one is created up front and filled by the serializer,
        /// so it is empty rather than null when the reply carries no exchange accounts.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name = @"market_accounts", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<MarketAccountParam> MarketAccounts { get; } = new List<MarketAccountParam>();
    }

    /// <summary>
    /// One exchange account (股东账号) and its market.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class MarketAccountParam : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"secuid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Secuid { get; set; } = "";

        /// <summary>
        /// Market is typed MarketType here, while Position.Market in the account queries is a plain
        /// int.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"market")]
        public MarketType Market { get; set; }
    }
}
