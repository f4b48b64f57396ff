/*
 * Defines the protobuf-net wire contracts for a request/response protocol covering strategy files,
 * strategy instances, match pushes and mobile user login, registration and verification. Each
 * class is a plain property bag whose `ProtoMember` tag numbers, not property names or declaration
 * order, fix how a field is written and read. Every class suffixed Req carries an `InFixedParam`
 * at tag 1, and every class suffixed Rsp, as well as `StockMatchPush`, carries an `OutFixedParam`
 * at tag 1; the remaining fields vary by message. No state is shared between classes and no call
 * order is needed beyond filling properties before serializing. Each class also keeps a private
 * extension slot so fields unknown to it survive a read and re-write.
 */
namespace Meltatec{
	using System;
	using Meltatec;
	using ProtoBuf;

	/// <summary>
	/// A one-way message reporting a match on an order. It carries the `OutFixedParam` value at tag
	/// 1 but no `InFixedParam`, and 22 further fields at tags 2 to 23. Tags 1 to 15 are written
	/// with a one-byte field key, while tags 16 to 23 need two bytes each. Renumbering any member
	/// changes the bytes and breaks peers still using the old numbers.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class StockMatchPush : global::ProtoBuf.IExtensible
	{
		private Meltatec.OutFixedParam _out_param = default(Meltatec.OutFixedParam);
		/// <summary>
		/// String fields start as "" rather than null, so a message read from bytes that lacks this
		/// field still returns "" from `OrderId`. Together with the `DefaultValue("")` attribute,
		/// "" is also what gets omitted on write, so sender and reader agree on the empty case.
		/// </summary>
		private string _order_id = "";
		private string _cl_order_id = "";
		private string _account_id = "";
		private Meltatec.AccountType _account_type = default(Meltatec.AccountType);
		/// <summary>
		/// Starts at 0. Under protobuf-net's implicit zero default a 0 here is not written at all.
		/// A reader therefore cannot tell an explicit 0 from an absent `bizdate`.
		/// </summary>
		private int _bizdate = default(int);
		private string _secuid = "";
		private Meltatec.OrderSide _side = default(Meltatec.OrderSide);
		private Meltatec.OrderType _ordertype = default(Meltatec.OrderType);
		private string _contractid = "";
		private Meltatec.MarketType _market = default(Meltatec.MarketType);
		private string _stkcode = "";
		private string _stkname = "";
		/// <summary>
		/// Held as a 64-bit value written as a plain varint (`TwosComplement`). A value such as
		/// 1000 costs two bytes after the key, but any negative value costs ten bytes, because the
		/// sign bits fill the whole 64-bit varint.
		/// </summary>
		private long _matchtime = default(long);
		private Meltatec.MatchType _matchtype = default(Meltatec.MatchType);
		private string _matchcode = "";
		/// <summary>
		/// Prices and amounts here are whole 64-bit numbers. Nothing in this class scales or
		/// converts them, so the unit is whatever the sender used.
		/// </summary>
		private long _matchprice = default(long);
		/// <summary>
		/// Quantities are 32-bit `int`. `DataFormat.Default` on an `int` is also written as a plain
		/// varint, so its bytes match the `TwosComplement` longs in form. Switching such a member
		/// to `ZigZag` would change the encoding and break readers.
		/// </summary>
		private int _matchqty = default(int);
		private long _matchamt = default(long);
		private int _orderqty = default(int);
		private long _orderprice = default(long);
		private int _stkbal = default(int);
		private string _run_id = "";
		/// <summary>
		/// Tag 1 holds the `OutFixedParam` value in every response and push type here. Code that
		/// handles these messages alike can rely on that one tag across them.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.OutFixedParam OutParam
		{
			get { return this._out_param; }
			set { this._out_param = value; }
		}
		/// <summary>
		/// `DefaultValue("")` tells protobuf-net that "" is the default, so an empty `OrderId` is
		/// skipped on write. Example: "A" at tag 2 costs three bytes (key 18 = (2&lt;&lt;3)|2,
		/// length 1, one byte of text), while "" costs none.
		/// </summary>
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OrderId
		{
			get { return this._order_id; }
			set { this._order_id = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"cl_order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string ClOrderId
		{
			get { return this._cl_order_id; }
			set { this._cl_order_id = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string AccountId
		{
			get { return this._account_id; }
			set { this._account_id = value; }
		}
		/// <summary>
		/// Enum members use `TwosComplement`, so the enum's numeric value goes out as a plain
		/// varint. An enum value of 0 is treated as the default and left out, like the zero
		/// integers.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"account_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Meltatec.AccountType AccountType
		{
			get { return this._account_type; }
			set { this._account_type = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(6, Name=@"bizdate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int Bizdate
		{
			get { return this._bizdate; }
			set { this._bizdate = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(7, Name=@"secuid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Secuid
		{
			get { return this._secuid; }
			set { this._secuid = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(8, Name=@"side", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Meltatec.OrderSide Side
		{
			get { return this._side; }
			set { this._side = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(9, Name=@"ordertype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Meltatec.OrderType Ordertype
		{
			get { return this._ordertype; }
			set { this._ordertype = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(10, Name=@"contractid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Contractid
		{
			get { return this._contractid; }
			set { this._contractid = value; }
		}
		/// <summary>
		/// `market` sits at tag 11 with wire type 0, giving key (11&lt;&lt;3)|0 = 88. That fits in
		/// one byte because it is below 128.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(11, Name=@"market", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Meltatec.MarketType Market
		{
			get { return this._market; }
			set { this._market = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(12, Name=@"stkcode", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Stkcode
		{
			get { return this._stkcode; }
			set { this._stkcode = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(13, Name=@"stkname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Stkname
		{
			get { return this._stkname; }
			set { this._stkname = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(14, Name=@"matchtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long Matchtime
		{
			get { return this._matchtime; }
			set { this._matchtime = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(15, Name=@"matchtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Meltatec.MatchType Matchtype
		{
			get { return this._matchtype; }
			set { this._matchtype = value; }
		}
		/// <summary>
		/// From here on the tags are 16 or higher. The key for `matchcode` is (16&lt;&lt;3)|2 =
		/// 130, which as a varint takes two bytes (0x82 0x01), so each of these later fields costs
		/// one extra byte over the earlier ones.
		/// </summary>
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(16, Name=@"matchcode", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Matchcode
		{
			get { return this._matchcode; }
			set { this._matchcode = value; }
		}
		/// <summary>
		/// Tag 17 with wire type 0 gives key (17&lt;&lt;3)|0 = 136, again a two-byte varint key.
		/// The value itself follows as a varint as described for `matchtime`.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(17, Name=@"matchprice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long Matchprice
		{
			get { return this._matchprice; }
			set { this._matchprice = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(18, Name=@"matchqty", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int Matchqty
		{
			get { return this._matchqty; }
			set { this._matchqty = value; }
		}
		/// <summary>
		/// `Matchamt` is stored and returned exactly as set. Nothing in this class derives it from
		/// `Matchprice` and `Matchqty` or checks them against each other.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(19, Name=@"matchamt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long Matchamt
		{
			get { return this._matchamt; }
			set { this._matchamt = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(20, Name=@"orderqty", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int Orderqty
		{
			get { return this._orderqty; }
			set { this._orderqty = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(21, Name=@"orderprice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long Orderprice
		{
			get { return this._orderprice; }
			set { this._orderprice = value; }
		}
		/// <summary>
		/// `stkbal` is an `int` like the quantities. A value of 0 is omitted on the wire, and a
		/// reader sees 0 again through the field's starting value.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(22, Name=@"stkbal", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int Stkbal
		{
			get { return this._stkbal; }
			set { this._stkbal = value; }
		}
		/// <summary>
		/// `run_id` at tag 23 is the last member of this message. A new member would need an unused
		/// tag, and tags already in use here must not be reassigned.
		/// </summary>
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(23, Name=@"run_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string RunId
		{
			get { return this._run_id; }
			set { this._run_id = value; }
		}
		/// <summary>
		/// Holds fields that arrived with tag numbers this class does not declare, so they are
		/// written back out if the object is serialized again. It stays null until protobuf-net
		/// asks for it with `createIfMissing` set.
		/// </summary>
		private global::ProtoBuf.IExtension __pbn__extensionData;
		/// <summary>
		/// Explicit interface implementation, so the method does not appear on the class's public
		/// surface. It hands the field by ref to `Extensible.GetExtensionObject`, which fills it in
		/// on first use when `createIfMissing` is true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// This name is the same as System.IO.FileInfo. The file imports only System, so there is no
	/// clash; adding System.IO to these usings would make unqualified FileInfo ambiguous. That is
	/// why the members below spell out Meltatec.FileInfo.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class FileInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// `type` starts as the enum's zero value. As with other enums here, that zero is not
		/// written, so an unset `Type` and an explicit zero look alike to the reader.
		/// </summary>
		private Meltatec.FileType _type = default(Meltatec.FileType);
		/// <summary>
		/// Starts null, not as an empty array. If no data field arrives, `Data` stays null after
		/// reading, so code that reads `Data.Length` has to allow for null first.
		/// </summary>
		private byte[] _data = null;
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Meltatec.FileType Type
		{
			get { return this._type; }
			set { this._type = value; }
		}
		/// <summary>
		/// The bytes go out length-delimited. For a 300-byte array the field costs 1 key byte (18),
		/// 2 length bytes (300 = 0xAC 0x02) and the 300 data bytes, 303 bytes in all.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public byte[] Data
		{
			get { return this._data; }
			set { this._data = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Carries a `FileInfo` with its bytes nested inside the request, plus three strings at tags 3
	/// to 5. The whole file travels inside this one message, so the serialized request is at least
	/// as large as the file data.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class UploadStrategyReq : global::ProtoBuf.IExtensible
	{
		private Meltatec.InFixedParam _in_param = default(Meltatec.InFixedParam);
		/// <summary>
		/// `FileInfo` is a class, so this starts null. A request built without setting it writes no
		/// tag 2 at all, and a reader then gets `FileInfo` as null.
		/// </summary>
		private Meltatec.FileInfo _file_info = default(Meltatec.FileInfo);
		private string _cloud_ip = "";
		private string _main_prog_name = "";
		private string _remark = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.InFixedParam InParam
		{
			get { return this._in_param; }
			set { this._in_param = value; }
		}
		/// <summary>
		/// A nested message is written as tag, length, then the inner bytes. Using the 303-byte
		/// `FileInfo` from the `Data` example (zero `Type` omitted), this field costs 1 key byte
		/// (18) plus 2 length bytes (303) plus 303 bytes, 306 bytes in all.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"file_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.FileInfo FileInfo
		{
			get { return this._file_info; }
			set { this._file_info = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"cloud_ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string CloudIp
		{
			get { return this._cloud_ip; }
			set { this._cloud_ip = value; }
		}
		/// <summary>
		/// `main_prog_name` and `remark` follow the same "" default rule as the other strings.
		/// Leaving them empty adds no bytes to the request.
		/// </summary>
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"main_prog_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string MainProgName
		{
			get { return this._main_prog_name; }
			set { this._main_prog_name = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"remark", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Remark
		{
			get { return this._remark; }
			set { this._remark = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Response to the upload request. Apart from the `OutFixedParam` value it returns only
	/// `StrategyId` at tag 2.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class UploadStrategyRsp : global::ProtoBuf.IExtensible
	{
		private Meltatec.OutFixedParam _out_param = default(Meltatec.OutFixedParam);
		private string _strategy_id = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.OutFixedParam OutParam
		{
			get { return this._out_param; }
			set { this._out_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"strategy_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string StrategyId
		{
			get { return this._strategy_id; }
			set { this._strategy_id = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Uses the same tags 1 and 2 with the same types as `UploadStrategyReq` but drops tags 3 to 5.
	/// Bytes of this message read as `UploadStrategyReq` would fill `InParam` and `FileInfo` and
	/// leave the three strings at "".
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class UpdateStrategyReq : global::ProtoBuf.IExtensible
	{
		private Meltatec.InFixedParam _in_param = default(Meltatec.InFixedParam);
		private Meltatec.FileInfo _file_info = default(Meltatec.FileInfo);
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.InFixedParam InParam
		{
			get { return this._in_param; }
			set { this._in_param = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"file_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.FileInfo FileInfo
		{
			get { return this._file_info; }
			set { this._file_info = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Has exactly the field layout of `UploadStrategyRsp` and `DelStrategyRsp`. The bytes alone
	/// cannot tell these apart, so the receiving side must already know which response it is
	/// reading.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class UpdateStrategyRsp : global::ProtoBuf.IExtensible
	{
		private Meltatec.OutFixedParam _out_param = default(Meltatec.OutFixedParam);
		private string _strategy_id = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.OutFixedParam OutParam
		{
			get { return this._out_param; }
			set { this._out_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"strategy_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string StrategyId
		{
			get { return this._strategy_id; }
			set { this._strategy_id = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Carries one string besides the tag-1 value. The whole text of `ini_config` is passed as a
	/// single length-delimited string, and this class does not parse it.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class StartInstanceProcessReq : global::ProtoBuf.IExtensible
	{
		private Meltatec.InFixedParam _in_param = default(Meltatec.InFixedParam);
		/// <summary>
		/// An empty `IniConfig` is not written, and a reader sees "" again. A sender cannot use ""
		/// as a value distinct from "not sent".
		/// </summary>
		private string _ini_config = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.InFixedParam InParam
		{
			get { return this._in_param; }
			set { this._in_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"ini_config", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string IniConfig
		{
			get { return this._ini_config; }
			set { this._ini_config = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Returns both `strategy_id` (tag 2) and `run_id` (tag 3). `StopInstanceProcessRsp` below has
	/// the same tags and types, so the two are wire-identical.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class StartInstanceProcessRsp : global::ProtoBuf.IExtensible
	{
		private Meltatec.OutFixedParam _out_param = default(Meltatec.OutFixedParam);
		private string _strategy_id = "";
		private string _run_id = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.OutFixedParam OutParam
		{
			get { return this._out_param; }
			set { this._out_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"strategy_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string StrategyId
		{
			get { return this._strategy_id; }
			set { this._strategy_id = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"run_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string RunId
		{
			get { return this._run_id; }
			set { this._run_id = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Holds only the tag-1 `InFixedParam` value. Apart from that value and any extension data, an
	/// instance has no fields to set.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class StopInstanceProcessReq : global::ProtoBuf.IExtensible
	{
		private Meltatec.InFixedParam _in_param = default(Meltatec.InFixedParam);
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.InFixedParam InParam
		{
			get { return this._in_param; }
			set { this._in_param = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Same layout as `StartInstanceProcessRsp`: the `OutFixedParam` value, then `strategy_id` at 2
	/// and `run_id` at 3.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class StopInstanceProcessRsp : global::ProtoBuf.IExtensible
	{
		private Meltatec.OutFixedParam _out_param = default(Meltatec.OutFixedParam);
		private string _strategy_id = "";
		private string _run_id = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.OutFixedParam OutParam
		{
			get { return this._out_param; }
			set { this._out_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"strategy_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string StrategyId
		{
			get { return this._strategy_id; }
			set { this._strategy_id = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"run_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string RunId
		{
			get { return this._run_id; }
			set { this._run_id = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Like `StopInstanceProcessReq`, this request has only tag 1. The two classes are therefore
	/// wire-identical, and the receiver relies on context to know which one arrived.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class DelStrategyReq : global::ProtoBuf.IExtensible
	{
		private Meltatec.InFixedParam _in_param = default(Meltatec.InFixedParam);
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.InFixedParam InParam
		{
			get { return this._in_param; }
			set { this._in_param = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Returns the `OutFixedParam` value and the `strategy_id` at tag 2. The layout is the same as
	/// the upload and update responses.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class DelStrategyRsp : global::ProtoBuf.IExtensible
	{
		private Meltatec.OutFixedParam _out_param = default(Meltatec.OutFixedParam);
		private string _strategy_id = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.OutFixedParam OutParam
		{
			get { return this._out_param; }
			set { this._out_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"strategy_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string StrategyId
		{
			get { return this._strategy_id; }
			set { this._strategy_id = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Adds a run mode at tag 2 to the tag-1 value. A zero `RunMode` is not written, so a receiver
	/// reading an absent tag 2 gets the enum's zero value.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class RunStrategyInstanceReq : global::ProtoBuf.IExtensible
	{
		private Meltatec.InFixedParam _in_param = default(Meltatec.InFixedParam);
		private Meltatec.StrategyRunMode _run_mode = default(Meltatec.StrategyRunMode);
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.InFixedParam InParam
		{
			get { return this._in_param; }
			set { this._in_param = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"run_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Meltatec.StrategyRunMode RunMode
		{
			get { return this._run_mode; }
			set { this._run_mode = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Echoes `run_mode` at tag 2, then `strategy_id`, `run_id` and `run_status` at tags 3 to 5.
	/// Both enums are varints and are omitted when zero.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class RunStrategyInstanceRsp : global::ProtoBuf.IExtensible
	{
		private Meltatec.OutFixedParam _out_param = default(Meltatec.OutFixedParam);
		private Meltatec.StrategyRunMode _run_mode = default(Meltatec.StrategyRunMode);
		private string _strategy_id = "";
		private string _run_id = "";
		/// <summary>
		/// `run_status` exists only in this response. The stop response below ends at tag 4 and
		/// carries no status.
		/// </summary>
		private Meltatec.StrategyRunStatus _run_status = default(Meltatec.StrategyRunStatus);
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.OutFixedParam OutParam
		{
			get { return this._out_param; }
			set { this._out_param = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"run_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Meltatec.StrategyRunMode RunMode
		{
			get { return this._run_mode; }
			set { this._run_mode = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"strategy_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string StrategyId
		{
			get { return this._strategy_id; }
			set { this._strategy_id = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"run_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string RunId
		{
			get { return this._run_id; }
			set { this._run_id = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"run_status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Meltatec.StrategyRunStatus RunStatus
		{
			get { return this._run_status; }
			set { this._run_status = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Same layout as `RunStrategyInstanceReq`: the `InFixedParam` value at 1 and `RunMode` at 2.
	/// Only the context of the exchange separates a run request from a stop request.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class StopStrategyInstanceReq : global::ProtoBuf.IExtensible
	{
		private Meltatec.InFixedParam _in_param = default(Meltatec.InFixedParam);
		private Meltatec.StrategyRunMode _run_mode = default(Meltatec.StrategyRunMode);
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.InFixedParam InParam
		{
			get { return this._in_param; }
			set { this._in_param = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"run_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Meltatec.StrategyRunMode RunMode
		{
			get { return this._run_mode; }
			set { this._run_mode = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Matches `RunStrategyInstanceRsp` for tags 1 to 4 but has no tag 5. A run response read as
	/// this type would keep its `run_status` in the extension data instead of losing it.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class StopStrategyInstanceRsp : global::ProtoBuf.IExtensible
	{
		private Meltatec.OutFixedParam _out_param = default(Meltatec.OutFixedParam);
		private Meltatec.StrategyRunMode _run_mode = default(Meltatec.StrategyRunMode);
		private string _strategy_id = "";
		private string _run_id = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.OutFixedParam OutParam
		{
			get { return this._out_param; }
			set { this._out_param = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"run_mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Meltatec.StrategyRunMode RunMode
		{
			get { return this._run_mode; }
			set { this._run_mode = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"strategy_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string StrategyId
		{
			get { return this._strategy_id; }
			set { this._strategy_id = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"run_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string RunId
		{
			get { return this._run_id; }
			set { this._run_id = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Registration request with ten string fields at tags 2 to 11 after the tag-1 value. All these
	/// tags are below 16, so each key is a single byte; for example `user_code` uses
	/// (11&lt;&lt;3)|2 = 90.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class MobileRegisterReq : global::ProtoBuf.IExtensible
	{
		private Meltatec.InFixedParam _in_param = default(Meltatec.InFixedParam);
		private string _user_sent_code = "";
		private string _mobile_number = "";
		/// <summary>
		/// `Passwd` is a plain string like the others. This class does nothing to it beyond
		/// carrying it as a length-delimited field.
		/// </summary>
		private string _passwd = "";
		private string _user_email = "";
		private string _user_name = "";
		private string _op_code = "";
		private string _op_site = "";
		private string _op_program = "";
		private string _user_source = "";
		private string _user_code = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.InFixedParam InParam
		{
			get { return this._in_param; }
			set { this._in_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"user_sent_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserSentCode
		{
			get { return this._user_sent_code; }
			set { this._user_sent_code = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"mobile_number", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string MobileNumber
		{
			get { return this._mobile_number; }
			set { this._mobile_number = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"passwd", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Passwd
		{
			get { return this._passwd; }
			set { this._passwd = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"user_email", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserEmail
		{
			get { return this._user_email; }
			set { this._user_email = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(6, Name=@"user_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserName
		{
			get { return this._user_name; }
			set { this._user_name = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(7, Name=@"op_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpCode
		{
			get { return this._op_code; }
			set { this._op_code = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(8, Name=@"op_site", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpSite
		{
			get { return this._op_site; }
			set { this._op_site = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(9, Name=@"op_program", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpProgram
		{
			get { return this._op_program; }
			set { this._op_program = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(10, Name=@"user_source", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserSource
		{
			get { return this._user_source; }
			set { this._user_source = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(11, Name=@"user_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserCode
		{
			get { return this._user_code; }
			set { this._user_code = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Registration response returning `user_code` at tag 2 and `nick_name` at tag 3. Note that
	/// `user_code` sits at tag 11 in the request and tag 2 here.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class MobileRegisterRsp : global::ProtoBuf.IExtensible
	{
		private Meltatec.OutFixedParam _out_param = default(Meltatec.OutFixedParam);
		private string _user_code = "";
		private string _nick_name = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.OutFixedParam OutParam
		{
			get { return this._out_param; }
			set { this._out_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"user_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserCode
		{
			get { return this._user_code; }
			set { this._user_code = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"nick_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string NickName
		{
			get { return this._nick_name; }
			set { this._nick_name = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Login request. `UserType` is an enum at tag 3 between string fields, so it is written as a
	/// varint rather than length-delimited. A zero `UserType` is left out.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class UserLoginReq : global::ProtoBuf.IExtensible
	{
		private Meltatec.InFixedParam _in_param = default(Meltatec.InFixedParam);
		private string _user_id = "";
		private Meltatec.UserType _user_type = default(Meltatec.UserType);
		private string _passwd = "";
		private string _op_code = "";
		private string _op_site = "";
		private string _op_program = "";
		private string _mobile = "";
		private string _cert_code = "";
		/// <summary>
		/// `user_code` is tag 10 here, but 11, 7, 6 and 5 in the other user requests in this file.
		/// Tags cannot be copied from one message to another even when the field names match.
		/// </summary>
		private string _user_code = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.InFixedParam InParam
		{
			get { return this._in_param; }
			set { this._in_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserId
		{
			get { return this._user_id; }
			set { this._user_id = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"user_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Meltatec.UserType UserType
		{
			get { return this._user_type; }
			set { this._user_type = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"passwd", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Passwd
		{
			get { return this._passwd; }
			set { this._passwd = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"op_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpCode
		{
			get { return this._op_code; }
			set { this._op_code = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(6, Name=@"op_site", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpSite
		{
			get { return this._op_site; }
			set { this._op_site = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(7, Name=@"op_program", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpProgram
		{
			get { return this._op_program; }
			set { this._op_program = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(8, Name=@"mobile", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Mobile
		{
			get { return this._mobile; }
			set { this._mobile = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(9, Name=@"cert_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string CertCode
		{
			get { return this._cert_code; }
			set { this._cert_code = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(10, Name=@"user_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserCode
		{
			get { return this._user_code; }
			set { this._user_code = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Field tags here do not follow declaration order: tag 3 is declared after tag 6, tag 9 before
	/// 7 and 8, and no member uses tag 2. Wire identity comes only from the number, and a tag-2
	/// field from a peer ends up in the extension data.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class UserLoginRsp : global::ProtoBuf.IExtensible
	{
		private Meltatec.OutFixedParam _out_param = default(Meltatec.OutFixedParam);
		private string _user_code = "";
		private string _user_token = "";
		private string _token_serial_no = "";
		/// <summary>
		/// `last_login_time`, `last_login_date` and `first_open_date` are 64-bit varints. A value
		/// of 0 is omitted, so a reader cannot tell "never" from "not sent" when the value is zero.
		/// </summary>
		private long _last_login_time = default(long);
		private string _r_last_op_station = "";
		private long _last_login_date = default(long);
		private int _last_op_entrust_way = default(int);
		private string _cif_account = "";
		private long _first_open_date = default(long);
		private string _r_acct_list = "";
		private string _new_flag = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.OutFixedParam OutParam
		{
			get { return this._out_param; }
			set { this._out_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"user_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserCode
		{
			get { return this._user_code; }
			set { this._user_code = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"user_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserToken
		{
			get { return this._user_token; }
			set { this._user_token = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(6, Name=@"token_serial_no", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string TokenSerialNo
		{
			get { return this._token_serial_no; }
			set { this._token_serial_no = value; }
		}
		/// <summary>
		/// Declared after tags 4 to 6 but numbered 3. A protobuf reader accepts fields in any
		/// order, so moving this property in the source changes nothing; changing its number breaks
		/// peers.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"last_login_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long LastLoginTime
		{
			get { return this._last_login_time; }
			set { this._last_login_time = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(9, Name=@"r_last_op_station", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string RLastOpStation
		{
			get { return this._r_last_op_station; }
			set { this._r_last_op_station = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(7, Name=@"last_login_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long LastLoginDate
		{
			get { return this._last_login_date; }
			set { this._last_login_date = value; }
		}
		/// <summary>
		/// `int` at tag 8 written as a varint. Its numeric meaning is not interpreted anywhere in
		/// this class.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(8, Name=@"last_op_entrust_way", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public int LastOpEntrustWay
		{
			get { return this._last_op_entrust_way; }
			set { this._last_op_entrust_way = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(10, Name=@"cif_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string CifAccount
		{
			get { return this._cif_account; }
			set { this._cif_account = value; }
		}
		[global::ProtoBuf.ProtoMemberAttribute(11, Name=@"first_open_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long FirstOpenDate
		{
			get { return this._first_open_date; }
			set { this._first_open_date = value; }
		}
		/// <summary>
		/// `r_acct_list` is carried as one string. Any list structure inside it is not parsed here.
		/// </summary>
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(12, Name=@"r_acct_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string RAcctList
		{
			get { return this._r_acct_list; }
			set { this._r_acct_list = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(13, Name=@"new_flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string NewFlag
		{
			get { return this._new_flag; }
			set { this._new_flag = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Verification-check request: six strings after the tag-1 value. Here `op_code` is tag 2,
	/// whereas in `UserLoginReq` it is tag 5 and in `MobileRegisterReq` tag 7.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class CheckVerifyCodeReq : global::ProtoBuf.IExtensible
	{
		private Meltatec.InFixedParam _in_param = default(Meltatec.InFixedParam);
		private string _op_code = "";
		private string _op_site = "";
		private string _op_program = "";
		private string _mobile_tel = "";
		/// <summary>
		/// `VerifyCode` is an ordinary string field. An empty code is skipped on write and reads
		/// back as "".
		/// </summary>
		private string _verify_code = "";
		private string _user_code = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.InFixedParam InParam
		{
			get { return this._in_param; }
			set { this._in_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"op_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpCode
		{
			get { return this._op_code; }
			set { this._op_code = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"op_site", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpSite
		{
			get { return this._op_site; }
			set { this._op_site = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"op_program", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpProgram
		{
			get { return this._op_program; }
			set { this._op_program = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"mobile_tel", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string MobileTel
		{
			get { return this._mobile_tel; }
			set { this._mobile_tel = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(6, Name=@"verify_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string VerifyCode
		{
			get { return this._verify_code; }
			set { this._verify_code = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(7, Name=@"user_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserCode
		{
			get { return this._user_code; }
			set { this._user_code = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// The response carries only the `OutFixedParam` value at tag 1. Any result of the check must
	/// be read from that value.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class CheckVerifyCodeRsp : global::ProtoBuf.IExtensible
	{
		private Meltatec.OutFixedParam _out_param = default(Meltatec.OutFixedParam);
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.OutFixedParam OutParam
		{
			get { return this._out_param; }
			set { this._out_param = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// `acct_code` takes tag 3, which moves `op_site` to tag 4 and `op_program` to 5. In
	/// `CheckVerifyCodeReq` those two fields are 3 and 4.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class SendVerifyCodeReq : global::ProtoBuf.IExtensible
	{
		private Meltatec.InFixedParam _in_param = default(Meltatec.InFixedParam);
		private string _op_code = "";
		private string _acct_code = "";
		private string _op_site = "";
		private string _op_program = "";
		private string _user_code = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.InFixedParam InParam
		{
			get { return this._in_param; }
			set { this._in_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"op_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpCode
		{
			get { return this._op_code; }
			set { this._op_code = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"acct_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string AcctCode
		{
			get { return this._acct_code; }
			set { this._acct_code = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"op_site", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpSite
		{
			get { return this._op_site; }
			set { this._op_site = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"op_program", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpProgram
		{
			get { return this._op_program; }
			set { this._op_program = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(6, Name=@"user_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserCode
		{
			get { return this._user_code; }
			set { this._user_code = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Like `CheckVerifyCodeRsp`, this holds only tag 1. The two responses are wire-identical.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class SendVerifyCodeRsp : global::ProtoBuf.IExtensible
	{
		private Meltatec.OutFixedParam _out_param = default(Meltatec.OutFixedParam);
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.OutFixedParam OutParam
		{
			get { return this._out_param; }
			set { this._out_param = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
	/// <summary>
	/// Logout request. It uses the same tags as `CheckVerifyCodeReq` for `op_code`, `op_site` and
	/// `op_program` (2 to 4), then `user_code` at 5. It has no mobile or code fields.
	/// </summary>
	[global::ProtoBuf.ProtoContract()]
	public class MobileLogoutReq : global::ProtoBuf.IExtensible
	{
		private Meltatec.InFixedParam _in_param = default(Meltatec.InFixedParam);
		private string _op_code = "";
		private string _op_site = "";
		private string _op_program = "";
		/// <summary>
		/// `user_code` at tag 5 is the last field. Left empty it is not written, and the message
		/// then carries only the tag-1 value and the three op strings that were set.
		/// </summary>
		private string _user_code = "";
		[global::ProtoBuf.ProtoMemberAttribute(1, Name=@"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Meltatec.InFixedParam InParam
		{
			get { return this._in_param; }
			set { this._in_param = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, Name=@"op_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpCode
		{
			get { return this._op_code; }
			set { this._op_code = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(3, Name=@"op_site", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpSite
		{
			get { return this._op_site; }
			set { this._op_site = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(4, Name=@"op_program", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string OpProgram
		{
			get { return this._op_program; }
			set { this._op_program = value; }
		}
		[global::System.ComponentModel.DefaultValue("")]
		[global::ProtoBuf.ProtoMemberAttribute(5, Name=@"user_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string UserCode
		{
			get { return this._user_code; }
			set { this._user_code = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}
}
