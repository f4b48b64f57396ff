/*
 * Holds one account's fund snapshot as a protobuf-net message: strategy, run and account
 * identifiers, an account type, and cash, turnover and date figures, each bound to a fixed field
 * number for serialization. Fields read from the wire that this class does not declare are kept in
 * an extension slot so they can be written back out.
 */
namespace Meltatec
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Runtime.CompilerServices;
    using global::ProtoBuf;
    
    [global::ProtoBuf.ProtoContract()]
    public class AccountFund : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Values are matched on the wire by field number, not by property name, so renumbering a
        /// member breaks reading data already written. The empty-string DefaultValue matches the
        /// initializer, so protobuf-net can omit an empty id, and an absent id reads back as empty
        /// rather than null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"strategy_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string StrategyId { get; set; } = "";
        
        [global::ProtoBuf.ProtoMember(2, Name=@"run_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string RunId { get; set; } = "";
        
        [global::ProtoBuf.ProtoMember(3, Name=@"account_id")]
        [global::System.ComponentModel.DefaultValue("")]
        public string AccountId { get; set; } = "";
        
        [global::ProtoBuf.ProtoMember(4, Name=@"account_type")]
        public global::Meltatec.AccountType AccountType { get; set; }
        
        [global::ProtoBuf.ProtoMember(5, Name=@"update_time")]
        public long UpdateTime { get; set; }
        
        [global::ProtoBuf.ProtoMember(6, Name=@"currency")]
        public int Currency { get; set; }
        
        [global::ProtoBuf.ProtoMember(7, Name=@"start_cash")]
        public long StartCash { get; set; }
        
        [global::ProtoBuf.ProtoMember(8, Name=@"cash")]
        public long Cash { get; set; }
        
        [global::ProtoBuf.ProtoMember(9, Name=@"avail_cash")]
        public long AvailCash { get; set; }
        
        [global::ProtoBuf.ProtoMember(10, Name=@"locked_cash")]
        public long LockedCash { get; set; }
        
        [global::ProtoBuf.ProtoMember(11, Name=@"turnover")]
        public long Turnover { get; set; }
        
        [global::ProtoBuf.ProtoMember(12, Name=@"today_turnover")]
        public long TodayTurnover { get; set; }
        
        [global::ProtoBuf.ProtoMember(13, Name=@"today_close_value")]
        public long TodayCloseValue { get; set; }
        
        [global::ProtoBuf.ProtoMember(14, Name=@"date")]
        public int Date { get; set; }
        /// <summary>
        /// Created lazily by the extension helper; it stores undeclared fields so they survive a
        /// deserialize-then-serialize round trip.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// With createIfMissing false, a caller can check for extension data without allocating a
        /// store.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }
    
}
