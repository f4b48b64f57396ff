/*
 * Declares protobuf-net enums for security type, strategy run mode and status, subscriber client
 * type, trading system type and user type. Each member pairs a C# name with a ProtoEnum schema
 * name in underscore form, while the wire carries only the integer value. Every enum reserves 0 as
 * a placeholder, which is also the C# default of the enum. Changing a number breaks existing
 * serialized data and peers, but renaming a C# member does not.
 */
using ProtoBuf;

namespace Meltatec
{
    #region Enumerations

    /// <summary>
    /// 证券类型
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum StkType
    {
        /// <summary>
        /// Value 0 is the default of StkType, so a field that was never set reads back as this
        /// placeholder rather than as a real security type.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kStkType_Placeholder")]
        kStkTypePlaceholder = 0,  // 占位
        [ProtoBuf.ProtoEnum(Name = @"kStkType_Stock")]
        kStkTypeStock = 1,  // 股票
        [ProtoBuf.ProtoEnum(Name = @"kStkType_Bond")]
        kStkTypeBond = 2,  // 债券
        [ProtoBuf.ProtoEnum(Name = @"kStkType_Index")]
        kStkTypeIndex = 3,  // 指数
        [ProtoBuf.ProtoEnum(Name = @"kStkType_Future")]
        kStkTypeFuture = 4,  // 期货
        [ProtoBuf.ProtoEnum(Name = @"kStkType_Options")]
        kStkTypeOptions = 5,  // 期权
        [ProtoBuf.ProtoEnum(Name = @"kStkType_Fund")]
        kStkTypeFund = 6,  // 基金
        [ProtoBuf.ProtoEnum(Name = @"kStkType_Repurchase")]
        kStkTypeRepurchase = 7,  // 回购
        [ProtoBuf.ProtoEnum(Name = @"kStkType_Warrant")]
        kStkTypeWarrant = 8,  // 权证
        /// <summary>
        /// The numbers run from 0 to 9 without gaps. A new security type should take an unused
        /// number, never reuse one, or older messages would decode to the wrong type.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kStkType_STIB")]
        kStkTypeSTIB = 9,  // 科创板
    }

    /// <summary>
    /// 策略实例运行模式
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum StrategyRunMode
    {
        /// <summary>
        /// Value 0 means no run mode has been chosen, so callers should treat it as unset rather
        /// than as one of backtest, emulate or live trade.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunMode_Placeholder")]
        kStrategyRunModePlaceholder = 0,  // 占位
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunMode_Backtest")]
        kStrategyRunModeBacktest = 1,  // 回测模式
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunMode_Emulate")]
        kStrategyRunModeEmulate = 2,  // 仿真交易
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunMode_LiveTrade")]
        kStrategyRunModeLiveTrade = 3,  // 实盘交易
    }

    /// <summary>
    /// 策略运行状态
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum StrategyRunStatus
    {
        /// <summary>
        /// The numbers here do not follow the run lifecycle. The two init results, 8 and 9, come
        /// after the terminal states Failed and SysMaintain, so states should be tested for
        /// equality and not compared with less-than or greater-than.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunStatus_Placeholder")]
        kStrategyRunStatusPlaceholder = 0,  // 占位
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunStatus_Created")]
        kStrategyRunStatusCreated = 1,  // 创建
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunStatus_Running")]
        kStrategyRunStatusRunning = 2,  // 运行中
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunStatus_Pause")]
        kStrategyRunStatusPause = 3,  // 暂停
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunStatus_Stopped")]
        kStrategyRunStatusStopped = 4,  // 停止
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunStatus_Finished")]
        kStrategyRunStatusFinished = 5,  // 完成
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunStatus_Failed")]
        kStrategyRunStatusFailed = 6,  // 失败
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunStatus_SysMaintain")]
        kStrategyRunStatusSysMaintain = 7,  // 系统维护
        /// <summary>
        /// The Init_Failed and Init_Successed schema names are what other peers see in the .proto.
        /// Renaming them there would break schema agreement even if the numbers stay the same.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunStatus_Init_Failed")]
        kStrategyRunStatusInitFailed = 8,  // 策略初始化失败
        [ProtoBuf.ProtoEnum(Name = @"kStrategyRunStatus_Init_Successed")]
        kStrategyRunStatusInitSuccessed = 9,  // 策略初始化成功
    }

    /// <summary>
    /// 订阅客户类型
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum SubscribeClientType
    {
        /// <summary>
        /// The subscriber kinds map one-to-one to numbers 0 to 4, and 0 marks an unset client type.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kSubClientType_Placeholder")]
        kSubClientTypePlaceholder = 0,  // 占位
        [ProtoBuf.ProtoEnum(Name = @"kSubClientType_Web")]
        kSubClientTypeWeb = 1,  // Web
        [ProtoBuf.ProtoEnum(Name = @"kSubClientType_Client")]
        kSubClientTypeClient = 2,  // 客户端
        [ProtoBuf.ProtoEnum(Name = @"kSubClientType_Temp")]
        kSubClientTypeTemp = 3,  // 临时
        [ProtoBuf.ProtoEnum(Name = @"kSubClientType_B2B_Node")]
        kSubClientTypeB2BNode = 4,  // B2B
    }

    /// <summary>
    /// 交易系统类型
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum SystemType
    {
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_Placeholder")]
        kSystemTypePlaceholder = 0,  // 占位
        /// <summary>
        /// Several members of this enum carry no description, so their meaning rests only on the
        /// counter code in their names.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_JZJYGT")]
        kSystemTypeSTKJZJYGT = 1,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_RZRQGT")]
        kSystemTypeSTKRZRQGT = 2,  // 股票融资融券柜台
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_DDKSGT")]
        kSystemTypeSTKDDKSGT = 3,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_TYKSGT")]
        kSystemTypeSTKTYKSGT = 4,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_AMIKSGT")]
        kSystemTypeSTKAMIKSGT = 5,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_JZPB")]
        kSystemTypeSTKJZPB = 6,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_HSPB")]
        kSystemTypeSTKHSPB = 7,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_XTPB")]
        kSystemTypeSTKXTPB = 8,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_RXPB")]
        kSystemTypeSTKRXPB = 9,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_QF_JZ")]
        kSystemTypeSTKQFJZ = 10,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_FICC_O32")]
        kSystemTypeSTKFICCO32 = 11,  // 股票固收O32柜台
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_Derivative_O32")]
        kSystemTypeSTKDerivativeO32 = 12,  // 股票衍生O32柜台
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_FT_AM_XTPB")]
        kSystemTypeFTAMXTPB = 13,
        /// <summary>
        /// The schema names for 14 and 15 end in a different suffix from the HFT used in the C#
        /// member names. Code that searches by name must use the ProtoEnum Name, not the member
        /// name.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_CLIENT_MELTATEC")]
        kSystemTypeCLIENTHFT = 14,  // 客户HFT
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_GW_MELTATEC")]
        kSystemTypeGWHFT = 15,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_AD_JZJYGT")]
        kSystemTypeADJZJYGT = 16,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_AD_FTAMXTPB")]
        kSystemTypeADFTAMXTPB = 17,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_AD_UC")]
        kSystemTypeADUC = 18,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_AD_JHAPP")]
        kSystemTypeADJHAPP = 19,
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_AD_JHJR")]
        kSystemTypeADJHJR = 20,
        /// <summary>
        /// Value 21 is the highest system type. The next new counter should take 22.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kSystemType_STK_CTP")]
        kSystemTypeSTKCTP = 21,  // 股票CTP柜台
    }

    /// <summary>
    /// 用户类型
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public enum UserType
    {
        /// <summary>
        /// Values 1 to 3 select the mobile, account and admin user kinds, and 0 is the unset
        /// default.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"kUserType_Placeholder")]
        kUserTypePlaceholder = 0,  // 占位
        [ProtoBuf.ProtoEnum(Name = @"kUserType_Mobile_Type")]
        kUserTypeMobileType = 1,  // 手机用户
        [ProtoBuf.ProtoEnum(Name = @"kUserType_Account_Type")]
        kUserTypeAccountType = 2,  // 账户用户
        [ProtoBuf.ProtoEnum(Name = @"kUserType_Admin_Type")]
        kUserTypeAdminType = 3,  // 管理员用户
    }

    #endregion
}
