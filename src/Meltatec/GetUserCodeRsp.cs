/*
 * Defines the protobuf-net reply to a user code request. After an OutFixedParam under tag 1, it
 * returns strings for user code, token, token serial number, last op station, cif account, account
 * list and new flag. It also returns long and int values for last login date and time, last op
 * entrust way and first open date. The numeric fields use plain varint encoding, while unknown
 * tags go to the IExtensible store.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Meltatec
{
	[global::ProtoBuf.ProtoContract]
	public class GetUserCodeRsp : global::ProtoBuf.IExtensible
	{
		public GetUserCodeRsp() { }

		/// <summary>
		/// Null unless the incoming message carries tag 1 or a caller assigns it.
		/// </summary>
		private global::Meltatec.OutFixedParam _out_param;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::Meltatec.OutFixedParam OutParam
		{
			get { return _out_param; }
			set { _out_param = value; }
		}

		/// <summary>
		/// Empty-string initial values match each DefaultValue attribute, so a missing string tag
		/// reads back as "".
		/// </summary>
		private string _user_code = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"user_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string UserCode
		{
			get { return _user_code; }
			set { _user_code = value; }
		}

		private string _user_token = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"user_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string UserToken
		{
			get { return _user_token; }
			set { _user_token = value; }
		}

		private string _token_serial_no = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"token_serial_no", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string TokenSerialNo
		{
			get { return _token_serial_no; }
			set { _token_serial_no = value; }
		}

		/// <summary>
		/// TwosComplement writes the signed value as an ordinary varint, not a zigzag varint. A
		/// LastLoginDate of 5 takes one byte, but -1 fills all 64 bits and takes ten bytes.
		/// </summary>
		private long _last_login_date;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"last_login_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long LastLoginDate
		{
			get { return _last_login_date; }
			set { _last_login_date = value; }
		}
		/// <summary>
		/// Unlike the string fields, the numeric fields have no DefaultValue attribute and no
		/// initializer, so they start at 0.
		/// </summary>
		private long _last_login_time;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"last_login_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long LastLoginTime
		{
			get { return _last_login_time; }
			set { _last_login_time = value; }
		}
		/// <summary>
		/// An int in TwosComplement format is sign-extended on the wire, so a negative value also
		/// costs ten bytes.
		/// </summary>
		private int _last_op_entrust_way;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"last_op_entrust_way", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int LastOpEntrustWay
		{
			get { return _last_op_entrust_way; }
			set { _last_op_entrust_way = value; }
		}

		private string _r_last_op_station = "";
		/// <summary>
		/// The name is used exactly as written, including the r_ prefix. Renaming it changes only
		/// the schema name, not the wire tag 8.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"r_last_op_station", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string RLastOpStation
		{
			get { return _r_last_op_station; }
			set { _r_last_op_station = value; }
		}

		private string _cif_account = "";
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"cif_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string CifAccount
		{
			get { return _cif_account; }
			set { _cif_account = value; }
		}
		/// <summary>
		/// The long value is read and written unchanged; this class applies no date conversion to
		/// it.
		/// </summary>
		private long _first_open_date;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"first_open_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long FirstOpenDate
		{
			get { return _first_open_date; }
			set { _first_open_date = value; }
		}

		private string _r_acct_list = "";
		/// <summary>
		/// The value travels as a single string under tag 11. This class does not split or parse
		/// it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"r_acct_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string RAcctList
		{
			get { return _r_acct_list; }
			set { _r_acct_list = value; }
		}

		private string _new_flag = "";
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"new_flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string NewFlag
		{
			get { return _new_flag; }
			set { _new_flag = value; }
		}
		/// <summary>
		/// Store for undeclared tags, created by GetExtensionObject only when createIfMissing is
		/// true.
		/// </summary>
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}

}
