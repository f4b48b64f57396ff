/*
 * Defines the protobuf-net reply to a password retrieval. It holds only an OutFixedParam under tag
 * 1, with unknown tags retained in the extension store.
 */
using ProtoBuf;

namespace Meltatec
{
	[global::ProtoBuf.ProtoContract]
	public class RetrievePasswordRsp : global::ProtoBuf.IExtensible
	{
		public RetrievePasswordRsp() { }

		private global::Meltatec.OutFixedParam _out_param;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"out_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::Meltatec.OutFixedParam OutParam
		{
			get { return _out_param; }
			set { _out_param = value; }
		}
		/// <summary>
		/// Created on demand by GetExtensionObject, so a reply without unknown tags never allocates
		/// it.
		/// </summary>
		private global::ProtoBuf.IExtension __pbn__extensionData;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing); }
	}

}
