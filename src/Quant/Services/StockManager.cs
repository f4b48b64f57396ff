/*
 * Parses the trade counter's push messages into order, deal, report, record, market and risk
 * models, and publishes notices through NoticesAddedEvent. Almost every reader asks GetFields for
 * a name-to-text function over one message. It then converts numbers and times with ToInt,
 * ToDecimal and ToTime, which give 0 or DateTime.MinValue instead of throwing. Orders read by
 * GetStockOrder and GetStockOrders also go into GlobalCache. Only the batch reader catches errors;
 * the others let malformed JSON throw to the caller.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quant.Common.Events;
using Quant.Common.Models;
using Quant.Core;
using Quant.Core.Utils;
using Quant.Framework;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Quant.Services
{
    /// <summary>
    /// Reads the trade counter's push messages into models and publishes notices.
    /// A push is a JSON object ({"nInterfaceNo":"1","nCounterType":"1","strData":"{...}"}) whose fields
    /// sit in the escaped JSON text of strData, or at its top level; algorithmic pushes may instead be
    /// "key=value;" text. Field names: str... text, n... number.
    /// </summary>
    public static class StockManager
    {
        /// <summary>
        /// DateParseHandling.None keeps date-looking strings such as strOrdertime as text. GetValue
        /// therefore returns them as sent, and ToTime parses them with the invariant culture
        /// instead of Json.NET turning them into DateTime first.
        /// </summary>
        private static readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings() { DateParseHandling = DateParseHandling.None };

        /// <summary>
        /// An accepted (or refused) order; a numbered order is kept for cancel replies.
        /// </summary>
        public static StockOrder GetStockOrder(string message)
        {
            StockOrder order = ReadOrder(GetFields(message));
            GlobalCache.AddOrder(order);
            return order;
        }

        /// <summary>
        /// The orders of a margin batch: strBatchno at the top level, the orders as a JSON array in strData.
        /// Not successful when the message is malformed or carries an error number (nErrno).
        /// </summary>
        public static DataListResult<StockOrder> GetStockOrders(string message)
        {
            // IsSuccess is set only after every item is read, so both the early error return and
            // the catch hand back an unsuccessful result with an empty list.
            DataListResult<StockOrder> result = new DataListResult<StockOrder>() { Result = new ObservableCollection<StockOrder>() };
            try
            {
                JObject root = JsonConvert.DeserializeObject<JObject>(message, _jsonSettings);
                // nErrno and strBatchno are read from the top level only, unlike GetFields, which
                // looks inside strData first.
                if (ToInt(GetValue(root, "nErrno")) != 0)
                {
                    return result;
                }
                string batchNo = GetValue(root, "strBatchno") ?? "";
                JToken data = root["strData"];
                // strData may be the array inline or the array's JSON as a string. A missing
                // strData throws at data.Type, and anything that is not an array throws at the
                // cast; the catch turns both into a failed result.
                JArray items = (JArray)(data.Type == JTokenType.String ? JsonConvert.DeserializeObject<JToken>((string)data, _jsonSettings) : data);
                foreach (JToken item in items)
                {
                    // Each array item is its own field source; missing fields read as empty text,
                    // so ReadOrder's numbers become 0.
                    StockOrder order = ReadOrder(name => GetValue(item, name) ?? "");
                    order.BatchNo = batchNo;
                    GlobalCache.AddOrder(order);
                    result.Result.Add(order);
                }
                result.IsSuccess = true;
            }
            catch (Exception ex)
            {
                LogHelper.Error("解析委托列表失败", ex);
                // Cleared so that a failure never returns the orders read before it.
                result.Result.Clear();
            }
            return result;
        }

        public static StockDeal GetStockDeal(string message)
        {
            Func<string, string> f = GetFields(message);
            return new StockDeal()
            {
                FundID = f("strFundid"),
                StrategyNo = ToInt(f("nStrategyno")),
                TradeNo = ToInt(f("nTradeno")),
                OrderID = f("strOrderid"),
                DealID = f("strDealid"),
                StockCode = f("strStkcode"),
                StockName = f("strStkname"),
                DealQuantity = ToInt(f("nDealqty")),
                DealPrice = ToDecimal(f("nDealprice"))
            };
        }

        /// <summary>
        /// A cancel reply: fund, order number and, when refused, the error.
        /// </summary>
        public static StockOrder GetCancelOrder(string message)
        {
            // Reads the same fields as GetStockOrder but does not add the order to GlobalCache.
            return ReadOrder(GetFields(message));
        }

        public static TradingMessage GetTradingMessage(string message)
        {
            Func<string, string> f = GetFields(message);
            return new TradingMessage() { FundID = f("strFundid"), Content = f("strContent") };
        }

        public static TodayVolumeMessage GetTodayVolumeMessage(string message)
        {
            Func<string, string> f = GetFields(message);
            return new TodayVolumeMessage() { StockCode = f("strStkcode"), Volume = ToDecimal(f("nVolume")) };
        }

        public static DynamicReport GetDynamicReport(string message)
        {
            Func<string, string> f = GetFields(message);
            return new DynamicReport() { StrategyNo = ToInt(f("nStrategyno")), Status = f("strStatus") };
        }

        /// <summary>
        /// Order report of the ETF channel (the ETF's code in strStkCode0).
        /// </summary>
        public static WapOrderReport GetETFOrderReport(string message)
        {
            Func<string, string> f = GetFields(message);
            return new WapOrderReport() { StrategyNo = ToInt(f("nStrategyno")), StockCode = f("strStkCode0"), Status = f("strStatus") };
        }

        /// <summary>
        /// Order/cancel receipt of an algorithm.
        /// </summary>
        public static WapOrderReport GetWapOrderReport(string message)
        {
            Func<string, string> f = GetFields(message);
            return new WapOrderReport() { StrategyNo = ToInt(f("nStrategyno")), StockCode = f("strStkcode"), Status = f("strStatus") };
        }

        public static ProceduralRecord GetProceduralRecord(string message)
        {
            Func<string, string> f = GetFields(message);
            return new ProceduralRecord() { StrategyNo = ToInt(f("nStrategyno")), Content = f("strContent") };
        }

        public static FixedFinanceRecord GetFixedFinanceRecord(string message)
        {
            Func<string, string> f = GetFields(message);
            return new FixedFinanceRecord() { StrategyNo = ToInt(f("nStrategyno")), Content = f("strContent") };
        }

        /// <summary>
        /// Progress of a basket trade: the strategy number and the progress text (strProgress).
        /// </summary>
        public static FixedFinanceRecord GetAutoETFTradeRecord(string message)
        {
            Func<string, string> f = GetFields(message);
            return new FixedFinanceRecord() { StrategyNo = ToInt(f("nStrategyno")), Content = f("strProgress") };
        }

        public static ETFMarketItem GetETFArbitrageMarket(string message)
        {
            Func<string, string> f = GetFields(message);
            // The dotted name reaches nPremiumRate inside the objPremiumInfo object, because
            // GetValue uses SelectToken.
            return new ETFMarketItem() { StockCode = f("strStkCode0"), PremiumRate = ToDecimal(f("objPremiumInfo.nPremiumRate")) };
        }

        /// <summary>
        /// Risk parameters: nStatus (0 normal, 1 has risk), nRiskType (0 module, 1 strategy).
        /// </summary>
        public static RiskParameter GetRiskParameter(string message)
        {
            Func<string, string> f = GetFields(message);
            return new RiskParameter()
            {
                Status = (RiskStatus)ToInt(f("nStatus")),
                RiskType = (RiskType)ToInt(f("nRiskType")),
                ModuleName = f("strModuleName"),
                StrategyName = f("strStrategyName")
            };
        }

        /// <summary>
        /// The latest of the notices of a system notice message ("Notices": [{"Title", "CreatedOn"}]); null when it has none.
        /// </summary>
        public static Notice GetLatestNotice(string message)
        {
            // Indexing throws if the message is not a JSON object. A missing Notices gives null,
            // and an empty array also gives null through FirstOrDefault. OrderByDescending is
            // stable, so among notices with the same CreatedOn, the first in the list wins.
            JToken notices = JsonConvert.DeserializeObject<JObject>(message, _jsonSettings)["Notices"];
            if (notices == null)
            {
                return null;
            }
            return notices.ToObject<List<Notice>>().OrderByDescending(p => p.CreatedOn).FirstOrDefault();
        }

        public static void PublishNotice(string title)
        {
            PublishNotice(title, StockHelper.Now);
        }

        public static void PublishNotice(string title, DateTime createdOn)
        {
            PublishNotice(new Notice() { Title = title, CreatedOn = createdOn });
        }

        public static void PublishNotice(Notice notice)
        {
            // Publishes even a null notice, unlike PublishNotices, which never publishes an empty
            // list.
            ServiceProvider.GetEvent<NoticesAddedEvent>().Publish(new List<Notice>() { notice });
        }

        /// <summary>
        /// One notice per order, published together.
        /// </summary>
        public static void PublishOrderNotices(List<StockOrder> orders)
        {
            // Stock notices pass empty text for the order-type slot and show the price to 3
            // decimals; the option notices below fill that slot and use 4.
            PublishNotices(orders.Select(p => new Notice()
            {
                CreatedOn = GetNoticeTime(p.CreatedOn),
                Title = LocaleHelper.GetString("LLogOrderFormat", p.StockName, StockHelper.GetTradeType(p.BsFlag, "", p.CreditType), "", p.OrderQuantity, StockHelper.GetPrice(p.OrderPrice, 3))
            }));
        }

        public static void PublishOrderNotices(List<OptionOrder> orders)
        {
            PublishNotices(orders.Select(p =>
            {
                // orderType starts at the default text and is passed by ref so that
                // GetOptionTradeType can replace it; the result goes into the title inside
                // full-width parentheses.
                string orderType = "非备兑";
                string tradeType = StockHelper.GetOptionTradeType(p.StockBusiness, p.IsWithdraw, ref orderType);
                return new Notice()
                {
                    CreatedOn = GetNoticeTime(p.CreatedOn),
                    Title = LocaleHelper.GetString("LLogOrderFormat", p.OptionName, tradeType, "（" + orderType + "）", p.OrderQuantity, StockHelper.GetPrice(p.OrderPrice, 4))
                };
            }));
        }

        public static void PublishDealNotices(List<StockDeal> deals)
        {
            // Deal notices use the current time, because StockDeal here carries no time.
            PublishNotices(deals.Select(p => new Notice()
            {
                CreatedOn = StockHelper.Now,
                Title = string.Format("{0}成交，成交数量：{1}，成交价格：{2}", p.StockName, p.DealQuantity, StockHelper.GetPrice(p.DealPrice, 3))
            }));
        }

        public static void PublishDealNotices(List<OptionDeal> deals)
        {
            PublishNotices(deals.Select(p => new Notice()
            {
                CreatedOn = StockHelper.Now,
                Title = string.Format("{0}成交，成交数量：{1}，成交价格：{2}", p.OptionName, p.DealQuantity, StockHelper.GetPrice(p.DealPrice, 4))
            }));
        }

        private static void PublishNotices(IEnumerable<Notice> notices)
        {
            // ToList runs the Select once. An empty input publishes nothing, so subscribers never
            // receive an empty batch.
            List<Notice> list = notices.ToList();
            if (list.Count > 0)
            {
                ServiceProvider.GetEvent<NoticesAddedEvent>().Publish(list);
            }
        }

        private static DateTime GetNoticeTime(DateTime createdOn)
        {
            // DateTime.MinValue is what ToTime gives for a missing or bad strOrdertime, so such
            // orders are stamped with the current time.
            return createdOn == DateTime.MinValue ? StockHelper.Now : createdOn;
        }

        private static StockOrder ReadOrder(Func<string, string> f)
        {
            // IsTrash is true only for exactly "1", and HasError for any non-zero nErrno; number
            // fields that are missing read as 0.
            return new StockOrder()
            {
                FundID = f("strFundid"),
                CustID = f("strCustid"),
                StrategyNo = ToInt(f("nStrategyno")),
                TradeNo = ToInt(f("nTradeno")),
                OrderID = f("strOrderid"),
                Ordersno = ToInt(f("nOrdersno")),
                InOrdersno = f("strInOrdersno"),
                IsTrash = f("nIsTrash") == "1",
                Market = f("strMarket"),
                StockCode = f("strStkcode"),
                StockName = f("strStkname"),
                HasError = ToInt(f("nErrno")) != 0,
                Error = f("strErrmsg"),
                CreatedOn = ToTime(f("strOrdertime")),
                BsFlag = f("strBsflag"),
                CreditType = f("strCredittype"),
                OrderQuantity = ToInt(f("nOrderqty")),
                OrderPrice = ToDecimal(f("nOrderprice"))
            };
        }

        /// <summary>
        /// A reader of a push's fields by name ("" when missing): from the strData JSON text, else the
        /// top level; "key=value;" text when the message is not JSON. A name may be a path (a.b).
        /// </summary>
        internal static Func<string, string> GetFields(string message)
        {
            // Only text whose first non-blank character is '{' is treated as JSON. Anything else,
            // including a JSON array, is read as key=value pairs split on ';'.
            if (!message.TrimStart().StartsWith("{"))
            {
                return name => StringUtils.GetQueryParam(message, name, ";", "=");
            }
            JObject root = JsonConvert.DeserializeObject<JObject>(message, _jsonSettings);
            JToken data = root["strData"];
            // Only a string strData is parsed as the body. An object-valued or missing strData
            // leaves the body as the root, so fields nested under such an object are reached only
            // by a strData.name path.
            JToken body = data != null && data.Type == JTokenType.String ? JsonConvert.DeserializeObject<JToken>((string)data, _jsonSettings) : root;
            // Suppose a push's strData holds strFundid and its top level holds nInterfaceNo. Then
            // f("strFundid") is found in the body, f("nInterfaceNo") falls back to the root, and a
            // name found in neither gives "".
            return name => GetValue(body, name) ?? GetValue(root, name) ?? "";
        }

        private static string GetValue(JToken token, string path)
        {
            JToken value = token.SelectToken(path);
            if (value == null)
            {
                return null;
            }
            // A JSON value is turned into text with the invariant culture, so 1.5 reads as "1.5"
            // in any locale. A JSON null gives "" rather than null, so the root fallback is not
            // tried. An object or array gives its JSON text.
            return value is JValue item ? Convert.ToString(item.Value, CultureInfo.InvariantCulture) : value.ToString();
        }

        internal static int ToInt(string value)
        {
            int result;
            // NumberStyles.Integer takes an optional sign and no decimal point: "100" gives 100,
            // while "100.5", an overflowing value or "" gives 0.
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        internal static decimal ToDecimal(string value)
        {
            decimal result;
            // NumberStyles.Number allows a decimal point and thousands separators but no exponent.
            // "10.25" gives 10.25, while a tiny JSON float that prints as "1E-05" gives 0.
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result) ? result : 0m;
        }

        internal static DateTime ToTime(string value)
        {
            DateTime result;
            // A missing or unparseable time gives DateTime.MinValue, which GetNoticeTime treats as
            // having no time.
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : DateTime.MinValue;
        }
    }
}
