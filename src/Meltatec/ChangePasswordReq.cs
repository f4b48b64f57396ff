/*
 * Defines the protobuf-net message for a password change request: an InFixedParam under tag 1,
 * then seven string fields under tags 2 to 8. These are op_code, op_site, op_program, mobile,
 * password, user_code and new_password. Instances are plain mutable holders: a caller sets the
 * properties and protobuf-net reads or writes each one by its tag number. Tags this class does not
 * declare are kept in the IExtensible store, so they survive a read and a re-write.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Meltatec
{
	[global::ProtoBuf.ProtoContract]
	public class ChangePasswordReq : global::ProtoBuf.IExtensible
	{
		public ChangePasswordReq() { }

		/// <summary>
		/// No initial value is assigned, so InParam stays null until a caller or the deserializer
		/// sets it.
		/// </summary>
		private global::Meltatec.InFixedParam _in_param;
		/// <summary>
		/// Tag numbers, not property names, identify fields on the wire. Changing a tag breaks
		/// compatibility with every peer that uses the current numbering.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"in_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::Meltatec.InFixedParam InParam
		{
			get { return _in_param; }
			set { _in_param = value; }
		}
		/// <summary>
		/// Each string field starts as the empty string, matching its DefaultValue attribute.
		/// protobuf-net treats a value equal to that default as not needing to be written, and a
		/// field missing from the input keeps this empty initial value.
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

		private string _mobile = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"mobile", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Mobile
		{
			get { return _mobile; }
			set { _mobile = value; }
		}

		private string _password = "";
		/// <summary>
		/// Password is tag 6 here but tag 7 in RetrievePasswordReq. Tags belong to each message, so
		/// they must not be copied from one class to another.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		private string _user_code = "";
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"user_code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string UserCode
		{
			get { return _user_code; }
			set { _user_code = value; }
		}

		private string _new_password = "";
		/// <summary>
		/// Tag 8 exists only in this request. If these bytes were read as a GetUserCodeReq, whose
		/// tags 1 to 7 match this layout, tag 8 would land in that class's extension data.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"new_password", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string NewPassword
		{
			get { return _new_password; }
			set { _new_password = value; }
		}
		/// <summary>
		/// Holds fields whose tags this class does not declare. GetExtensionObject creates the
		/// store only when createIfMissing is true, and passes the field by ref so the created
		/// store is kept here.
		/// </summary>
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}

}
