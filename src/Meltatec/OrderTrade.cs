/*
 * Protobuf-net contracts for order entry and order reporting: a batch order request and its reply,
 * a cancel request and its reply, the Order and Trade records, and the OMSOrderMsg push. A caller
 * fills BatchOrderReq.Orders with OrderDetail entries under the shared InFixedParam head, and the
 * reply returns Order records. Cancels name orders by id and get Order items back. Status changes
 * also arrive as OMSOrderMsg, which carries a subset of Order's fields plus its own OutFixedParam.
 * Prices are longs scaled by 10000 and volumes are ints throughout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Meltatec
{
    /// <summary>
    /// One order. Side is the broker side code (OrderSide values), Status the gateway status code
    /// 0-10. Prices are integers scaled by 10000. Code and Msg carry the per-order result, also
    /// in the replies to a batch order and to a cancel.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Order : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unknown fields from the gateway are stored here and written back when the object is
        /// serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"secuid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Secuid { get; set; } = "";

        [global::ProtoBuf.ProtoMember(2, Name = @"account_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string AccountId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(3, Name = @"order_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string OrderId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(4, Name = @"product_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string ProductId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(5, Name = @"market")]
        public MarketType Market { get; set; }

        /// <summary>
        /// Side is an int here, whereas Trade, OrderDetail and OMSOrderMsg type it as OrderSide, so
        /// compare it with (int)OrderSide values or cast it before switching.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"side")]
        public int Side { get; set; }

        [global::ProtoBuf.ProtoMember(7, Name = @"cancel_flag")]
        public CancelFlag CancelFlag { get; set; }

        /// <summary>
        /// Status is a plain int; these contracts define no enum for it, so compare it with the
        /// numeric codes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name = @"status")]
        public int Status { get; set; }

        /// <summary>
        /// Scale example: 12.34 is stored as 123400, and AvgFilledPrice uses the same scale.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name = @"price")]
        public long Price { get; set; }

        [global::ProtoBuf.ProtoMember(10, Name = @"avg_filled_price")]
        public long AvgFilledPrice { get; set; }

        /// <summary>
        /// Volume, FilledVolume and CancelVolume are ints, and a zero in any of them cannot be told
        /// apart from an omitted field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name = @"volume")]
        public int Volume { get; set; }

        [global::ProtoBuf.ProtoMember(12, Name = @"filled_volume")]
        public int FilledVolume { get; set; }

        [global::ProtoBuf.ProtoMember(13, Name = @"cancel_volume")]
        public int CancelVolume { get; set; }

        [global::ProtoBuf.ProtoMember(14, Name = @"msg")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Msg { get; set; } = "";

        /// <summary>
        /// This per-order result is separate from the OutParam.Code of the enclosing reply, so a
        /// successful reply head can still contain failed orders.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, Name = @"code")]
        public int Code { get; set; }

        [global::ProtoBuf.ProtoMember(16, Name = @"create_time")]
        public long CreateTime { get; set; }

        [global::ProtoBuf.ProtoMember(17, Name = @"reserve1")]
        public long Reserve1 { get; set; }

        [global::ProtoBuf.ProtoMember(18, Name = @"reserve2")]
        public long Reserve2 { get; set; }
    }

    /// <summary>
    /// One fill. MatchPrice and FilledTurnover are scaled by 10000.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Trade : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// MatchSeqno is a string, so compare it as text rather than numerically.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"match_seqno")]
        [global::System.ComponentModel.DefaultValue("")]
        public string MatchSeqno { get; set; } = "";

        [global::ProtoBuf.ProtoMember(2, Name = @"secuid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Secuid { get; set; } = "";

        [global::ProtoBuf.ProtoMember(3, Name = @"order_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string OrderId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(4, Name = @"product_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string ProductId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(5, Name = @"side")]
        public OrderSide Side { get; set; }

        /// <summary>
        /// ExecType is a MatchType enum, and an unset value reads as that enum's zero member.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"exec_type")]
        public MatchType ExecType { get; set; }

        [global::ProtoBuf.ProtoMember(7, Name = @"market")]
        public MarketType Market { get; set; }

        /// <summary>
        /// Scale example: MatchPrice 123400 is 12.34, and at the same scale a turnover of 1,234.00
        /// is 12340000.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name = @"match_price")]
        public long MatchPrice { get; set; }

        [global::ProtoBuf.ProtoMember(9, Name = @"match_volume")]
        public int MatchVolume { get; set; }

        [global::ProtoBuf.ProtoMember(10, Name = @"filled_turnover")]
        public long FilledTurnover { get; set; }

        [global::ProtoBuf.ProtoMember(11, Name = @"transact_time")]
        public long TransactTime { get; set; }
    }

    /// <summary>
    /// One order of a batch. Price is scaled by 10000; StockholderId is the exchange account.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class OrderDetail : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"product_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string ProductId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(2, Name = @"market")]
        public MarketType Market { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"order_side")]
        public OrderSide OrderSide { get; set; }

        /// <summary>
        /// OrderType is an enum, so a detail with no type set carries its zero member.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"order_type")]
        public OrderType OrderType { get; set; }

        /// <summary>
        /// At the 10000 scale a price of 9.50 is stored as 95000.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"price")]
        public long Price { get; set; }

        [global::ProtoBuf.ProtoMember(6, Name = @"qty")]
        public int Qty { get; set; }

        [global::ProtoBuf.ProtoMember(7, Name = @"stockholder_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string StockholderId { get; set; } = "";
    }

    [global::ProtoBuf.ProtoContract()]
    public class BatchOrderReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        /// <summary>
        /// Each OrderDetail is written as its own tag 2 sub-message in list order, all within one
        /// request; an empty list sends only the head.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"orders", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<OrderDetail> Orders { get; } = new List<OrderDetail>();
    }

    [global::ProtoBuf.ProtoContract()]
    public class BatchOrderRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// Orders is filled from repeated tag 2 Order entries, and is empty rather than null when
        /// the reply has none.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"orders", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Order> Orders { get; } = new List<Order>();
    }

    [global::ProtoBuf.ProtoContract()]
    public class CancelOrderReq : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"in_param")]
        public InFixedParam InParam { get; set; }

        /// <summary>
        /// The cancel request can carry a single Order at tag 2 and a list of ids at tag 3; a null
        /// Order is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"order")]
        public Order Order { get; set; }

        /// <summary>
        /// Each string becomes its own tag 3 entry. The list has no setter, so callers add ids to
        /// it rather than assigning it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"order_ids", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> OrderIds { get; } = new List<string>();
    }

    /// <summary>
    /// One item per cancelled order id, with its own Code and Msg.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class CancelOrderRsp : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        /// <summary>
        /// Items is filled from repeated tag 2 entries, and is empty rather than null when the
        /// reply has none.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Order> Items { get; } = new List<Order>();
    }

    /// <summary>
    /// Order status push (830108).
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class OMSOrderMsg : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The push has its own result head, so it can carry a non-zero Code and Msg like any
        /// response.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"out_param")]
        public OutFixedParam OutParam { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"order_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string OrderId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(3, Name = @"product_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string ProductId { get; set; } = "";

        [global::ProtoBuf.ProtoMember(4, Name = @"secuid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Secuid { get; set; } = "";

        [global::ProtoBuf.ProtoMember(5, Name = @"cancel_flag")]
        public CancelFlag CancelFlag { get; set; }

        [global::ProtoBuf.ProtoMember(6, Name = @"market")]
        public MarketType Market { get; set; }

        /// <summary>
        /// Status uses the same int codes as Order.Status.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"status")]
        public int Status { get; set; }

        [global::ProtoBuf.ProtoMember(8, Name = @"price")]
        public long Price { get; set; }

        [global::ProtoBuf.ProtoMember(9, Name = @"volume")]
        public int Volume { get; set; }

        /// <summary>
        /// Side is typed OrderSide here, while Order.Side is an int.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name = @"side")]
        public OrderSide Side { get; set; }

        [global::ProtoBuf.ProtoMember(11, Name = @"order_time")]
        public long OrderTime { get; set; }

        /// <summary>
        /// Unlike Order, this message carries no cancelled volume, only Volume and FilledVolume.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name = @"filled_volume")]
        public int FilledVolume { get; set; }
    }
}
