/*
 * Defines the protobuf-net request to retrieve a password: an InFixedParam under tag 1 and six
 * string fields under tags 2 to 7. Unlike ChangePasswordReq and GetUserCodeReq, it puts user_code
 * at tag 5 and moves mobile and password to tags 6 and 7. Bytes written by one of those request
 * classes therefore decode here with the fields swapped. Unknown tags are kept through the
 * IExtensible hook.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Meltatec
{
	[global::ProtoBuf.ProtoContract]
	public class RetrievePasswordReq : global::ProtoBuf.IExtensible
	{
		public RetrievePasswordReq() { }

		/// <summary>
		/// No initializer, so InParam is null until assigned or read from tag 1.
		/// </summary>
		private global::Meltatec.InFixedParam _in_param;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::Meltatec.InFixedParam InParam
		{
			get { return _in_param; }
			set { _in_param = value; }
		}
		/// <summary>
		/// Strings start empty to match their DefaultValue attribute, so an absent tag reads back
		/// as "".
		/// </summary>
		private string _op_code = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"op_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string OpCode
		{
			get { return _op_code; }
			set { _op_code = value; }
		}

		private string _op_site = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"op_site", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string OpSite
		{
			get { return _op_site; }
			set { _op_site = value; }
		}

		private string _op_program = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"op_program", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string OpProgram
		{
			get { return _op_program; }
			set { _op_program = value; }
		}

		private string _user_code = "";
		/// <summary>
		/// user_code takes tag 5 here, where the other two requests use tag 5 for mobile. A decoder
		/// expecting their layout would read this value as the mobile number.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"user_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string UserCode
		{
			get { return _user_code; }
			set { _user_code = value; }
		}

		private string _mobile = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"mobile", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Mobile
		{
			get { return _mobile; }
			set { _mobile = value; }
		}

		private string _password = "";
		/// <summary>
		/// Password is tag 7 in this message but tag 6 in ChangePasswordReq and GetUserCodeReq.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}
		/// <summary>
		/// Backing field for undeclared tags, filled lazily by GetExtensionObject when
		/// createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}

}
