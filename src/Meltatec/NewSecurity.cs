/*
 * Protobuf-net contracts for two queries about new issues: the list of securities open for
 * subscription, and the subscription quota per market. Each request carries the shared
 * InFixedParam head, and the quota request adds a MarketType. Each response carries the
 * OutFixedParam result followed by a repeated item list. A caller checks OutParam.Code and then
 * walks Items, which is empty rather than null when nothing is returned.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Meltatec
{
    [global::ProtoBuf.ProtoContract()]
    public class GetNewSecurityListReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unknown fields read from the wire are kept here and written back, so re-sending a
        /// received message keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetNewSecurityListRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// Holds one NewSecurity per tag 2 entry, in arrival order; the serializer appends into
        /// this get-only list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<NewSecurity> Items { get; } = new List<NewSecurity>();
    }

    /// <summary>
    /// One new issue open for subscription. LastPrice is the issue price scaled by 10000.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class NewSecurity : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"product_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string ProductId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(2, Name = @"product_name")]
        [global::System.ComponentModel.DefaultValue("")]
        public string ProductName { get; set; } = "";

        /// <summary>
        /// This is a MarketType like NewSecurityQuota.Market, so an issue can be matched to its
        /// market's quota without a cast.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"market")]
        public MarketType Market { get; set; }

        /// <summary>
        /// LowerLimitVolume and UpperLimitVolume are int bounds; a 0 cannot be told apart from an
        /// omitted field, since zero is the default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"lower_limit_volume")]
        public int LowerLimitVolume { get; set; }

        [global::ProtoBuf.ProtoMember(5, Name = @"upper_limit_volume")]
        public int UpperLimitVolume { get; set; }

        /// <summary>
        /// At the 10000 scale an issue price of 15.88 is stored as 158800.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"last_price")]
        public long LastPrice { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetNewSecurityQuotaListReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        /// <summary>
        /// An unset Market is the MarketType value 0, and zero values are not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"market")]
        public MarketType Market { get; set; }
    }

    [global::ProtoBuf.ProtoContract()]
    public class GetNewSecurityQuotaListRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// Holds one NewSecurityQuota per tag 2 entry, and is empty rather than null when none come
        /// back.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<NewSecurityQuota> Items { get; } = new List<NewSecurityQuota>();
    }

    /// <summary>
    /// Subscription quota of one market, main board and STAR Market (Stib).
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class NewSecurityQuota : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"market")]
        public MarketType Market { get; set; }

        /// <summary>
        /// Maxqty and StibMaxqty are held as longs, and both read as 0 when the gateway omits them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"maxqty")]
        public long Maxqty { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"stib_maxqty")]
        public long StibMaxqty { get; set; }
    }
}
