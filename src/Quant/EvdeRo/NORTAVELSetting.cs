/*
 * Holds trading preferences and fixed limits. Integer values are converted with
 * DataConvert.ToInt32 and flags with DataConvert.ToBoolean, the split mode is parsed with
 * Enum.TryParse, and every setter writes value.ToString() back. The two disassemble limits are
 * constants that also serve as the defaults for the split quantities. The K-line data version is a
 * fixed constant rather than a stored value.
 */
using Quant.Common.Models;
using Quant.Core;
using Meltatec;
using Quant.Services;

namespace Quant.EvdeRo
{
    /// <summary>
    /// Per-account trading preferences. Each stored property reads and writes through
    /// ProfileManager under the current AccountManager.Account.FundID, so AccountManager.Account
    /// must be set before any of them is touched. Keys carry an "NORTAVEL_" prefix, and the default
    /// string is returned when no value is stored for that account.
    /// </summary>
    public class NORTAVELSetting
    {
        #region 属性

        /// <summary>
        /// 高低限
        /// </summary>
        public static int HighDisassembleLimit { get { return 1000000; } }

        /// <summary>
        /// 高低限
        /// </summary>
        public static int LowDisassembleLimit { get { return 200000; } }
        #endregion

        #region 存储方法

        /// <summary>
        /// 智能平仓价格档数
        /// </summary>
        public static int CPSellPriceLevel { get { return Quant.Core.DataConvert.ToInt32(Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_CPSellPriceLevel"), "6")); } set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_CPSellPriceLevel"), value.ToString()); } }

        /// <summary>
        /// 智能平仓委托比例
        /// </summary>
        public static int CPPercentIndex { get { return Quant.Core.DataConvert.ToInt32(Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_CPPercentIndex"), "0")); } set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_CPPercentIndex"), value.ToString()); } }

        /// <summary>
        /// 委托时隐藏后台计算订单弹窗
        /// 不提示是否进行后台计算
        /// </summary>
        public static bool HideDealConfirm { get { return Quant.Core.DataConvert.ToBoolean(Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_HideDealConfirm"), "false")); } set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_HideDealConfirm"), value.ToString()); } }

        /// <summary>
        /// 委托后清空参数
        /// </summary>
        public static bool ClearAfterDeal { get { return Quant.Core.DataConvert.ToBoolean(Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_ClearAfterDeal"), "false")); } set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_ClearAfterDeal"), value.ToString()); } }

        /// <summary>
        /// 批量委托隐藏解析确认弹窗
        /// </summary>
        public static bool QTHideDisassembleComfirm { get { return Quant.Core.DataConvert.ToBoolean(Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_QTHideDisassembleComfirm"), "false")); } set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_QTHideDisassembleComfirm"), value.ToString()); } }

        /// <summary>
        /// 是否设置以下参数的解析
        /// </summary>
        public static bool QTIsSetDisassemble { get { return Quant.Core.DataConvert.ToBoolean(Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_QTIsSetDisassemble"), "false")); } set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_QTIsSetDisassemble"), value.ToString()); } }

        /// <summary>
        /// 快拍解析设置
        /// </summary>
        public static Quant.Common.Models.DisassembleTypeEnum QTDisassembleType
        {
            // The mode is parsed from the stored text directly instead of going through
            // DataConvert.
            get
            {
                Quant.Common.Models.DisassembleTypeEnum mode;
                // TryParse accepts either a member name or a number, so the default "0" and a
                // saved name both parse. If the stored text matches neither, mode is left at the
                // enum's zero value.
                System.Enum.TryParse<Quant.Common.Models.DisassembleTypeEnum>(Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_QTDisassembleType"), "0"), out mode);
                // Returned whether or not parsing succeeded, because the TryParse result is not
                // checked.
                return mode;

            }
            // ToString writes the member name, or the number if the value has no name, and the
            // getter parses both forms back.
            set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_QTDisassembleType"), value.ToString()); }
        }

        /// <summary>
        /// 快拍解析 拆分额度
        /// </summary>
        public static int QTDisassembleQuantity
        {
            // Defaults to HighDisassembleLimit, so an account with nothing stored reads 1000000;
            // the limit is turned into text on every read.
            get { return Quant.Core.DataConvert.ToInt32(Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_QTDisassembleQuantity"), HighDisassembleLimit.ToString())); }
            // Stored as decimal text that the getter converts back with DataConvert.ToInt32.
            set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_QTDisassembleQuantity"), value.ToString()); }
        }

        /// <summary>
        /// 快拍解析 两个及以上错单拆分额度
        /// </summary>
        public static int QTHighDisassembleQuantity
        {
            // Also falls back to the high limit of 1000000 when unset, the same default as
            // QTDisassembleQuantity.
            get { return Quant.Core.DataConvert.ToInt32(Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_QTHighDisassembleQuantity"), HighDisassembleLimit.ToString())); }
            // Kept under its own key, separate from the single split quantity above.
            set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_QTHighDisassembleQuantity"), value.ToString()); }
        }

        /// <summary>
        /// 快拍解析 一个错单拆分额度
        /// </summary>
        public static int QTLowDisassembleQuantity
        {
            // Falls back to LowDisassembleLimit, so with nothing stored this reads 200000, a fifth
            // of the 1000000 default used by the two settings above.
            get { return Quant.Core.DataConvert.ToInt32(Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_QTLowDisassembleQuantity"), LowDisassembleLimit.ToString())); }
            // Writes only its own key, so QTDisassembleQuantity and QTHighDisassembleQuantity are
            // left unchanged.
            set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_QTLowDisassembleQuantity"), value.ToString()); }
        }

        /// <summary>
        /// 委托分页大小
        /// </summary>
        public static int OrderPageSize { get { return Quant.Core.DataConvert.ToInt32(Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_OrderPageSize"), "10")); } set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_OrderPageSize"), value.ToString()); } }

        /// <summary>
        /// 成交分页大小
        /// </summary>
        public static int DealPageSize { get { return Quant.Core.DataConvert.ToInt32(Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_DealPageSize"), "10")); } set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_DealPageSize"), value.ToString()); } }

        /// <summary>
        /// 用户自选股(不同账户对应不同的自选股)
        /// </summary>
        public static string UserStockList { get { return Quant.Services.ProfileManager.GetProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_UserStockList"), ("")); } set { Quant.Services.ProfileManager.SaveProfile(Quant.Services.AccountManager.Account.FundID, ("NORTAVEL_UserStockList"), value.ToString()); } }

        /// <summary>
        /// 股票K线数据存储版本(单机时使用)
        /// 版本号不一致时,数据重新从服务器获取
        /// </summary>
        public static string StockKDataFileVersion { get { return ("1.0"); } }
        #endregion
    }
}
