/*
 * Translates the trading interface's numeric codes for order status, trade side, market and match
 * type into the application's enums and display text. It also builds combo box models, protobuf
 * request messages and login parameters, and it validates order-splitting settings and splits
 * orders into slices. Daily K-line data is cached per stock in a binary file: GetStockDayHistory
 * reads it through ReadStockHistoryFile, fetches missing days through GetStockHistoryFromServer,
 * and writes it back with WriteStockHistoryFile, using the 44-byte records of SerializeObject and
 * DeserializeObject. The daily new-issue files for both markets are downloaded by
 * DownloadNewStockFile and DownloadFile, which signal each other through the static autoEvent, and
 * are parsed by the two Decode methods. Finally, it updates order, cancel, deal and position
 * collections from trade returns and quotes.
 */
using Meltatec;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Quant.Common.Net;
using Quant.Common.Models;
using Quant.Common.Utils;
using Quant.Core;
using Quant.Framework;
using Quant.Framework.ViewModels;
using Quant.Services;
using Quant.UnifiedApi;
using System.IO;
using System.Net;
using System.Threading;
using System.Xml;
using System.Linq;
using System.Text;
using Quant.Common.Models.NORTAVEL;
using MatchType = Quant.Common.Models.MatchType;

namespace Quant.EvdeRo
{
    public class NORTAVELHelper
    {        
        /// <summary>
        /// Shared signal between DownloadNewStockFile and DownloadFile. DownloadNewStockFile
        /// creates a fresh unsignalled event before each download and blocks on it. Every exit path
        /// of DownloadFile sets it: an existing non-empty file, a bad or missing server, an
        /// exception, or DownloadFileCompleted. Because the field is static, only one download
        /// sequence should run at a time; a second one would replace the event the first is waiting
        /// on.
        /// </summary>
        private static AutoResetEvent autoEvent;
        /// <summary>
        /// 业务回报到系统委托状态的转换
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static OrderStatus TransferOrderStatus(int status)
        {
            // Several report codes collapse to the same status, so the mapping cannot be reversed.
            // Codes 0, 1 and 5, and any code not listed, all give DataReported, and 9 and 10 both
            // give Abolish. For example, 2 gives Reported and 8 gives CanCancel.
            switch (status)
            {
                case 0:
                    return OrderStatus.DataReported;

                case 1:
                    return OrderStatus.DataReported;

                case 3:
                    return OrderStatus.Matched;

                case 4:
                    return OrderStatus.AllMatched;

                case 5:
                    return OrderStatus.DataReported;

                case 6:
                    return OrderStatus.Canceling;

                case 7:
                    return OrderStatus.CancelReported;

                case 8:
                    return OrderStatus.CanCancel;

                case 9:
                    return OrderStatus.Abolish;

                case 10:
                    return OrderStatus.Abolish;

                case 2:
                    return OrderStatus.Reported;

                default:
                    return OrderStatus.DataReported;
            }
        }

        /// <summary>
        /// 买卖方向转换系统内部方向
        /// </summary>
        /// <param name="side"></param>
        /// <returns></returns>
        public static OrderSide TranslateToNORTAVELOrderSide(int side)
        {
            // The input is a TradeSideEnum value cast to int, not a raw interface code;
            // GetTradeSide produces such values. Any value without a case, including the 0 that
            // GetTradeSide returns for unknown codes, falls back to the plain bid side.
            switch (side)
            {
                case (int)TradeSideEnum.Buy:
                    return OrderSide.kOrderSideBid;

                case (int)TradeSideEnum.Sell:
                    return OrderSide.kOrderSideAsk;

                case (int)TradeSideEnum.Reverse_Repurchase:
                    return OrderSide.kOrderSideReverseRepurchase;

                case (int)TradeSideEnum.Block_Buy:
                    return OrderSide.kOrderSideAHFPTBid;

                case (int)TradeSideEnum.Block_Sell:
                    return OrderSide.kOrderSideAHFPTAsk;

                case (int)TradeSideEnum.ETF_Create:
                    return OrderSide.kOrderSideETFCreate;

                case (int)TradeSideEnum.ETF_Redeem:
                    return OrderSide.kOrderSideETFRedeem;

                case (int)TradeSideEnum.IPO_Bid:
                    return OrderSide.kOrderSideIPOBid;

                default:
                    return OrderSide.kOrderSideBid;
            }
        }

        /// <summary>
        /// Maps raw side codes from the interface to TradeSideEnum values as int, for example 17 to
        /// ETF_Create and 19 to Reverse_Repurchase. Code 26 has display text in GetTradeSideText
        /// but no case here, so it yields 0, as does every other unlisted code.
        /// </summary>
        public static int GetTradeSide(int side)
        {
            switch (side)
            {
                case 1:
                    return (int)TradeSideEnum.Buy;

                case 2:
                    return (int)TradeSideEnum.Sell;

                case 17:
                    return (int)TradeSideEnum.ETF_Create;

                case 18:
                    return (int)TradeSideEnum.ETF_Redeem;

                case 27:
                    return (int)TradeSideEnum.IPO_Bid;

                case 28:
                    return (int)TradeSideEnum.Block_Buy;

                case 29:
                    return (int)TradeSideEnum.Block_Sell;

                case 19:
                    return (int)TradeSideEnum.Reverse_Repurchase;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// The cancel flag is checked before the side, so every cancel record gets the cancel label
        /// whatever its side code. Unknown side codes leave the text as an empty string, never
        /// null.
        /// </summary>
        public static string GetTradeSideText(int side,CancelFlag cancelFlag)
        {
            string text = "";
            if (cancelFlag == CancelFlag.kCancelFlagT)
            {
                text = "撤单";
            }
            else
            {
                switch (side)
                {
                    case 1:
                        text = "普通买入"; break;

                    case 2:
                        text = "普通卖出"; break;

                    case 17:
                        text = "ETF申购"; break;

                    case 18:
                        text = "ETF赎回"; break;

                    case 27:
                        text = "新股申购"; break;

                    case 26:
                        text = "正回购"; break;

                    case 19:
                        text = "逆回购"; break;

                    case 28:
                        text = "盘后买入"; break;

                    case 29:
                        text = "盘后卖出"; break;

                    default:
                        break;
                }
            }
            return text;
        }

        /// <summary>
        /// 交易所市场转换
        /// </summary>
        /// <param name="marketID"></param>
        /// <returns></returns>
        public static MarketType TranslateToNORTAVELMarket(int marketID)
        {
            // Only 2 maps to SZSE. The value 1 and every other ID, including 0, map to SSE.
            // GetMarketById defaults the other way, with everything except 1 becoming "SZ", so the
            // two helpers disagree on unknown IDs.
            switch (marketID)
            {
                case 1:
                    return MarketType.kMarketSSE;

                case 2:
                    return MarketType.kMarketSZSE;

                default:
                    return MarketType.kMarketSSE;
            }
        }

        /// <summary>
        /// 匹配类型转换
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static MatchType ToSystemMatchType(Meltatec.MatchType type)
        {
            // This is a one-to-one translation of the five interface match types. Any other value
            // is treated as Normal, which AddDealRow then counts as a fill that adds to the
            // matched quantity.
            switch (type)
            {
                case Meltatec.MatchType.kMatchTypeNormal:
                    return MatchType.Normal;
                case Meltatec.MatchType.kMatchTypeCancel:
                    return MatchType.Cancel;
                case Meltatec.MatchType.kMatchTypeAbolish:
                    return MatchType.Abolish;
                case Meltatec.MatchType.kMatchTypeInsideCancel:
                    return MatchType.InsideCancel;
                case Meltatec.MatchType.kMatchTypeCancelAbolish:
                    return MatchType.CancelAbolish;
                default:
                    return MatchType.Normal;
            }
        }

        /// <summary>
        ///  匹配类型转换文字
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ToSystemMatchTypeText(MatchType type)
        {
            // Gives the display text for the application's match type; a value outside the five
            // listed cases gives an empty string.
            switch (type)
            {
                case MatchType.Normal:
                    return "普通成交";
                case MatchType.Cancel:
                    return "撤单成交";
                case MatchType.Abolish:
                    return "废单";
                case MatchType.InsideCancel:
                    return "内部撤单";
                case MatchType.CancelAbolish:
                    return "撤单废单";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The item values run from "-5" through "0" to "5": negative values for the five sell
        /// levels, "0" for the current price, and positive values for the five buy levels.
        /// SelectedIndex 5 is the sixth of the eleven items, the "0" current-price entry.
        /// </summary>
        public static ComboBoxModel GetSellPriceLevelType()
        {
            return new ComboBoxModel
            {
                Items = new ObservableCollection<ComboBoxItemModel>
				{
					new ComboBoxItemModel("卖五价", "-5"),
					new ComboBoxItemModel("卖四价", "-4"),
					new ComboBoxItemModel("卖三价", "-3"),
					new ComboBoxItemModel("卖二价", "-2"),
					new ComboBoxItemModel("卖一价", "-1"),
					new ComboBoxItemModel("当前价", "0"),
					new ComboBoxItemModel("买一价", "1"),
					new ComboBoxItemModel("买二价", "2"),
					new ComboBoxItemModel("买三价", "3"),
					new ComboBoxItemModel("买四价", "4"),
					new ComboBoxItemModel("买五价", "5")
				},
                SelectedIndex = 5
            };
        }

        /// <summary>
        /// The first item carries the value "0" and the second "1". SelectedIndex 1 makes the
        /// second item, with value "1", the default.
        /// </summary>
        public static ComboBoxModel GetYesNoType()
        {
            return new ComboBoxModel
            {
                Items = new ObservableCollection<ComboBoxItemModel>
				{
					new ComboBoxItemModel("是","0"),
					new ComboBoxItemModel("否","1")
				},
                SelectedIndex = 1
            };
        }

        /// <summary>
        /// Offers page sizes 5 through 20, with text and value equal. SelectedIndex 0 defaults to
        /// 5.
        /// </summary>
        public static ComboBoxModel GetPageSize()
        {
            return new ComboBoxModel
            {
                Items = new ObservableCollection<ComboBoxItemModel>
				{
					new ComboBoxItemModel("5","5"),
                    new ComboBoxItemModel("6","6"),
                    new ComboBoxItemModel("7","7"),
                    new ComboBoxItemModel("8","8"),
                    new ComboBoxItemModel("9","9"),
                    new ComboBoxItemModel("10","10"),
                    new ComboBoxItemModel("11","11"),
                    new ComboBoxItemModel("12","12"),
                    new ComboBoxItemModel("13","13"),
                    new ComboBoxItemModel("14","14"),
                    new ComboBoxItemModel("15","15"),
                    new ComboBoxItemModel("16","16"),
                    new ComboBoxItemModel("17","17"),
                    new ComboBoxItemModel("18","18"),
                    new ComboBoxItemModel("19","19"),
                    new ComboBoxItemModel("20","20")
				},
                SelectedIndex = 0
            };
        }

        /// <summary>
        /// 构造接口消息
        /// </summary>
        /// <param name="msgType"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static NortavelMsg GetMessage(int msgType, ProtoBuf.IExtensible msg)
        {
            // Wraps any protobuf message in an interface envelope. The type ID comes from the
            // caller, fid is always 1, and the body is the serialized bytes together with their
            // length.
            var message = new NortavelMsg();
            message.SetMsgType(msgType);
            message.SetFid(1);
            using (var ms = new System.IO.MemoryStream())
            {
                ProtoBuf.Serializer.Serialize(ms, msg);
                // ToArray returns only the bytes written so far, not the stream's whole internal
                // buffer, so reqData.Length is exactly the serialized size passed to SetData.
                var reqData = ms.ToArray();
                message.SetData(reqData, reqData.Length);
            }

            return message;
        }

        /// <summary>
        /// Returns an empty string when the settings are valid; otherwise it returns the message
        /// for the first rule that fails. The rules are checked in this order: LowLimit &lt; high
        /// &lt;= HighLimit, then LowLimit &lt;= low &lt; HighLimit, then low &lt; high, then both
        /// values must be multiples of 100. For example, high 1050 with low 200 passes the range
        /// checks only if the limits allow it, and then fails on the multiple-of-100 rule for the
        /// upper value.
        /// </summary>
        public static string ValidRandomDisassembleParameter(int high, int low)
        {
            string text = string.Empty;
            if (high <= NORTAVELSetting.LowDisassembleLimit)
            {
                text = string.Format("随机拆单拆单值上限必须大于{0}股", NORTAVELSetting.LowDisassembleLimit);
                return text;
            }
            if (high > NORTAVELSetting.HighDisassembleLimit)
            {
                text = string.Format("随机拆单拆单值上限不能超过{0}股", NORTAVELSetting.HighDisassembleLimit);
                return text;
            }
            if (low < NORTAVELSetting.LowDisassembleLimit)
            {
                text = string.Format("随机拆单拆单值下限不能小于{0}股", NORTAVELSetting.LowDisassembleLimit);
                return text;
            }
            if (low >= NORTAVELSetting.HighDisassembleLimit)
            {
                text = string.Format("随机拆单拆单值下限必须小于{0}股", NORTAVELSetting.HighDisassembleLimit);
                return text;
            }
            // This check comes after the separate range checks, so low 500 with high 500 is
            // reported here even though each value is within its own bounds.
            if (high <= low)
            {
                text = "随机拆单拆单值上限必须大于下限";
                return text;
            }
            if (high % 100 != 0)
            {
                text = "随机拆单拆单值上限必须为100的整数倍";
                return text;
            }
            if (low % 100 != 0)
            {
                text = "随机拆单拆单值下限必须为100的整数倍";
                return text;
            }
            return text;
        }

        /// <summary>
        /// The fixed slice size must lie in the inclusive range [LowDisassembleLimit,
        /// HighDisassembleLimit] and be a multiple of 100. An empty return means the value is
        /// valid; otherwise the first failing rule's message is returned.
        /// </summary>
        public static string ValidLimitDisassembleParameter(int value)
        {
            string text = string.Empty;
            if (value < NORTAVELSetting.LowDisassembleLimit)
            {
                text = string.Format("固定值拆单拆单值下限不能小于{0}股", NORTAVELSetting.LowDisassembleLimit);
                return text;
            }
            if (value > NORTAVELSetting.HighDisassembleLimit)
            {
                text = string.Format("固定值拆单拆单值上限不能超过{0}股", NORTAVELSetting.HighDisassembleLimit);
                return text;
            }
            if (value % 100 != 0)
            {
                text = "固定值拆单拆单值必须为100的整数倍";
                return text;
            }
            return text;
        }

        /// <summary>
        /// 拆单
        /// </summary>
        /// <param name="stockCode">证券代码</param>
        /// <param name="stockName">证券简拼</param>
        /// <param name="orderQuantity"></param>
        /// <param name="price">价格</param>
        /// <param name="marketID">市场</param>
        /// <returns></returns>
        public static  ObservableCollection<OrderStockMessage> DisassembleOrder(string stockCode, string stockName, int orderQuantity, decimal price, int marketID,int quantityUnit, DisassembleTypeEnum disassembleType,
           int limitDisassembleQuantity,int highDisassembleQuantity,int lowDisassembleQuantity,TradeSideEnum businessSide)
        {
            // Each slice becomes one OrderStockMessage with the same price, code, name, market and
            // side. Each slice is capped at what remains, so the slice quantities add up to the
            // quantity being split. The loop relies on positive slice sizes and a positive
            // quantityUnit, as ValidLimitDisassembleParameter and ValidRandomDisassembleParameter
            // check for the limits.
            ObservableCollection<OrderStockMessage> list = new ObservableCollection<OrderStockMessage>();
            var rnd = new Random();
            int unTradeQuantity = orderQuantity;
            if (businessSide == TradeSideEnum.Buy)
            {
                // Only buys are rounded down to whole units. For example, 1250 with unit 100
                // becomes 1200, and 50 becomes 0, which produces an empty list. Sells and every
                // other side keep the full quantity, odd lot included.
                unTradeQuantity = orderQuantity - orderQuantity % quantityUnit;
            }
            // tradeVol starts as the whole quantity. If disassembleType is neither Fix nor Random,
            // no branch changes it, and the result is one slice holding the entire quantity.
            int tradeVol = unTradeQuantity;
            while (unTradeQuantity > 0)
            {

                if (disassembleType == DisassembleTypeEnum.Fix)
                {
                    // Fixed mode cuts equal slices and puts the remainder last. For example, 2500
                    // with limit 1000 gives 1000, 1000, 500.
                    tradeVol = Math.Min(unTradeQuantity, limitDisassembleQuantity);
                }
                else if(disassembleType == DisassembleTypeEnum.Random)
                {
                    // A remainder at or below the low bound goes out whole as the final slice, so
                    // the last slice can be smaller than the low bound. For example, 150 remaining
                    // with low 200 gives a 150 slice.
                    if (unTradeQuantity <= lowDisassembleQuantity)
                    {
                        tradeVol = unTradeQuantity;
                    }
                    else if (unTradeQuantity > lowDisassembleQuantity && unTradeQuantity <= highDisassembleQuantity)
                    {
                        //拆单最大值
                        var maxStep = (unTradeQuantity - lowDisassembleQuantity) / quantityUnit;
                        //拉单倍数
                        var stepCount = rnd.Next(1, Math.Max(maxStep, 1) + 1);
                        // The slice is low plus a random number of units, capped at what remains.
                        // For example, with 700 remaining, low 200 and unit 100, maxStep is 5 and
                        // the slice is 300 to 700; at step 5 it takes everything. With 250
                        // remaining, maxStep is 0, Math.Max raises it to 1, and the slice is
                        // min(250, 300) = 250.
                        tradeVol = Math.Min(unTradeQuantity, stepCount * quantityUnit + lowDisassembleQuantity);
                    }
                    else
                    {
                        //拆单最大值
                        var maxStep = (highDisassembleQuantity - lowDisassembleQuantity) / quantityUnit; 
                        // For example, with high 1000, low 200 and unit 100, maxStep is 8, the step
                        // is 1 to 8, and a slice is 300 to 1000.
                        tradeVol = rnd.Next(1, maxStep + 1) * quantityUnit + lowDisassembleQuantity;
                    }
                }
               
                // The remaining count is reduced before the message is recorded. The message
                // carries the slice size in the same units as orderQuantity; no unit translation
                // is applied here.
                unTradeQuantity = unTradeQuantity - tradeVol;
                OrderStockMessage orderMessage = new OrderStockMessage();
                orderMessage.Price = price;
                orderMessage.StockCode = stockCode;
                orderMessage.StockName = stockName;
                orderMessage.MarketID = marketID;
                orderMessage.OrderQuantity = tradeVol;
                // Stores the TradeSideEnum value, not the interface side code that GetTradeSide
                // takes as input.
                orderMessage.TradeSide = (int)businessSide;
                list.Add(orderMessage);
            }
            return list;
        }

        /// <summary>
        /// Only 1 becomes "SH"; every other ID, including 0 and unknown values, becomes "SZ".
        /// </summary>
        public static string GetMarketById(int marketID)
        {
            switch (marketID)
            {
                case 1:
                    return "SH";

                default:
                    return "SZ";
            }
        }

        /// <summary>
        /// Parses the semicolon-separated "Market.Code" text that SaveUserStock writes, for example
        /// "SH.111111;SZ.222222". An entry that StockDictionary does not know is dropped, so the
        /// result can be shorter than the stored list. A null or empty string gives an empty
        /// collection.
        /// </summary>
        public static ObservableCollection<StockInfoItem> TransferUserStockData(string data)
        {
            var list = new ObservableCollection<StockInfoItem>();
            if (!string.IsNullOrEmpty(data))
            {
                var stocklist = data.Split(';');
                foreach (var stock in stocklist)
                {
                    var arr = stock.Split('.');
                    // Split by the dot, arr[0] is the market and arr[1] the code; GetStockByCode
                    // takes them in the order code, then market.
                    var stockInfo = StockDictionary.GetStockByCode(arr[1], arr[0]);
                    if (stockInfo != null)
                    {
                        list.Add(stockInfo);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Quantities for market ID 2 pass through unchanged. For any other market, only new fixed
        /// bonds, SH bonds and SH reverse repurchases are divided by 10; every other security keeps
        /// its quantity.
        /// </summary>
        public static int TranslateToNORTAVELUnit(string stockCode,int marketID,int quantity)
        {
            if (marketID == 2)
            {
                return quantity;
            }
            else
            {
               
                // SH bonds, reverse repurchases and new fixed bonds are converted by a factor of
                // 10 between the two unit systems. TranslateToSYVALIAUnit is the inverse, though
                // integer division here drops any remainder, so 15 becomes 1.
                if (NORTAVELHelper.IsNewBond(stockCode, marketID) || MarketManager.IsBond(stockCode, "SH") || MarketManager.IsReverseRepurchase(stockCode, "SH"))
                {
                    return quantity / 10;
                }
                return quantity;
            }
        }

        /// <summary>
        /// Multiplies by 10 under the same conditions TranslateToNORTAVELUnit divides by 10, for
        /// example 3 becomes 30. A round trip through both methods restores the original value only
        /// when it is a multiple of 10.
        /// </summary>
        public static int TranslateToSYVALIAUnit(string stockCode, int marketID, int quantity)
        {
            if (marketID == 2)
            {
                return quantity;
            }
            else
            {

                if (NORTAVELHelper.IsNewBond(stockCode, marketID) || MarketManager.IsBond(stockCode, "SH") || MarketManager.IsReverseRepurchase(stockCode, "SH"))
                {
                    return quantity * 10;
                }
                return quantity;
            }
        }

        /// <summary>
        /// Returns true only when the cached new-issue list is present and holds an entry with this
        /// code and market whose FundType is FixedBond. A null cache or no match gives false. Both
        /// market values are compared as text.
        /// </summary>
        public static bool IsNewBond(string stockCode, int marketID)
        {
            bool result = false;
            if (GlobalCache.NewStockSource != null)
            {
                var item = GlobalCache.NewStockSource.FirstOrDefault(p => p.SecurityID == stockCode && p.MarketID.ToString() == marketID.ToString());
                if (item != null)
                {
                    result =  (item.FundType == FundType.FixedBond);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the login and terminal-identity block. The account, password and organisation
        /// come from the arguments, while the MAC address, IP addresses and disk ID are read from
        /// GlobalCache and PhysicalInfo at each call. CustId is assigned only when custID is
        /// non-empty; otherwise it keeps whatever default InFixedParam has.
        /// </summary>
        public static InFixedParam GetInFixedParam(string fundID, string password, string orgID, string branchID,string custID = null)
        {
            var inFixedParam = new InFixedParam()
            {
                LoginSystemType = SystemType.kSystemTypeSTKDDKSGT,
                LoginAccountId = fundID,
                LoginAccountPwd = password,
                Custorgid = orgID,
                Custbranchid = branchID,
                Netaddr = GlobalCache.MacAddress,
                IntranetIp = GlobalCache.LocalIP,
                InternetIp = GlobalCache.PublicIP,
                HarddiskSerial = PhysicalInfo.GetDiskID()
            };
            if(!string.IsNullOrEmpty(custID))
            {
                inFixedParam.CustId = custID;
            }
            return inFixedParam;
        }

        /// <summary>
        /// Unlike the other overload, this copies CustId and AccountId straight from the message
        /// with no emptiness check. The password comes from the message's Secret field.
        /// </summary>
        public static InFixedParam GetInFixedParam(BaseNortavelMessage message)
        {
            var inFixedParam = new InFixedParam()
            {
                LoginSystemType = SystemType.kSystemTypeSTKDDKSGT,
                LoginAccountId = message.FundID,
                CustId = message.CustID,
                LoginAccountPwd = message.Secret,
                AccountId = message.AccountID,
                Custorgid = message.OrgID,
                Custbranchid = message.BranchID,
                Netaddr = GlobalCache.MacAddress,
                IntranetIp = GlobalCache.LocalIP,
                InternetIp = GlobalCache.PublicIP,
                HarddiskSerial = PhysicalInfo.GetDiskID()
            };
          
            return inFixedParam;
        }

        /// <summary>
        ///  是否为同一期间
        /// </summary>
        /// <param name="time1"></param>
        /// <param name="time2"></param>
        /// <param name="period"></param>
        /// <returns></returns>
        public static bool IsSamePeriod(DateTime time1, DateTime time2, PeriodTypeEnum period)
        {
            // Day compares calendar dates and Month compares year and month. Year requires the
            // period to be Year and the years to match, so any period value not handled here gives
            // false. Week treats weeks as running Monday to Sunday, with Sunday counted as day 7.
            bool result;
            if (period == PeriodTypeEnum.Day)
            {
                result = (time1.Year == time2.Year && time1.Month == time2.Month && time1.Day == time2.Day);
            }
            else
            {
                if (period == PeriodTypeEnum.Week)
                {
                    // Times of day are dropped so that TotalDays is a whole number. Without this,
                    // Wednesday 23:00 and Sunday 08:00 would be 3.375 days apart instead of 4.
                    time1 = DateTime.Parse(time1.ToString("yyyy-MM-dd"));
                    time2 = DateTime.Parse(time2.ToString("yyyy-MM-dd"));
                    DateTime earlier = (time1 > time2) ? time2 : time1;
                    DateTime later = (time1 > time2) ? time1 : time2;
                    int dayOfWeek = (earlier.DayOfWeek > DayOfWeek.Sunday) ? (int)earlier.DayOfWeek : 7;
                    // Two dates share a week when the later one is no further ahead than the days
                    // left until Sunday. Take an earlier date on a Wednesday (day 3): the next
                    // Sunday is 4 days on, and 4 <= 7 - 3 gives true, while the Monday after is 5
                    // days on and gives false. When the earlier date is a Sunday, the limit is 0,
                    // so only the same day matches.
                    result = ((later - earlier).TotalDays <= 7 - dayOfWeek);
                }
                else
                {
                    if (period == PeriodTypeEnum.Month)
                    {
                        result = (time1.Year == time2.Year && time1.Month == time2.Month);
                    }
                    else
                    {
                        result = (period == PeriodTypeEnum.Year && time1.Year == time2.Year);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 获取期间的最后一天
        /// </summary>
        /// <param name="time"></param>
        /// <param name="period"></param>
        /// <returns></returns>
        public static DateTime GetLastDayOfPeriod(DateTime time, PeriodTypeEnum period)
        {
            // The time of day is stripped first, so every result falls at midnight.
            DateTime date = DateTime.Parse(time.ToString("yyyy-MM-dd"));
            DateTime lastDay;
            if (period == PeriodTypeEnum.Day)
            {
                lastDay = date;
            }
            else
            {
                if (period == PeriodTypeEnum.Week)
                {
                    int dayOfWeek = (date.DayOfWeek > DayOfWeek.Sunday) ? (int)date.DayOfWeek : 7;
                    // Weeks end on Sunday, which counts as day 7. For example, a Wednesday (day 3)
                    // moves ahead 4 days to Sunday, and a Sunday moves ahead 0 days.
                    lastDay = date.AddDays(7 - dayOfWeek);
                }
                else
                {
                    if (period == PeriodTypeEnum.Month)
                    {
                        int daysInMonth = DateTime.DaysInMonth(date.Year, date.Month);
                        // Moves ahead by the days left in the month. For example, the 15th of a
                        // 30-day month moves 15 days to the 30th.
                        lastDay = date.AddDays(daysInMonth - date.Day);
                    }
                    else
                    {
                        if (period == PeriodTypeEnum.Year)
                        {
                            // Applies the Gregorian leap-year rule: years divisible by 4 but not
                            // by 100, or divisible by 400, have 366 days. In a leap year, day 60
                            // moves ahead 306 days to day 366, the last day of the year. A period
                            // value not handled above returns the stripped date itself.
                            int daysInYear = (date.Year % 4 == 0 && date.Year % 100 != 0 || date.Year % 400 == 0) ? 366 : 365;
                            lastDay = date.AddDays(daysInYear - date.DayOfYear);
                        }
                        else
                        {
                            lastDay = date;
                        }
                    }
                }
            }
            return lastDay;
        }

        /// <summary>
        /// 获取股票历史K线图数据
        /// </summary>
        /// <param name="item">股票标识</param>
        /// <param name="mdApi">行情接口</param>
        public static ObservableCollection<StockKData> GetStockDayHistory(StockInfoItem item, DateTime startTime, DateTime endTime, KdataRestoreType restoreType, MdApi mdApi)
        {
            // The cache file is read first. A missing file gives a default empty profile ending on
            // 1992-01-01; it does not give null.
            StockKDataProfile profile = ReadStockHistoryFile(item.StockCode, item.Market, PeriodTypeEnum.Day, restoreType);
            if (profile == null)
            {
                // A cache file that does not read back whole is deleted and fetched anew.
                File.Delete(ProfileSetting.StockDataDir + "\\" + item.Market + "." + item.StockCode + "_" + ((int)PeriodTypeEnum.Day).ToString() + "_" + ((int)restoreType).ToString());
                profile = ReadStockHistoryFile(item.StockCode, item.Market, PeriodTypeEnum.Day, restoreType);
            }
            // New bars are fetched whenever the cached EndTime is before today. When EndTime is
            // today or later, the cached list is returned unchanged whatever its Version.
            if (profile.EndTime.Date < DateTime.Now.Date)
            {
                ObservableCollection<StockKData> hisList = new ObservableCollection<StockKData>();
                if (profile.EndTime.Date < DateTime.Now.Date || profile.Version != NORTAVELSetting.StockKDataFileVersion)
                {
                    // The request starts the day after the last cached bar. A fresh profile,
                    // ending 1992-01-01, therefore asks the server for everything from 1992-01-02
                    // onwards.
                    hisList = GetStockHistoryFromServer(item, profile.EndTime.AddDays(1), DateTime.Now, PeriodTypeEnum.Day, restoreType, mdApi);
                }

                // When nothing comes back, because the server was not connected or had no new
                // bars, the file is not rewritten, and the next call asks the server again.
                if (hisList.Count > 0)
                {
                    if (profile.Version != NORTAVELSetting.StockKDataFileVersion)
                    {
                        profile.Version = NORTAVELSetting.StockKDataFileVersion;
                    }

                    foreach (StockKData data in hisList)
                    {
                        profile.List.Add(data);
                    }
                    profile.Count = profile.List.Count;
                    // Start and end times are taken from the first and last entries, so the list
                    // must stay in time order. New bars are appended after the cached ones, never
                    // merged into them.
                    profile.StartTime = profile.List.FirstOrDefault().Time;
                    profile.EndTime = profile.List.LastOrDefault().Time;

                    // The file is rewritten only when new bars were added. The write receives the
                    // same profile instance whose List this method returns.
                    TaskHelper.Run(() =>
                    {
                        WriteStockHistoryFile(profile);
                    });
                }
            }
            return profile.List;
        }

        /// <summary>
        /// 通过行情接口获取股票历史行情
        /// </summary>
        /// <param name="item"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="period"></param>
        /// <param name="mdApi"></param>
        /// <returns></returns>
        public static ObservableCollection<StockKData> GetStockHistoryFromServer(StockInfoItem item, DateTime startTime, DateTime endTime, PeriodTypeEnum period, KdataRestoreType restoreType, MdApi mdApi)
        {
            ObservableCollection<StockKData> hisList = new ObservableCollection<StockKData>();
            // Connects to the history market server only when the API is not already connected. If
            // the connection still fails, an empty list is returned instead of an exception.
            if (!mdApi.IsConnected)
            {
                ServerInfo info = ServerManager.HistoryMarketServer;
                mdApi.Connect(info.Host, info.Port, info.Username, info.Secret);
            }

            var list = new ObservableCollection<StockInfoItem>();
            list.Add(item);
            if (mdApi.IsConnected)
            {
                // Dates are sent as yyyy-MM-dd text, so the times of day of startTime and endTime
                // play no part in the request.
                hisList = mdApi.GetSecurityKdata(list, startTime.ToString("yyyy-MM-dd"), endTime.ToString("yyyy-MM-dd"), "1day", restoreType);
            }

            return hisList;
        }

        /// <summary>
        /// 读取股票K线文件
        /// </summary>
        /// <param name="stockCode"></param>
        /// <param name="market"></param>
        /// <param name="period"></param>
        /// <returns></returns>
        public static StockKDataProfile ReadStockHistoryFile(string stockCode, string market, PeriodTypeEnum period, KdataRestoreType restoreType)
        {
            // These defaults are what the caller gets when the file is missing or an exception is
            // thrown: the current file version, start and end on 1992-01-01, and an empty list.
            StockKDataProfile profile = new StockKDataProfile
            {
                Version = NORTAVELSetting.StockKDataFileVersion,
                StockCode = stockCode,
                Market = market,
                Period = PeriodTypeEnum.Day,
                RestoreType = restoreType,
                StartTime = new DateTime(1992, 1, 1),
                EndTime = new DateTime(1992, 1, 1),
                Count = 0,
                List = new ObservableCollection<StockKData>()
            };
            try
            {
                // The cache path has the form StockDataDir\Market.StockCode_P_R, where P and R are
                // the period and restore-type enum values as integers. GetStockDayHistory and
                // WriteStockHistoryFile build the same name.
                var filepath = ProfileSetting.StockDataDir + "\\" + market + "." + stockCode + "_" + ((int)period).ToString() + "_" + ((int)restoreType).ToString();
                using (FileStream fs = new FileStream(filepath, FileMode.Open))
                {
                    //读取版本信息
                    var b1 = new byte[10];
                    // The header is 10 bytes of version text, 8-byte start and end times in
                    // GetLongTime form, a 4-byte count and 200 reserved bytes, 230 bytes in all. A
                    // header too short to hold valid times makes GetDateTime throw; the catch
                    // below then returns the profile with whatever fields were set up to that
                    // point.
                    fs.Read(b1, 0, b1.Length);
                    // WriteStockHistoryFile pads the version to 10 bytes with zero bytes.
                    // Replacing them with spaces and trimming strips that padding, and both sides
                    // use Encoding.Default.
                    profile.Version = Encoding.Default.GetString(b1).Replace('\0', ' ').Trim();
                    //读取开始时间
                    var b2 = new byte[8];
                    fs.Read(b2, 0, b2.Length);
                    long t = BitConverter.ToInt64(b2, 0);
                    profile.StartTime = GetDateTime(t);
                    //读取结束时间
                    var b3 = new byte[8];
                    fs.Read(b3, 0, b3.Length);
                    t = BitConverter.ToInt64(b3, 0);
                    profile.EndTime = GetDateTime(t);
                    //读取个数
                    var b4 = new byte[4];
                    fs.Read(b4, 0, b4.Length);
                    profile.Count = BitConverter.ToInt32(b4, 0);
                    //预留了200字节用于增加参数
                    var b5 = new byte[200];
                    fs.Read(b5, 0, b5.Length);
                    var b6 = new byte[44];
                    // Records are read until the end of the file; the Count from the header does
                    // not limit the loop. A read of zero bytes ends normally, while a partial
                    // 44-byte record returns null, which makes GetStockDayHistory delete the file
                    // and start again.
                    while (true)
                    {
                        var n6 = fs.Read(b6, 0, b6.Length);
                        if (n6 <= 0)
                        {
                            break;
                        }
                        else if (n6 < b6.Length)
                        {
                            return null;
                        }
                        var data = DeserializeObject(b6);
                        if (data == null)
                        {
                            return null;
                        }
                        profile.List.Add(data);
                    }
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the caller receives the profile as far
                // as it was filled instead of an error.
                LogHelper.Error("读取股票历史数据文件异常", ex);
            }
            return profile;
        }

        /// <summary>
        /// 写入股票K线文件
        /// </summary>
        /// <param name="profile"></param>
        public static void WriteStockHistoryFile(StockKDataProfile profile)
        {
            // FileMode.Create replaces any existing file. The layout written here is exactly the
            // one ReadStockHistoryFile expects.
            using (FileStream fs = new FileStream(ProfileSetting.StockDataDir + "\\" + profile.Market + "." + profile.StockCode + "_" + ((int)profile.Period).ToString() + "_" + ((int)profile.RestoreType).ToString(), FileMode.Create))
            {
                //写入版本信息
                var ba1 = NORTAVELHelper.CopyCharArray(profile.Version.ToCharArray(), 10);
                fs.Write(ba1, 0, ba1.Length);
                //写入开始时间
                long t = GetLongTime(profile.StartTime);
                fs.Write(BitConverter.GetBytes(t), 0, 8);
                //写入结束时间
                t = GetLongTime(profile.EndTime);
                fs.Write(BitConverter.GetBytes(t), 0, 8);
                //写入个数
                fs.Write(BitConverter.GetBytes(profile.Count), 0, 4);
                var ba2 = new byte[200];
                fs.Write(ba2, 0, ba2.Length);
                // A null entry makes SerializeObject return null, and writing stops there, leaving
                // a shorter but still readable file.
                foreach (var item in profile.List)
                {
                    var ba = SerializeObject(item);
                    if (ba == null)
                    {
                        fs.Close();
                        break;
                    }
                    fs.Write(ba, 0, ba.Length);
                }
                fs.Close();
            }
        }

        /// <summary>
        /// 转成保存时使用的格式
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] SerializeObject(StockKData data)
        {
            if (data == null)
            {
                return null;
            }
            // The fields sit at offsets 0 (time), 8, 12, 16, 20 and 24 (the five prices), 28
            // (volume) and 36 (turnover).
            var ba = new byte[44]; //1%8+5%4+2%8 = 8+20+16 = 44
            int n0 = 0;
            var ba1 = BitConverter.GetBytes(GetLongTime(data.Time));
            ba = CopyByteArray(ba1, ba, n0);
            n0 += ba1.Length;
            //昨收放大10000倍以整数保存
            var ba2 = BitConverter.GetBytes((int)(data.NPreClose * 10000));
            ba = CopyByteArray(ba2, ba, n0);
            n0 += ba2.Length;
            //开盘价放大10000倍以整数保存
            var ba3 = BitConverter.GetBytes((int)(data.NOpen * 10000));
            ba = CopyByteArray(ba3, ba, n0);
            n0 += ba3.Length;
            //最高价放大10000倍以整数保存
            var ba4 = BitConverter.GetBytes((int)(data.NHigh * 10000));
            ba = CopyByteArray(ba4, ba, n0);
            n0 += ba4.Length;
            //最低价放大10000倍以整数保存
            var ba5 = BitConverter.GetBytes((int)(data.NLow * 10000));
            ba = CopyByteArray(ba5, ba, n0);
            n0 += ba5.Length;
            //收盘价放大10000倍以整数保存
            var ba6 = BitConverter.GetBytes((int)(data.NClose * 10000));
            ba = CopyByteArray(ba6, ba, n0);
            n0 += ba6.Length;
            //成交量放大10000倍以整数保存
            var ba7 = BitConverter.GetBytes((long)(data.IVolume * 10000));
            ba = CopyByteArray(ba7, ba, n0);
            n0 += ba7.Length;
            //成交金额放大10000倍以整数保存
            var ba8 = BitConverter.GetBytes((long)(data.IValTotal * 10000));
            ba = CopyByteArray(ba8, ba, n0);
            n0 += ba8.Length;
            return ba;
        }

        /// <summary>
        /// 历史数据反序列化
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static StockKData DeserializeObject(byte[] bytes)
        {
            // Only null or empty input returns null; ReadStockHistoryFile always passes a full
            // 44-byte record. Fields are read at the same offsets SerializeObject writes, and each
            // is divided by 10000; for example, a stored 123456 becomes 12.3456.
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }
            var item = new StockKData();
            int n0 = 0;
            byte[] subs = null;
            long time = 0;
            //交易时间
            subs = CopyByteArray(bytes, n0, 8);
            time = BitConverter.ToInt64(subs, 0);
            item.Time = GetDateTime(time);
            n0 += subs.Length;
            //昨收必须读取，因为完整还原的场合会变化
            subs = CopyByteArray(bytes, n0, 4);
            int preclose = BitConverter.ToInt32(subs, 0);
            item.NPreClose = (decimal)preclose / 10000; //小数不再累计偏差
            n0 += subs.Length;
            //开盘价
            subs = CopyByteArray(bytes, n0, 4);
            int open = BitConverter.ToInt32(subs, 0);
            item.NOpen = (decimal)open / 10000;
            n0 += subs.Length;
            //最高价
            subs = CopyByteArray(bytes, n0, 4);
            int high = BitConverter.ToInt32(subs, 0);
            item.NHigh = (decimal)high / 10000;
            n0 += subs.Length;
            //最低价
            subs = CopyByteArray(bytes, n0, 4);
            int low = BitConverter.ToInt32(subs, 0);
            item.NLow = (decimal)low / 10000;
            n0 += subs.Length;
            //收盘价
            subs = CopyByteArray(bytes, n0, 4);
            int close = BitConverter.ToInt32(subs, 0);
            item.NClose = (decimal)close / 10000;
            n0 += subs.Length;
            //成交量
            subs = CopyByteArray(bytes, n0, 8);
            long vol = BitConverter.ToInt64(subs, 0);
            item.IVolume = (decimal)vol / 10000;
            n0 += subs.Length;
            //成交额
            subs = CopyByteArray(bytes, n0, 8);
            long val = BitConverter.ToInt64(subs, 0);
            item.IValTotal = (decimal)val / 10000;
            n0 += subs.Length;

            return item;
        }

        /// <summary>
        /// 获取长整数形式的时间
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static long GetLongTime(DateTime time)
        {
            // Packs the date and time as decimal digits in the form yyyyMMddHHmmss, dropping
            // milliseconds. The year product is computed as long because the literal exceeds the
            // int range; the month product is at most 1,200,000,000 and still fits in int.
            long t = time.Year * 10000000000;
            t += time.Month * 100000000;
            t += time.Day * 1000000;
            t += time.Hour * 10000;
            t += time.Minute * 100;
            t += time.Second;
            return t;
        }

        /// <summary>
        /// 从长整数中获取时间
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static DateTime GetDateTime(long val)
        {
            // Reverses GetLongTime by peeling off digit groups from the largest down. Digits that
            // do not form a valid date, such as 0 from an empty header, make the DateTime
            // constructor throw.
            int year = (int)(val / 10000000000);
            val = val % 10000000000;
            int month = (int)(val / 100000000);
            val = val % 100000000;
            int day = (int)(val / 1000000);
            val = val % 1000000;
            int hour = (int)(val / 10000);
            val = val % 10000;
            int minute = (int)(val / 100);
            val = val % 100;
            int second = (int)val;
            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// 复制字节数组
        /// </summary>
        /// <param name="source"></param>
        /// <param name="des"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static byte[] CopyByteArray(byte[] source, byte[] des, int index)
        {
            // Copies into des starting at index and stops at whichever array ends first, so bytes
            // that do not fit are dropped without error. The returned array is des itself.
            for (int i = 0; i < source.Length && index < des.Length; i++, index++)
            {
                des[index] = source[i];
            }
            return des;
        }

        /// <summary>
        /// 复制字节数组
        /// </summary>
        /// <param name="source"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static byte[] CopyByteArray(byte[] source, int index, int count)
        {
            // Positions past the end of source stay zero. For example, a source of length 6 with
            // index 4 and count 4 gives [s4, s5, 0, 0].
            byte[] bytes = new byte[count];
            for (int i = 0; i < count && index < source.Length; i++, index++)
            {
                bytes[i] = source[index];
            }
            return bytes;
        }

        /// <summary>
        /// 复制字符数组
        /// </summary>
        /// <param name="source"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static byte[] CopyCharArray(char[] source, int count)
        {
            //先将字符转换为字节数组
            var tmp = Encoding.Default.GetBytes(source);
            // Produces a fixed-width field: a shorter encoding is padded with zero bytes and a
            // longer one is cut off at count bytes. For example, a 4-byte version becomes 4 bytes
            // plus 6 zeros, and a cut can split a multibyte character.
            byte[] bytes = new byte[count];
            for (int i = 0; i < count; i++)
            {
                if (i >= tmp.Length)
                {
                    bytes[i] = 0;
                }
                else
                {
                    bytes[i] = tmp[i];
                }
            }
            return bytes;
        }

       
        #region 新股项
        public static void DownloadNewStockFile()
        {
            // File names carry today's date as yyyyMMdd. The SH text file is fetched before the SZ
            // XML file, and the calling thread blocks on each WaitOne with no timeout until
            // DownloadFile or its completion handler signals.
            string tradingday = DateTime.Now.ToString("yyyyMMdd");
            //上交所记录文件
            autoEvent = new AutoResetEvent(false);
            DownloadFile("fjy" + tradingday + ".txt");
            autoEvent.WaitOne();
            //深交所记录文件
            autoEvent = new AutoResetEvent(false);
            DownloadFile("issueparams_" + tradingday + ".xml");
            autoEvent.WaitOne();
        }

        public static void DownloadFile(string filename)
        {
            TaskHelper.Run(() =>
            {
                try
                {
                    // A non-empty local file is reused without downloading, while a zero-byte file
                    // is deleted and fetched again.
                    string localfilepath = Path.Combine(ProfileSetting.DataDir, filename);
                    if (File.Exists(localfilepath))
                    {
                        //文件存在的话看看本地文件是否为空，如果是0字节，删除了重新下载
                        System.IO.FileInfo fileinfo = new System.IO.FileInfo(localfilepath);
                        if (fileinfo.Length == 0)
                        {
                            File.Delete(localfilepath);
                        }
                        else
                        {
                            //文件已经存在了直接使用
                            autoEvent.Set();
                            return;
                        }
                    }
                    SocksWebClient wc = new SocksWebClient();

                    // Picks a server from ServerManager's update servers. With no server or an
                    // empty URL, the event is released at once and no file is created.
                    var server = ServerManager.SelectBestServer(ServerManager.UpdateServers);
                    if (server != null && !string.IsNullOrEmpty(server.Url))
                    {
                        string[] arr = server.Url.Split(new string[] { ":", "/", "@" }, StringSplitOptions.RemoveEmptyEntries);
                        if (arr.Length < 3)
                        {
                            autoEvent.Set();
                            return;
                        }
                        Uri uri = new Uri(arr[0] + "://" + arr[1] + ":" + arr[2] + "/newstock/");
                        ICredentials credentials = new NetworkCredential("", "");
                        // The same /newstock/ address is set as the client's proxy, with
                        // bypass-on-local enabled and empty credentials. The file URI is that
                        // address with the file name appended.
                        WebProxy proxy = new WebProxy(uri, true, null, credentials);
                        wc.Proxy = proxy;
                        wc.Name = string.Empty;
                        wc.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(DownloadFileCompleted);
                        Uri fileUri = new Uri(uri + filename);
                        wc.DownloadFileAsync(fileUri, Path.Combine(ProfileSetting.DataDir, localfilepath));
                    }
                    else
                    {
                        autoEvent.Set();
                    }
                }
                catch
                {
                    // Any exception still releases the waiting caller, so DownloadNewStockFile
                    // cannot hang on a failure inside this task.
                    autoEvent.Set();
                }
            });
        }

        private static void DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Sets the event whether the download succeeded, failed or was cancelled; the event
            // arguments are not examined.
            autoEvent.Set();
        }

        public static ObservableCollection<IPOInfo> DecodeSHNewStockFile(string filename)
        {
            // A missing file gives an empty list. Records are assembled character by character and
            // split only on '\n', so a '\r' stays in the last field, and a final line without a
            // trailing '\n' is never parsed.
            string filepath = Path.Combine(ProfileSetting.DataDir, filename);
            ObservableCollection<IPOInfo> newStockList = new ObservableCollection<IPOInfo>();
            try
            {
                if (!File.Exists(filepath))
                {
                    return newStockList;
                }
                // Registering the code-pages provider makes the GBK encoding available to
                // Encoding.GetEncoding on .NET Core and later.
                Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
                using (StreamReader sr = new StreamReader(filepath, Encoding.GetEncoding("GBK")))
                {
                    string strLine = string.Empty;
                    var c = 0;

                    while ((c = sr.Read()) != -1)
                    {
                        if (c == '\n')
                        {
                            var arr = strLine.Split('|');
                            strLine = string.Empty;
                            // A line is kept only when it has at least 28 '|' fields, field 26
                            // with spaces removed is 001, 002 or 003, and field 5 is exactly IN or
                            // IS, compared with spaces kept. The fields read are: 1 code, 2 name,
                            // 3 and 4 underlying, 6 and 7 dates as integers, 8 to 10 volumes, and
                            // 17 price.
                            if (arr.Length >= 28 && (arr[26].Replace(" ", "") == "003" || arr[26].Replace(" ", "") == "002" || arr[26].Replace(" ", "") == "001") && (arr[5] == "IN" || arr[5] == "IS"))
                            {
                                var item = new IPOInfo();
                                item.SecurityID = arr[1].Replace(" ", "");
                                item.SecurityName = arr[2].Replace(" ", "");
                                item.MarketID = '1';
                                item.UnderlyingSecurityID = arr[3].Replace(" ", "");
                                item.UnderlyingSecurityName = arr[4].Replace(" ", "");
                                item.StartDate = DateTimeUtils.GetDateTime(arr[6].Replace(" ", "").ToInt32(), 0);
                                item.EndDate = DateTimeUtils.GetDateTime(arr[7].Replace(" ", "").ToInt32(), 0);
                                item.OnlineVolUnit = arr[8].Replace(" ", "").ToInt32();
                                item.OnlineMinVol = arr[9].Replace(" ", "").ToInt32();
                                item.OnlineLimit = arr[10].Replace(" ", "").ToInt32();
                                item.Price = arr[17].Replace(" ", "").ToDouble();
                                item.FundType = FundType.Fund;
                                // For type 003 the item is marked FixedBond and its volumes are
                                // multiplied by 10. This matches the factor of 10 in
                                // TranslateToNORTAVELUnit and TranslateToSYVALIAUnit for SH bonds.
                                if (arr[26].Replace(" ", "") == "003")
                                {
                                    item.FundType = FundType.FixedBond;
                                    item.OnlineVolUnit = item.OnlineVolUnit * 10;
                                    item.OnlineMinVol = item.OnlineMinVol * 10;
                                    item.OnlineLimit = item.OnlineLimit * 10;
                                }
                                newStockList.Add(item);
                            }
                        }
                        else
                        {
                            strLine += ((char)c).ToString();
                        }
                    }
                    sr.Close();
                }
            }
            catch
            {
                // On any parse error the file is deleted so the next DownloadFile fetches it
                // again. Records parsed before the error are still returned.
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                }
            }
            return newStockList;
        }

        public static ObservableCollection<IPOInfo> DecodeSZNewStockFile(string filename)
        {
            string filepath = Path.Combine(ProfileSetting.DataDir, filename);
            ObservableCollection<IPOInfo> newStockList = new ObservableCollection<IPOInfo>();
            try
            {
                if (!File.Exists(filepath))
                {
                    return newStockList;
                }
                XmlDocument xml = new XmlDocument();
                // With no resolver, the XmlDocument fetches no external resources that the file
                // refers to.
                xml.XmlResolver = null;
                xml.Load(filepath);
                // Every Security element under the Securities root gives one IPOInfo. Child
                // elements are matched by name, and fields missing from a record keep their
                // defaults.
                XmlNodeList nodeList = xml.SelectNodes("Securities/Security");
                if (nodeList != null)
                {
                    foreach (XmlNode node in nodeList)
                    {
                        XmlNodeList childList = node.ChildNodes;
                        var item = new IPOInfo();
                        item.MarketID = '2';
                        foreach (XmlNode n in childList)
                        {
                            string key = n.Name;
                            string value = n.InnerText;
                            if (key == "SecurityID")
                            {
                                item.SecurityID = value.Replace(" ", "");
                            }
                            if (key == "Symbol")
                            {
                                item.SecurityName = value.Replace(" ", "");
                                // The Symbol value fills both the security name and the underlying
                                // name.
                                item.UnderlyingSecurityName = value.Replace(" ", "");
                            }
                            if (key == "UnderlyingSecurityID")
                            {
                                item.UnderlyingSecurityID = value.Replace(" ", "");
                            }
                            if (key == "PriceUpperLimit")
                            {
                                item.Price = Convert.ToDouble(value.Replace(" ", ""));
                            }
                            if (key == "QtyLowerLimit")
                            {
                                double v = value.Replace(" ", "").ToDouble();
                                // Caps the quantity at 99999000 before the cast to int, so a value
                                // such as 1e9 becomes 99999000 and stays within the int range.
                                if (v > 99999000)
                                {
                                    v = 99999000;
                                }
                                item.OnlineMinVol = (int)v;
                            }
                            if (key == "QtyUpperLimit")
                            {
                                double v = value.Replace(" ", "").ToDouble();
                                if (v > 99999000)
                                {
                                    v = 99999000;
                                }
                                item.OnlineLimit = (int)v;
                            }
                            if (key == "Unit")
                            {
                                item.OnlineVolUnit = (int)value.Replace(" ", "").ToDouble();
                            }
                            if (key == "StartDate")
                            {
                                item.StartDate = DateTimeUtils.GetDateTime(value.Replace(" ", "").ToInt32(), 0);
                            }
                            if (key == "EndDate")
                            {
                                item.EndDate = DateTimeUtils.GetDateTime(value.Replace(" ", "").ToInt32(), 0);
                            }
                        }
                        newStockList.Add(item);
                    }

                }
            }
            catch
            {
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                }
            }
            return newStockList;
        }

        public static void SaveUserStock(ObservableCollection<StockPositionItem> list)
        {
            // Writes entries in the "Market.Code;" form that TransferUserStockData parses, then
            // removes the trailing semicolon. Rows with an empty code are skipped, duplicates are
            // kept, and an empty list stores an empty string.
            string userStockList = string.Empty;
            foreach (var item in list)
            {
                if (!string.IsNullOrEmpty(item.StockCode))
                {
                    userStockList = userStockList + item.Market + "." + item.StockCode + ";";
                }
            }
            if (userStockList.Length > 0)
            {
                userStockList = userStockList.Substring(0, userStockList.Length - 1);
            }
            NORTAVELSetting.UserStockList = userStockList;
        }

        public static void SaveUserStock(ObservableCollection<StockInfoItem> list)
        {
            // This is the same serialization as the StockPositionItem overload, applied to
            // StockInfoItem rows.
            string userStockList = string.Empty;
            foreach (var item in list)
            {
                if (!string.IsNullOrEmpty(item.StockCode))
                {
                    userStockList = userStockList + item.Market + "." + item.StockCode + ";";
                }
            }
            if (userStockList.Length > 0)
            {
                userStockList = userStockList.Substring(0, userStockList.Length - 1);
            }
            NORTAVELSetting.UserStockList = userStockList;
        }

        #endregion 新股项

        #region 成交回报，报盘回报，普通委托列表回报
        /// <summary>
        /// 增加成交记录
        /// </summary>
        /// <param name="parameter"></param>
        public static bool AddDealRow(TradeReturnParameter parameter,
            ObservableCollection<StockOrderItem> CancelOrderSource, ObservableCollection<StockOrderItem> OrderSource, ObservableCollection<StockTradeItem> DealSource,
            FilterOption DealFilterOption, PageInfo DealPager)
        {
            // Applies one trade return to three optional collections, any of which may be null and
            // is then skipped. It returns true when OrderSource has no order row for this order
            // number, or when a Cancel return finds no cancel row.
            bool needQuery = false;
            if (CancelOrderSource != null)
            {
                // Rows in the cancel list are matched by the order number as text. A Normal fill
                // adds to the row's matched quantity and removes the row once it is fully filled.
                // Cancel, CancelAbolish, InsideCancel and Abolish remove the row at once.
                var cancel = CancelOrderSource.FirstOrDefault(p => p.ID == parameter.OrderNo.ToString());
                if (cancel != null)
                {
                    if (parameter.MatchType == MatchType.Normal)
                    {
                        cancel.OrderStatus = OrderStatus.Matched;
                        cancel.MatchQuantity = cancel.MatchQuantity + parameter.LastQuantity;
                        if (cancel.MatchQuantity >= cancel.OrderQuantity)
                        {
                            CancelOrderSource.Remove(cancel);
                        }
                    }
                    else if (parameter.MatchType == MatchType.Cancel || parameter.MatchType == MatchType.CancelAbolish || parameter.MatchType == MatchType.InsideCancel || parameter.MatchType == MatchType.Abolish)
                    {
                        CancelOrderSource.Remove(cancel);
                    }
                }
            }
            if (OrderSource != null)
            {
                if (parameter.MatchType == MatchType.Cancel)
                {
                    // For a Cancel return, the cancel row (CancelFlag true) has its matched
                    // quantity set, not added, to LastQuantity and is marked AllMatched.
                    var item = OrderSource.FirstOrDefault(p => p.ID == parameter.OrderNo.ToString() && p.CancelFlag);
                    if (item != null)
                    {
                        item.MatchQuantity = parameter.LastQuantity;
                        item.OrderStatus = OrderStatus.AllMatched;
                    }
                    else
                    {
                        needQuery = true;
                    }
                }

                // The order row with the order number (CancelFlag false), not its cancel row.
                var order = OrderSource.FirstOrDefault(p => p.ID == parameter.OrderNo.ToString() && !p.CancelFlag);
                if (order != null)
                {
                    if (parameter.MatchType == MatchType.Normal)
                    {
                        // Fills are added to both quantity and amount. For example, an order of
                        // 1000 with 600 matched becomes AllMatched after a 400 fill, or Matched at
                        // 900 after a 300 fill. A total still at zero leaves the status as it was.
                        order.MatchQuantity = order.MatchQuantity + parameter.LastQuantity;
                        order.MatchAmount = order.MatchAmount + parameter.TotalValueTrade;
                        if (order.MatchQuantity > 0)
                        {
                            if (order.MatchQuantity >= order.OrderQuantity)
                            {
                                order.OrderStatus = OrderStatus.AllMatched;
                            }
                            else
                            {
                                order.OrderStatus = OrderStatus.Matched;
                            }
                        }
                    }
                    else if (parameter.MatchType == MatchType.Abolish)
                    {
                        order.OrderStatus = OrderStatus.Abolish;
                    }
                    else if (parameter.MatchType == MatchType.Cancel)
                    {
                        // On the order row itself, a Cancel return with a positive LastQuantity
                        // sets CanCancel; a zero or negative LastQuantity sets CancelReported.
                        if (parameter.LastQuantity > 0)
                        {
                            order.OrderStatus = OrderStatus.CanCancel;
                        }
                        else
                        {
                            order.OrderStatus = OrderStatus.CancelReported;
                        }
                    }
                }
                else
                {
                    needQuery = true;
                }
            }
            if (DealSource != null)
            {
                //判断成交是否符合筛选条件
                var item = new StockTradeItem
                {
                    ID = parameter.ExecID,
                    OrderNo = parameter.OrderNo.ToString(),
                    FundID = parameter.FundID,
                    TransactTime = parameter.TransactTime.Value,
                    StockCode = parameter.StockCode,
                    StockName = parameter.StockName,
                    TradeSide = parameter.TradeSide,
                    TradeSideText = parameter.TradeSideText,
                    MatchType = parameter.MatchType,
                    MatchTypeText = parameter.MatchTypeText,
                    LastPrice = parameter.LastPrice,
                    LastQuantity = parameter.LastQuantity,
                    TradeValue = parameter.TotalValueTrade,
                    AccountID = parameter.AccountID
                };
                bool matchesFilter = true;
                if (DealFilterOption != null)
                {
                    // The only filter applied is TradeNo, compared with the order number. A null
                    // TradeNo lets every deal through.
                    if (DealFilterOption.TradeNo != null)
                    {
                        matchesFilter = DealFilterOption.TradeNo == parameter.OrderNo;
                    }
                }
                if (matchesFilter)
                {
                    // With a pager, every matching deal increments TotalCount. The row is inserted
                    // at the top only while the first page is shown, and the last row is dropped
                    // to keep the page at PageSize. Without a pager, the row is inserted with no
                    // trimming.
                    if (DealPager != null)
                    {
                        DealPager.TotalCount++;
                        if (DealPager.PageIndex == 0)
                        {
                            DealSource.Insert(0, item);
                            int count = DealSource.Count;
                            if (count > DealPager.PageSize)
                            {
                                DealSource.RemoveAt(count - 1);
                            }
                        }
                    }
                    else
                    {
                        DealSource.Insert(0, item);
                    }
                }
            }
            return needQuery;
        }

        public static Dictionary<string, string> AddOrderRow(OrderStatusParameter parameter,
            ObservableCollection<StockOrderItem> CancelOrderSource, ObservableCollection<StockOrderItem> OrderSource,
            FilterOption OrderFilterOption, PageInfo OrderPager)
        {
            // The dictionary is created here and returned with no entries added.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            var item = new StockOrderItem
            {
                ID = parameter.OrderNo,
                FundID = parameter.FundID,
                AccountID = parameter.AccountID,
                StockCode = parameter.StockCode,
                StockName = parameter.StockName,
                TransactTime = parameter.TransactTime,
                OrderPrice = parameter.Price,
                OrderQuantity = parameter.OrderQuantity,
                OrderStatus = parameter.OrderStatus,
                CancelFlag = parameter.CancelFlag,
                TradeSide = parameter.TradeSide,
                TradeSideText = parameter.TradeSideText,
                Remark = parameter.Msg
            };
            // The cancel list changes only when the new-issue cache is loaded and the stock is not
            // a new issue in that market. New-issue orders therefore never enter the cancel list,
            // and a null cache leaves the list untouched.
            if (CancelOrderSource != null)
            {
                if (GlobalCache.NewStockSource != null)
                {
                    var newStockInfo = GlobalCache.NewStockSource.FirstOrDefault(p => p.SecurityID == parameter.StockCode && p.MarketID.ToString() == parameter.MarketID.ToString());
                    if (newStockInfo == null)
                    {
                        // Cancelled or abolished orders leave the cancel list. Any other status
                        // updates the existing row, or inserts item.Clone() at the top when no row
                        // exists.
                        if (parameter.CancelFlag || parameter.OrderStatus == OrderStatus.Abolish)
                        {
                            //如果已经确认已经取消了，就从撤单栏里面删除
                            var cancel = CancelOrderSource.FirstOrDefault(p => p.ID == parameter.OrderNo);
                            if (cancel != null)
                            {
                                CancelOrderSource.Remove(cancel);
                            }
                        }
                        else
                        {
                            var cancel = CancelOrderSource.FirstOrDefault(p => p.ID == parameter.OrderNo);
                            if (cancel != null)
                            {
                                cancel.OrderStatus = parameter.OrderStatus;
                            }
                            else
                            {
                                CancelOrderSource.Insert(0, (StockOrderItem)item.Clone());
                            }
                        }
                    }
                }
            }
            if (OrderSource != null)
            {
                //判断委托是否符合筛选条件
                bool matchesFilter = true;
                if (OrderFilterOption != null)
                {
                    if (OrderFilterOption.TradeNo != null)
                    {
                        matchesFilter = (OrderFilterOption.TradeNo.ToString() == parameter.OrderNo);
                    }
                }
                // Order rows are touched only on the first page and only when the TradeNo filter,
                // compared as text, matches or is absent.
                if (matchesFilter && OrderPager != null && OrderPager.PageIndex == 0)
                {
                    StockOrderItem order = null;
                    // For a cancel return, the original order row takes the reported status first.
                    // parameter.OrderStatus is then rewritten for the cancel row: CancelReported
                    // or CanCancel become AllMatched, and any other status becomes Canceling. The
                    // caller sees this changed value.
                    if (parameter.CancelFlag)
                    {
                        order = OrderSource.FirstOrDefault(p => p.ID == parameter.OrderNo && !p.CancelFlag);
                        if (order != null)
                        {
                            order.OrderStatus = parameter.OrderStatus;
                        }
                        if (parameter.OrderStatus == OrderStatus.CancelReported || parameter.OrderStatus == OrderStatus.CanCancel)
                        {
                            parameter.OrderStatus = OrderStatus.AllMatched;
                        }
                        else
                        {
                            parameter.OrderStatus = OrderStatus.Canceling;
                        }
                    }

                    // Rows are keyed by order number together with CancelFlag, so an order and its
                    // cancel are two rows sharing one ID.
                    var existing = OrderSource.FirstOrDefault(p => p.ID == parameter.OrderNo && p.CancelFlag == parameter.CancelFlag);
                    if (existing != null)
                    {
                        existing.OrderStatus = parameter.OrderStatus;
                        // For this login type, a cancel row that reaches AllMatched records the
                        // quantity left on the original order. For example, 1000 ordered with 300
                        // matched gives 700. Non-cancel rows take the return message as their
                        // remark.
                        if (GlobalCache.CurrentLoginType == LoginTypeEnum.Nortavel)
                        {
                            if (parameter.CancelFlag && order != null)
                            {
                                if (existing.OrderStatus == OrderStatus.AllMatched)
                                {
                                    //撤单单剩余数据 委托数量 - 成交数量
                                    existing.MatchQuantity = order.OrderQuantity - order.MatchQuantity;
                                }
                            }
                            if (!parameter.CancelFlag)
                            {
                                existing.Remark = parameter.Msg;
                            }
                        }
                    }
                    else
                    {
                        // A new row takes the possibly rewritten status and increments TotalCount;
                        // updates to existing rows leave the count alone.
                        item.OrderStatus = parameter.OrderStatus;
                        OrderSource.Insert(0, (StockOrderItem)item.Clone());
                        OrderPager.TotalCount++;
                    }

                    // Trimming runs after both updates and inserts, keeping at most PageSize rows,
                    // with the oldest at the bottom.
                    int count = OrderSource.Count;
                    if (count > OrderPager.PageSize)
                    {
                        OrderSource.RemoveAt(count - 1);
                    }
                }
            }
            return dict;
        }
        #endregion

        public static void CountPositionMarketValue(FundParameter FundData, ObservableCollection<StockPositionItem> StockPositionSource)
        {
            // Totals start at zero, so with no positions, or none with a selected stock, FundData
            // gets StockValue 0, Profit 0 and AssetValue equal to AvailableT0.
            decimal totalMarketValue = 0;
            decimal totalProfit = 0;
            if (StockPositionSource != null)
            {
                List<StockInfoItem> codelist = new List<StockInfoItem>();
                foreach (var position in StockPositionSource)
                {
                    if (position.SelectedStock != null)
                    {
                        codelist.Add(position.SelectedStock);
                    }
                }
                if (codelist.Count > 0)
                {
                    // Quotes are fetched once for every position with a selected stock and matched
                    // by market ID text and stock code.
                    var rows = MarketManager.GetMarketData(codelist);
                    foreach (var item in StockPositionSource)
                    {
                        // Positions with code 888880 or 131990 are valued at a fixed price of 100
                        // without a quote. Profit is -CostPrice × Quantity and the rate is
                        // -CostPrice / 100. These rows are processed only when at least one
                        // position has a selected stock.
                        if (item.StockCode == "888880" || item.StockCode == "131990")
                        {
                            item.Price = 100;
                            item.MarketValue = item.Quantity * item.Price;
                            totalMarketValue += item.MarketValue;
                            if (item.CostPrice > 0)
                            {
                                item.Profit = -item.CostPrice * item.Quantity;
                                totalProfit += item.Profit;
                                item.ProfitRate = -item.CostPrice / item.Price;
                            }
                        }
                        else
                        {
                            if (item.SelectedStock != null)
                            {
                                var quote = rows.FirstOrDefault(p => p.MarketID == item.SelectedStock.MarketID.ToString() && p.StockCode == item.SelectedStock.StockCode);
                                if (quote != null)
                                {
                                    // When the last deal price is 0, the current price level from
                                    // StockHelper is used instead. For example, price 10.5, cost
                                    // 10 and quantity 1000 give a market value of 10500, a profit
                                    // of 500 and a rate of 0.05. A position with no quote keeps
                                    // its earlier values and is left out of the totals.
                                    decimal price = quote.NDealPrice;
                                    if (price == 0)
                                    {
                                        price = StockHelper.GetStockPrice(quote, PriceLevel.Current);
                                    }
                                    item.Price = price;
                                    item.MarketValue = item.Quantity * item.Price;
                                    totalMarketValue += item.MarketValue;
                                    // A cost price of zero or below leaves Profit and ProfitRate
                                    // unchanged and keeps the position out of total profit, though
                                    // its market value still counts.
                                    if (item.CostPrice > 0)
                                    {
                                        item.Profit = (item.Price - item.CostPrice) * item.Quantity;
                                        totalProfit += item.Profit;
                                        item.ProfitRate = (item.Price - item.CostPrice) / item.CostPrice;
                                    }
                                }
                            }
                        }
                    }//end for
                }
            }

            if (FundData != null)
            {
                // Total assets are the T+0 available funds plus the summed market value of the
                // positions priced in this pass.
                FundData.AssetValue = FundData.AvailableT0 + totalMarketValue;
                FundData.StockValue = totalMarketValue;
                FundData.Profit = totalProfit;
            }
        }
    }
}
