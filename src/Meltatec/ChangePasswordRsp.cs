/*
 * Defines the protobuf-net reply to a password change. It carries only an OutFixedParam under tag
 * 1; any other tags received are kept in the extension store rather than dropped.
 */
using ProtoBuf;

namespace Meltatec
{
	[global::ProtoBuf.ProtoContract]
	public class ChangePasswordRsp : global::ProtoBuf.IExtensible
	{
		public ChangePasswordRsp() { }

		private global::Meltatec.OutFixedParam _out_param;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::Meltatec.OutFixedParam OutParam
		{
			get { return _out_param; }
			set { _out_param = value; }
		}
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}

}
