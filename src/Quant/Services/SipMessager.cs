/*
 * Receives callbacks from the native market-data interface and turns each one into typed events on
 * the Prism event aggregator. OnReceiveData chooses a path by market id and service id: text
 * payloads go to ProcessDealMessage or ProcessAlgorithmicMessage, and binary payloads are
 * marshalled into structs. Order and deal reports for multi-strategy trading are not published one
 * by one. They are buffered in static dictionaries keyed by fund, strategy and trade number, under
 * one shared lock, and a one-second timer started by StartCacheTimer flushes them in batches. Init
 * must run first so that the native callbacks and the event subscriptions are wired up.
 */
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quant.Common;
using Quant.Common.Events;
using Quant.Common.Models;
using Quant.Core;
using Quant.Core.Utils;
using Quant.Framework;
using Quant.UnifiedApi;
using static Quant.UnifiedApi.GlobalApi;
using Quant.UnifiedApi.SipMarketApi;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Timers;

namespace Quant.Services {
    /// <summary>
    /// 行情接口事件处理类
    /// </summary>
    public class SipMessager {
        /// <summary>
        /// Created by StartCacheTimer; its Elapsed handler is CheckCacheExpire, which flushes the
        /// order and deal buffers.
        /// </summary>
        private static Timer _timer;  // 定时器
        /// <summary>
        /// Set only when a deal key is added to _dealList or _dealOptionList for the first time;
        /// CheckCacheExpire compares it with the current time to decide when to empty those
        /// lookups.
        /// </summary>
        private static DateTime _addedDate;  // 添加成交数据最后时间
        /// <summary>
        /// Serves as both the timer period (times 1000, so 1000 ms) and the offset used for each
        /// new CacheResult's Expired value.
        /// </summary>
        private static int _cacheSeconds = 1;  // 缓存刷新的时间（秒）
        /// <summary>
        /// 多策略订单队列
        /// </summary>
        private static object _lock = new object();
        /// <summary>
        /// The four buffers below are guarded by _lock, because AddStockOrder, AddStockDeal and the
        /// option versions run on feed and event threads while CheckCacheExpire runs on a timer
        /// thread. Each key is "FundID_StrategyNo_TradeNo". For example, fund F1, strategy 2 and
        /// trade 7 give "F1_2_7", so every report of one trade ends up in one CacheResult list.
        /// </summary>
        private static Dictionary<string, CacheResult<StockOrder>> _dictOrders = new Dictionary<string, CacheResult<StockOrder>>();
        /// <summary>
        /// 多策略成交队列
        /// </summary>
        private static Dictionary<string, CacheResult<StockDeal>> _dictDeals = new Dictionary<string, CacheResult<StockDeal>>();
        /// <summary>
        /// 多策略期权订单队列
        /// </summary>
        private static Dictionary<string, CacheResult<OptionOrder>> _dictOptionOrders = new Dictionary<string, CacheResult<OptionOrder>>();
        /// <summary>
        /// 多策略期权成交队列
        /// </summary>
        private static Dictionary<string, CacheResult<OptionDeal>> _dictOptionDeals = new Dictionary<string, CacheResult<OptionDeal>>();
        /// <summary>
        /// 成交记录列队
        /// </summary>
        private static ConcurrentDictionary<string, StockDeal> _dealList = new ConcurrentDictionary<string, StockDeal>();
        /// <summary>
        /// 期权成交记录列队
        /// </summary>
        private static ConcurrentDictionary<string, OptionDeal> _dealOptionList = new ConcurrentDictionary<string, OptionDeal>();

        /// <summary>
        /// 初始化立即
        /// </summary>
        public static void Init() {
            // ReceiveData serves as the already-initialised flag, so repeated Init calls neither
            // reassign the callbacks nor subscribe the handlers a second time.
            if (GlobalCache.ReceiveData == null) {  // 尚未初始化
                GlobalCache.ReceiveData = OnReceiveData;
                GlobalCache.ErrorMsg = OnError;
                // The batched deal list published by CheckCacheExpire reaches
                // TradeHelper.DealReportsReceived on a background thread. The other two
                // subscriptions use Prism's default publisher thread, so those handlers run on the
                // caller's thread.
                ServiceProvider.GetEvent<StrategyDealsReceivedEvent>().Subscribe(TradeHelper.DealReportsReceived, ThreadOption.BackgroundThread); // 必须在线程中处理
                ServiceProvider.GetEvent<StrategyOrderAddedEvent>().Subscribe(StrategyOrderAdded);  // 多策略打印订单
                ServiceProvider.GetEvent<OptionOrderAddedEvent>().Subscribe(OptionOrderAdded);  // 多策略打印期权订单
            }
        }

        /// <summary>
        /// 收到行情、消息数据
        /// </summary>
        /// <param name="pUserParam">强制关闭标志: 连接中断:1</param>
        /// <param name="nDate">日期</param>
        /// <param name="nMarketId">市场</param>
        /// <param name="sCode">证券代码</param>
        /// <param name="sName">名称</param>
        /// <param name="nServiceId">证券类型</param>
        /// <param name="pData">数据指针</param>
        /// <param name="nLen">数据长度</param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public static void OnReceiveData(IntPtr pUserParam, int nDate, int nMarketId, string sCode, string sName, int nServiceId, IntPtr pData, int nLen) {
            // While the market server is disconnected, every callback is dropped before any
            // pointer is read.
            if (!ServerManager.IsMarketServerConnected) {
                return;
            }
            // Only the text branches assign xml, so the debug publish at the end fires just for
            // market 0 service 1 or 2 and for market 10 service 1, and never for binary struct
            // payloads.
            string xml = string.Empty;
            try {
                #region 接收成交与随机委托数据
                // Market 0 carries the trade and message channel rather than quotes: service 1 is
                // deal and order JSON, service 2 is algorithmic strategy messages, and service 3
                // is a binary futures message.
                if (nMarketId == 0) {
                    if (nServiceId == 1 || nServiceId == 2) {
                        // Reads exactly nLen bytes as ANSI text, so the payload does not need to
                        // be null-terminated.
                        xml = Marshal.PtrToStringAnsi(pData, nLen);
                    }
                    if (nServiceId == 1) {
                        ProcessDealMessage(xml);   // 成交数据处理函数
                    } else if (nServiceId == 2) {
                        ProcessAlgorithmicMessage(xml);  // 随机委托成交
                    } else if (nServiceId == 3) {
                        // The header struct is read first. Its marshalled size gives the offset
                        // where the body begins, and the body is passed on as a raw pointer.
                        CThostFtdcMessageHead messageHead = (CThostFtdcMessageHead)Marshal.PtrToStructure(pData, typeof(CThostFtdcMessageHead));
                        // The body starts right after the header struct.
                        IntPtr bodyPtr = pData + Marshal.SizeOf(messageHead);
                        ProcessFuturesMessage(messageHead, bodyPtr);
                    }
                } else if (nMarketId == 1 || nMarketId == 2) {
                    #region 沪深行情
                    if (nServiceId == 7) {  // 沪深K线数据
                        Stock_KData item = (Stock_KData)Marshal.PtrToStructure(pData, typeof(Stock_KData));
                        // Market, code and name do not come from the struct; they are filled in
                        // from the callback arguments before publishing.
                        StockKData data = MarketManager.GetStockKData(item);
                        data.Market = MarketManager.GetMarketByID(nMarketId.ToString());
                        data.StockCode = sCode;
                        data.StockName = sName;
                        ServiceProvider.GetEvent<StockKDataChangedEvent>().Publish(data);
                    } else if (nServiceId == (nMarketId == 1 ? 9 : 6)) {  // 沪深十档行情
                        Stock_MarketDataL1 item = (Stock_MarketDataL1)Marshal.PtrToStructure(pData, typeof(Stock_MarketDataL1));
                        int priceDigits = MarketManager.GetPriceDigits(sCode, nMarketId.ToString());
                        string market = MarketManager.GetMarketByID(nMarketId.ToString());
                        MarketRealData data = MarketManager.GetMarketData(item, priceDigits, market, 100m);
                        data.MarketID = nMarketId.ToString();
                        data.Market = market;
                        data.StockCode = sCode;
                        data.StockName = sName;
                        ServiceProvider.GetEvent<MarketDataChangedEvent>().Publish(data);
                    } else if (nServiceId == 4) {  // 沪深十档行情（无单位）
                        // Same steps as the branch above, except that the payload is marshalled as
                        // the L2 struct.
                        Stock_MarketDataL2 item = (Stock_MarketDataL2)Marshal.PtrToStructure(pData, typeof(Stock_MarketDataL2));
                        int priceDigits = MarketManager.GetPriceDigits(sCode, nMarketId.ToString());
                        string market = MarketManager.GetMarketByID(nMarketId.ToString());
                        MarketRealData data = MarketManager.GetMarketData(item, priceDigits, market, 100m);
                        data.MarketID = nMarketId.ToString();
                        data.Market = market;
                        data.StockCode = sCode;
                        data.StockName = sName;
                        ServiceProvider.GetEvent<MarketDataChangedEvent>().Publish(data);
                    } else if (nServiceId == 1) {  // 沪深分价成交
                        int priceDigits = MarketManager.GetPriceDigits(sCode, nMarketId.ToString());
                        StockStepTrade data = null;
                        // The two markets use different struct layouts for the same step-trade
                        // data, so the market id picks the type to marshal.
                        if (nMarketId == 1) {
                            SH_StockStepTrade item = (SH_StockStepTrade)Marshal.PtrToStructure(pData, typeof(SH_StockStepTrade));
                            data = MarketManager.GetStockStepTrade(item, 3);
                        } else {
                            SZ_StockStepTrade item = (SZ_StockStepTrade)Marshal.PtrToStructure(pData, typeof(SZ_StockStepTrade));
                            data = MarketManager.GetStockStepTrade(item, 3);
                        }
                        // Records that convert to null or carry a zero or negative price are not
                        // published.
                        if (data != null && data.Price > 0) {
                            data.MarketID = nMarketId.ToString();
                            data.Market = MarketManager.GetMarketByID(data.MarketID);
                            data.StockCode = sCode;
                            ServiceProvider.GetEvent<StockStepTradeEvent>().Publish(data);
                        }
                    } else if (nServiceId == 0) {  // 沪深指数行情
                        Stock_IndexData item = (Stock_IndexData)Marshal.PtrToStructure(pData, typeof(Stock_IndexData));
                        int priceDigits = MarketManager.GetPriceDigits(sCode, nMarketId.ToString());
                        string market = MarketManager.GetMarketByID(nMarketId.ToString());
                        StockIndexData data = MarketManager.GetIndexData(item);
                        data.Market = market;
                        data.StockCode = sCode;
                        data.StockName = sName;
                        ServiceProvider.GetEvent<StockIndexDataChangedEvent>().Publish(data);
                    }
                    #endregion
                } else if (nMarketId == 3 || nMarketId == 4 || nMarketId == 5 || nMarketId == 6) {
                    #region 期货行情
                    if (nServiceId == 1) {
                        Futures_MarketData item = (Futures_MarketData)Marshal.PtrToStructure(pData, typeof(Futures_MarketData));
                        int priceDigits = MarketManager.GetPriceDigits(sCode, nMarketId.ToString());
                        MarketRealData data = MarketManager.GetFuturesMarketData(item, priceDigits);
                        data.MarketID = nMarketId.ToString();
                        data.Market = MarketManager.GetMarketByID(data.MarketID);
                        data.StockCode = sCode;
                        data.StockName = sName;
                        ServiceProvider.GetEvent<MarketDataChangedEvent>().Publish(data);
                    }
                    #endregion
                } else if (nMarketId == 8) {
                    #region 上海期权收盘行情
                    // Market 8 is marshalled without checking the service id, so every callback on
                    // this market is read as this struct.
                    SHOP_MarketData item = (SHOP_MarketData)Marshal.PtrToStructure(pData, typeof(SHOP_MarketData));
                    OptionMarketData data = MarketManager.GetOptionMarketData(item, 4);
                    data.SecurityID = sCode;
                    ServiceProvider.GetEvent<OptionMarketDataChangedEvent>().Publish(data);
                    #endregion
                } else if (nMarketId == 9) {
                    #region 港股分价行情
                    // Any service id on market 9 is read as a packet, and only its nested
                    // MarketData is converted.
                    PomdPacket item = (PomdPacket)Marshal.PtrToStructure(pData, typeof(PomdPacket));
                    MarketRealData data = MarketManager.GetHKMarketData(item.MarketData, 3, "", 1);
                    data.MarketID = nMarketId.ToString();
                    data.Market = MarketManager.GetMarketByID(data.MarketID);
                    data.StockCode = sCode;
                    data.StockName = sName;
                    ServiceProvider.GetEvent<MarketDataChangedEvent>().Publish(data);
                    #endregion
                } else if (nMarketId == 10 && nServiceId == 1) {
                    #region 上期所期货消息
                    // Market 10 service 1 is text. Payloads of four characters or fewer are
                    // skipped, and longer ones have their first four characters cut off before
                    // they are handed to OptionManager.
                    xml = Marshal.PtrToStringAnsi(pData, nLen);
                    if (xml.Length > 4) {
                        OptionManager.ProcessOptionMessage(xml.Substring(4), sCode, sName);
                    }
                    #endregion
                }
                #endregion
            } catch (Exception ex) {
                // The attribute on this method lets this catch also receive corrupted-state
                // exceptions, such as access violations from a bad pointer, so a bad payload is
                // logged and not rethrown into the native caller.
                LogHelper.Error("解析消息失败", ex);
            }
            // This runs after the try/catch, so a message that failed to parse still shows up in
            // the debug view.
            if (LogHelper.IsDebug && !string.IsNullOrEmpty(xml)) {
                PublishDebugMessage(xml);
            }
        }

        /// <summary>
        /// 服务器错误消息通知
        /// </summary>
        /// <param name="pUserParam"></param>
        /// <param name="nError"></param>
        /// <param name="nErrSource"></param>
        /// <param name="uData"></param>
        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        public static void OnError(IntPtr pUserParam, int nError, int nErrSource, uint uData) {
            // Only a positive error code marks the market API as disconnected. Zero or negative
            // codes change nothing.
            if (nError > 0) {
                GlobalCache.MdApi.IsConnected = false;
            }
        }

        /// <summary>
        /// 处理成交、委托相应数据
        /// </summary>
        /// <param name="message"></param>
        private static void ProcessDealMessage(string message) {
            // Each field defaults to empty. If the parse below throws, interfaceNo and msgType
            // stay empty and both dispatch blocks are skipped, but the message still falls through
            // without error.
            string msgType = string.Empty, interfaceNo = string.Empty, counterType = string.Empty, strategyType = string.Empty;
            char[] trimChars = new char[] { '\\', '\"' };
            StrategyTypeEnum strategyTypeVal;
            try {
                // The counter type is first looked for under its key written with escaped quotes,
                // meaning as it appears inside a JSON string nested in the message; the top-level
                // property is only a fallback.
                counterType = StringUtils.GetQueryParam(message, "\\\"nCounterType\\\"", ",", ":");
                strategyType = StringUtils.GetQueryParam(message, "\\\"strStrategyType\\\"", ",", ":");
                // Strips leftover backslashes and quotes around the extracted value so that
                // Enum.TryParse can match it.
                strategyType = strategyType.Trim(trimChars);
                JObject result = (JObject)JsonConvert.DeserializeObject(message);
                if (result.Property("MessageType") != null) {
                    msgType = result.GetValue("MessageType").ToString();
                }
                if (result.Property("nInterfaceNo") != null) {
                    interfaceNo = result.GetValue("nInterfaceNo").ToString();
                }
                // The top-level nCounterType is used only when the nested search found nothing, so
                // a nested value always takes priority.
                if (result.Property("nCounterType") != null && string.IsNullOrEmpty(counterType)) {
                    counterType = result.GetValue("nCounterType").ToString();
                }
            } catch { }
            // An empty or unknown strategy type falls back to Custom. Enum.TryParse also accepts a
            // numeric string such as "3" and maps it to that underlying value.
            strategyTypeVal = Enum.TryParse(strategyType, out strategyTypeVal) ? strategyTypeVal : StrategyTypeEnum.Custom;
            // These marker fields force ETF even when strStrategyType was parsed as something
            // else. This affects the 101/201 and 203 cases below.
            if (message.Contains("objPremiumInfo") || message.Contains("strStkCode0")) { // ETF渠道成交
                strategyTypeVal = StrategyTypeEnum.ETF;
            }

            #region 委托、成交等回报消息
            if (!string.IsNullOrEmpty(interfaceNo)) {
                switch (interfaceNo) {
                    case "1":
                        #region 委托接收消息
                        // Only counter type "2" is treated as an option order. Any other value,
                        // including an empty one, is parsed as a stock order.
                        if (counterType == "2") {
                            AddOptionOrder(OptionManager.GetOptionOrderMessage(message));
                        } else {
                            StockOrder item = StockManager.GetStockOrder(message);
                            item.PositionStatus = PositionStatus.Deal;
                            AddStockOrder(item);
                        }
                        #endregion
                        break;
                    case "2":
                        #region 委托列表消息
                        // The batch number is read with plain quotes, not the escaped form used
                        // for nCounterType, so it matches the key only where it appears unescaped
                        // in the message.
                        string marginNo = StringUtils.GetQueryParam(message, "\"strBatchno\"", ",", ":").Trim(trimChars);  // 融资融券合约编号
                        // A list message is processed only when it has nMsgType or a batch number;
                        // otherwise case "2" does nothing.
                        if (message.Contains("nMsgType") || !string.IsNullOrEmpty(marginNo)) { // 有主动委托单时
                            // Counter type 1 is checked before the batch number, so a message with
                            // both goes through the single-order branch and the margin bookkeeping
                            // below is skipped.
                            if (counterType == "1") {
                                StockOrder item = StockManager.GetStockOrder(message);
                                item.PositionStatus = PositionStatus.Deal;
                                AddStockOrder(item);
                            } else if (counterType == "2") {
                                AddOptionOrder(OptionManager.GetOptionOrderMessage(message));
                            } else if (counterType == "3" || !string.IsNullOrEmpty(marginNo)) {
                                DataListResult<StockOrder> res = StockManager.GetStockOrders(message);
                                if (res.IsSuccess) {
                                    ObservableCollection<StockOrder> list = res.Result;
                                    #region 主动委托单
                                    // Only orders that have an order number or are marked IsTrash
                                    // are forwarded; each one is also registered with TradeHelper
                                    // unless that fund and internal order number are already
                                    // known.
                                    foreach (StockOrder item in list.Where(p => p.Ordersno > 0 || p.IsTrash)) {
                                        item.PositionStatus = PositionStatus.Deal;
                                        AddStockOrder(item);
                                        if (!TradeHelper.HasMarginOrder(item.FundID, item.InOrdersno)) {
                                            TradeHelper.AddMarginOrder(item);
                                        }
                                    }
                                    // The batch is retired only when it is non-empty, none of its
                                    // orders is still unnumbered and live, and TradeHelper's count
                                    // for the batch equals the list size. For example, three
                                    // numbered orders with a count of 3 remove it, while a count
                                    // of 2 keeps it.
                                    if (list.Count > 0 && list.Count(p => p.Ordersno == 0 && !p.IsTrash) == 0 && TradeHelper.GetMarginNoOrderCount(marginNo) == list.Count) {
                                        TradeHelper.RemoveMarginNo(marginNo);
                                    }
                                    #endregion
                                } else {  // 运行出错
                                    // A failed list parse still reports the batch number to
                                    // TradeHelper, so its bookkeeping for that batch continues.
                                    TradeHelper.CountMarginOrder(marginNo);
                                }
                            }
                        }
                        #endregion
                        break;
                    case "3":
                        #region 成交消息
                        if (counterType == "1") {
                            StockDeal item = StockManager.GetStockDeal(message);
                            // A negative TradeNo marks a deal that is not from multi-strategy
                            // trading. The break leaves the switch, so such deals are neither
                            // published nor cached.
                            if (item.TradeNo < 0) {  // 非多策略交易
                                break;
                            }
                            // Published immediately, while AddStockDeal only buffers the deal for
                            // the next timer flush. Option deals below take only the buffered
                            // path.
                            ServiceProvider.GetEvent<StrategyDealReportEvent>().Publish((StockDeal)item.Clone());
                            AddStockDeal(item);
                        } else if (counterType == "2") {
                            OptionDeal srcItem = OptionManager.GetOptionDealMessage(message);
                            if (srcItem.TradeNo < 0) {  // 非多策略交易
                                break;
                            }
                            AddOptionDeal(srcItem);
                        }
                        #endregion
                        break;
                    case "5":
                        #region 委托撤单
                        // The cancel reply lacks the order's identity, so market, code, name and
                        // strategy fields are copied from the cached original when one exists.
                        // This has to happen before the error notice is built so that the notice
                        // can name the stock.
                        StockOrder cancelOrder = StockManager.GetCancelOrder(message);
                        StockOrder srcOrder = GlobalCache.GetCancelOrder(cancelOrder.FundID, cancelOrder.Ordersno);
                        if (srcOrder != null) {
                            cancelOrder.Market = srcOrder.Market;
                            cancelOrder.StockCode = srcOrder.StockCode;
                            cancelOrder.StockName = srcOrder.StockName;
                            cancelOrder.StrategyNo = srcOrder.StrategyNo;
                            cancelOrder.TradeNo = srcOrder.TradeNo;
                        }
                        // Successful cancels publish nothing here; only a failed cancel produces a
                        // notice and an order-error event.
                        if (cancelOrder.HasError) {
                            StockLog item = new StockLog();
                            item.CustID = cancelOrder.CustID;
                            item.StrategyNo = cancelOrder.StrategyNo;
                            item.TradeNo = cancelOrder.TradeNo;
                            item.Content = LocaleHelper.GetString("LCancelOrderFailed", cancelOrder.StockName, cancelOrder.Error);
                            StockManager.PublishNotice(item.Content, cancelOrder.CreatedOn);
                            ServiceProvider.GetEvent<StockOrderErrorEvent>().Publish(cancelOrder);
                        }
                        #endregion
                        break;
                    case "7-1":
                        #region 交易消息服务
                        TradingMessage tradingMessage = StockManager.GetTradingMessage(message);
                        ServiceProvider.GetEvent<TradingMessageEvent>().Publish(tradingMessage);
                        #endregion
                        break;
                    case "7-2":
                        #region 当日成交量
                        TodayVolumeMessage stockTodayVol = StockManager.GetTodayVolumeMessage(message);
                        ServiceProvider.GetEvent<TodayVolumeMessageEvent>().Publish(stockTodayVol);
                        #endregion
                        break;
                    case "101":  // 策略查询
                    case "201":
                        #region 动态指令报告查询
                        // The same report interface is read differently depending on strategy
                        // type. Types other than Procedural and ETF are ignored for 101 and 201.
                        if (strategyTypeVal == StrategyTypeEnum.Procedural) {  // 程序化交易
                            DynamicReport item = StockManager.GetDynamicReport(message);
                            ServiceProvider.GetEvent<ProcDynamicReportEvent>().Publish((DynamicReport)item.Clone());
                        } else if (strategyTypeVal == StrategyTypeEnum.ETF) {  // ETF渠道成交
                            WapOrderReport item = StockManager.GetETFOrderReport(message);
                            ServiceProvider.GetEvent<ETFOrderReportEvent>().Publish(item);
                        }
                        #endregion
                        break;
                    case "203":
                        #region 策略推送
                        // Read with "}" as the terminator, unlike the comma used for the other
                        // keys.
                        string nStrategyno = StringUtils.GetQueryParam(message, "\\\"nStrategyno\\\"", "}", ":");
                        if (strategyTypeVal == StrategyTypeEnum.Procedural) {
                            ProceduralRecord item = StockManager.GetProceduralRecord(message);
                            ServiceProvider.GetEvent<ProcRecordAddedEvent>().Publish(item);
                        } else if (strategyTypeVal == StrategyTypeEnum.FixedIncome) {
                            FixedFinanceRecord item = StockManager.GetFixedFinanceRecord(message);
                            ServiceProvider.GetEvent<FixedFinanceRecordAddedEvent>().Publish(item);
                        } else if (strategyTypeVal == StrategyTypeEnum.ETF) {
                            ETFMarketItem item = StockManager.GetETFArbitrageMarket(message);
                            ServiceProvider.GetEvent<ETFArbitrageMarketEvent>().Publish(item);
                        }
                        // This check is separate from the strategy-type branches above, so one
                        // message can publish both an ETF market item and a basket progress
                        // record.
                        if (nStrategyno == "10035" || nStrategyno == "10037") {  // 篮子交易进度
                            FixedFinanceRecord item = StockManager.GetAutoETFTradeRecord(message);
                            ServiceProvider.GetEvent<AutoETFTradeRecordAddedEvent>().Publish(item);
                        }
                        #endregion
                        break;
                    case "9669":
                        #region 风控参数
                        RiskParameter riskParam = StockManager.GetRiskParameter(message);
                        ServiceProvider.GetEvent<RiskParameterChangedEvent>().Publish(riskParam);
                        // The changed parameters are always published, but a notice is only raised
                        // when the status is HasRisk; its text names the module or the strategy
                        // according to RiskType.
                        if (riskParam.Status == RiskStatus.HasRisk) {  // 有风控消息
                            StockManager.PublishNotice(string.Format("{0}风控参数已改变", riskParam.RiskType == RiskType.Module ? "模块：" + riskParam.ModuleName : "策略：" + riskParam.StrategyName));
                        }
                        #endregion
                        break;
                }
            }
            #endregion
            #region 非回报消息
            // Runs independently of the interfaceNo switch, so a message that has both fields is
            // handled by both blocks.
            if (!string.IsNullOrEmpty(msgType)) {
                if (msgType == "4") {  // 系统公告消息
                    Notice item = StockManager.GetLatestNotice(message);
                    if (item != null && !string.IsNullOrEmpty(item.Title)) {
                        StockManager.PublishNotice(item);
                    }
                } else if (msgType == "5") {  // 无风险套利消息
                    TradeSignalParam item = Serializer.ParseJson<TradeSignalParam>(message);
                    // A signal with no basket entries is dropped.
                    if (item != null && item.BasketInfos.Count > 0) {
                        ServiceProvider.GetEvent<TradeSignalEvent>().Publish(item);
                    }
                } else if (msgType == "6") {  // 多策略交易审批
                    StrategyApproveParam item = Serializer.ParseJson<StrategyApproveParam>(message);
                    if (item != null) {
                        ServiceProvider.GetEvent<StrategyApproveEvent>().Publish(item);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// 处理算法交易消息
        /// </summary>
        /// <param name="message"></param>
        private static void ProcessAlgorithmicMessage(string message) {
            string interfaceNo = "";
            string strategyType = "";
            try {
                // JSON is tried first. A non-object payload fails the cast, and a missing key
                // makes GetValue return null so ToString throws; either case falls back to reading
                // key=value pairs separated by semicolons.
                JObject result = (JObject)JsonConvert.DeserializeObject(message);
                strategyType = result.GetValue("strategytype").ToString();  // 策略类别
                interfaceNo = result.GetValue("nInterfaceNo").ToString();  // 接口类型
            } catch {
                strategyType = StringUtils.GetQueryParam(message, "strategytype", ";", "=");  // 策略类别
                interfaceNo = StringUtils.GetQueryParam(message, "nInterfaceNo", ";", "=");  // 接口类型
            }
            StrategyTypeEnum strategyTypeVal;
            strategyTypeVal = Enum.TryParse(strategyType, out strategyTypeVal) ? strategyTypeVal : StrategyTypeEnum.Custom;
            // Only Sequence, Quote and Procedural are handled. Custom, which is also the fallback
            // for unparsable types, and all other types are ignored.
            switch (strategyTypeVal) {
                case StrategyTypeEnum.Sequence:  // 顺势补仓
                    if (interfaceNo == "101") {
                        DynamicReport item = StockManager.GetDynamicReport(message);
                        ServiceProvider.GetEvent<SequenceDynamicReportEvent>().Publish((DynamicReport)item.Clone());
                    }
                    break;
                case StrategyTypeEnum.Quote:  // 报价策略
                    if (interfaceNo == "101") {
                        DynamicReport item = StockManager.GetDynamicReport(message);
                        ServiceProvider.GetEvent<QuoteDynamicReportEvent>().Publish((DynamicReport)item.Clone());
                    }
                    break;
                case StrategyTypeEnum.Procedural:  // 程序化交易
                    if (interfaceNo == "101") {
                        // For procedural strategies, interface 101 carries order and cancel
                        // receipts here, while the same number in ProcessDealMessage is read as a
                        // dynamic report.
                        WapOrderReport reportItem = StockManager.GetWapOrderReport(message);  // 报撤单回执
                        ServiceProvider.GetEvent<ProcOrderReportEvent>().Publish((WapOrderReport)reportItem.Clone());
                    } else if (interfaceNo == "203") {
                        ProceduralRecord recordItem = StockManager.GetProceduralRecord(message);  // 调用记录
                        ServiceProvider.GetEvent<ProcRecordAddedEvent>().Publish(recordItem);
                    }
                    break;
            }
        }

        /// <summary>
        /// 处理期货交易消息
        /// </summary>
        /// <param name="messageHead"></param>
        /// <param name="pData"></param>
        public static void ProcessFuturesMessage(CThostFtdcMessageHead messageHead, IntPtr pData) {
        }

        /// <summary>
        /// 处理订阅后的消息
        /// </summary>
        /// <param name="message"></param>
        public static void PublishDebugMessage(string message) {
            // Stamps the message with local time, not with any time carried in the payload.
            DebugInfoItem item = new DebugInfoItem() { Time = DateTime.Now, Content = message };
            ServiceProvider.GetEvent<DebugMessageAddedEvent>().Publish(item); // 发布事件
        }

        /// <summary>
        /// 融资融券，多策略
        /// </summary>
        /// <param name="order"></param>
        #region 融资/算法/套利/程序化交易/多策略，通知处理
        public static void AddStockOrder(StockOrder order) {
            // Rejected orders are reported at once and are never buffered, so they do not appear
            // in the StrategyOrdersAddedEvent batch.
            if (order.HasError) {  // 错误消息
                StockLog log = new StockLog();
                log.StrategyNo = order.StrategyNo;
                log.TradeNo = order.TradeNo;
                log.IsError = true;
                string errMsg = string.Format("{0}：{1}", LocaleHelper.GetString("LFail"), order.Error);
                string tradeType = StockHelper.GetTradeType(order.BsFlag, "", order.CreditType);
                // When the order belongs to a fund other than the logged-in account, the content
                // starts with the fund id and the order text is appended after it; otherwise
                // Content starts out null and += yields only the order text.
                if (order.FundID != AccountManager.Account.FundID) {
                    log.Content = LocaleHelper.GetString("LLogFundFormat", order.FundID);
                }
                log.Content += LocaleHelper.GetString("LLogOrderFormat", order.StockName, tradeType, errMsg, order.OrderQuantity, StockHelper.GetPrice(order.OrderPrice, 3));
                log.Remark = string.Format("网卡地址：{0}，IP地址：{1}", GlobalCache.MacAddress, GlobalCache.PublicIP);
                DateTime logDate = StockHelper.Now;
                // An unset CreatedOn (MinValue) falls back to the current time from StockHelper.
                if (order.CreatedOn != DateTime.MinValue) {
                    logDate = order.CreatedOn;
                }
                log.LogDate = logDate;
                StockManager.PublishNotice(log.Content, logDate);
                ServiceProvider.GetEvent<StockLogEvent>().Publish(log);
                ServiceProvider.GetEvent<StockOrderErrorEvent>().Publish(order);
            } else {
                // 处理多策略交易
                string key = string.Format("{0}_{1}_{2}", order.FundID, order.StrategyNo, order.TradeNo);
                // The deal lookup key is FundID and OrderID concatenated with no separator,
                // matching the key AddStockDeal uses when it stores a deal.
                StockDeal deal;
                // A deal can arrive before its order report; when the deal is already cached, the
                // strategy order is updated with it right away rather than waiting for the flush.
                if (_dealList.TryGetValue(order.FundID + order.OrderID, out deal)) {  // 已经收到成交回报
                    StrategyManager.UpdateStrategyOrder(order, deal);
                }
                // Lookup, creation and insertion have to happen under the same lock, or a
                // concurrent CheckCacheExpire could clear the dictionary between finding an entry
                // and inserting into it.
                lock (_lock) {
                    CacheResult<StockOrder> item;
                    if (_dictOrders.ContainsKey(key)) {
                        item = _dictOrders[key];
                    } else {
                        item = new CacheResult<StockOrder>() {
                            FundID = order.FundID,
                            StrategyNo = order.StrategyNo,
                            TradeNo = order.TradeNo,
                            Expired = DateTime.Now.AddSeconds(_cacheSeconds),
                            List = new List<StockOrder>()
                        };
                        _dictOrders.Add(key, item);
                    }
                    // Insert at index 0 keeps each list newest first.
                    item.List.Insert(0, order);
                }
            }
        }
        #endregion

        #region 融资融券，多策略
        /// <summary>
        /// 增加成交记录
        /// </summary>
        /// <param name="deal"></param>
        public static void AddStockDeal(StockDeal deal) {
            // Same key format as AddStockOrder, so the orders and deals of one trade are grouped
            // under matching keys.
            string key = string.Format("{0}_{1}_{2}", deal.FundID, deal.StrategyNo, deal.TradeNo);
            // TryAdd succeeds only for the first deal with a given FundID+OrderID, so only new
            // keys refresh _addedDate. Repeated deals for the same order are still buffered below.
            if (_dealList.TryAdd(deal.FundID + deal.OrderID, deal)) {
                _addedDate = DateTime.Now;
            }
            lock (_lock) {
                CacheResult<StockDeal> item;
                if (_dictDeals.ContainsKey(key)) {
                    item = _dictDeals[key];
                } else {
                    item = new CacheResult<StockDeal>() {
                        FundID = deal.FundID,
                        StrategyNo = deal.StrategyNo,
                        TradeNo = deal.TradeNo,
                        Expired = DateTime.Now.AddSeconds(_cacheSeconds),
                        List = new List<StockDeal>()
                    };
                    _dictDeals.Add(key, item);
                }
                item.List.Insert(0, deal);
            }
        }
        #endregion

        #region 期权，多策略
        /// <summary>
        /// 增加期权订单
        /// </summary>
        /// <param name="order"></param>
        public static void AddOptionOrder(OptionOrder order) {
            // Unlike AddStockOrder, the error path here publishes only the notice; the log object
            // is built but no log or order-error event is sent.
            if (order.HasError) {
                StockLog log = new StockLog();
                log.StrategyNo = order.StrategyNo;
                log.TradeNo = order.TradeNo;
                string orderType = "非备兑";
                string errMsg = string.Format("{0}：{1}", LocaleHelper.GetString("LFail"), order.Error);
                // orderType is passed by ref with a default value, so GetOptionTradeType can
                // replace it.
                string tradeType = StockHelper.GetOptionTradeType(order.StockBusiness, order.IsWithdraw, ref orderType);
                if (order.FundID != AccountManager.Account.FundID) {
                    log.Content = LocaleHelper.GetString("LLogFundFormat", order.FundID);
                }
                log.Content += LocaleHelper.GetString("LLogOrderFormat", order.OptionName, tradeType, errMsg, order.OrderQuantity, StockHelper.GetPrice(order.OrderPrice, 3));
                log.Remark = order.Error;
                DateTime logDate = StockHelper.Now;
                if (order.CreatedOn != DateTime.MinValue) {
                    logDate = order.CreatedOn;
                }
                StockManager.PublishNotice(log.Content, logDate);
            } else {
                // 处理多策略交易
                string key = string.Format("{0}_{1}_{2}", order.FundID, order.StrategyNo, order.TradeNo);
                OptionDeal deal;
                // Deals are looked up under FundID+OrderID in the option lookup, which
                // AddOptionDeal fills.
                if (_dealOptionList.TryGetValue(order.FundID + order.OrderID, out deal)) {  // 已经收到成交回报
                    StrategyManager.UpdateStrategyOrder(order, deal);
                }
                lock (_lock) {
                    CacheResult<OptionOrder> item;
                    if (_dictOptionOrders.ContainsKey(key)) {
                        item = _dictOptionOrders[key];
                    } else {
                        item = new CacheResult<OptionOrder>() {
                            FundID = order.FundID,
                            StrategyNo = order.StrategyNo,
                            TradeNo = order.TradeNo,
                            Expired = DateTime.Now.AddSeconds(_cacheSeconds),
                            List = new List<OptionOrder>()
                        };
                        _dictOptionOrders.Add(key, item);
                    }
                    item.List.Insert(0, order);
                }
            }
        }

        /// <summary>
        /// 增加期权成交记录
        /// </summary>
        /// <param name="deal"></param>
        public static void AddOptionDeal(OptionDeal deal) {
            string key = string.Format("{0}_{1}_{2}", deal.FundID, deal.StrategyNo, deal.TradeNo);
            // Only a first-time key refreshes _addedDate, which is shared with stock deals, so an
            // option deal also delays clearing of the stock lookup.
            if (_dealOptionList.TryAdd(deal.FundID + deal.OrderID, deal)) {
                _addedDate = DateTime.Now;
            }
            lock (_lock) {
                CacheResult<OptionDeal> item;
                if (_dictOptionDeals.ContainsKey(key)) {
                    item = _dictOptionDeals[key];
                } else {
                    item = new CacheResult<OptionDeal>() {
                        FundID = deal.FundID,
                        StrategyNo = deal.StrategyNo,
                        TradeNo = deal.TradeNo,
                        Expired = DateTime.Now.AddSeconds(_cacheSeconds),
                        List = new List<OptionDeal>()
                    };
                    _dictOptionDeals.Add(key, item);
                }
                item.List.Insert(0, deal);
            }
        }
        #endregion

        /// <summary>
        /// 刷新缓存定时器
        /// </summary>
        public static void StartCacheTimer() {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so CheckCacheExpire runs
            // at the same time as the feed callbacks; this is why the buffers are shared under
            // _lock.
            _timer = new Timer();
            _timer.Interval = _cacheSeconds * 1000;
            _timer.Elapsed += CheckCacheExpire;
            _timer.Start();
        }

        /// <summary>
        /// 增加多策略证券订单
        /// </summary>
        /// <param name="order"></param>
        private static void StrategyOrderAdded(StockOrder order) {
            // Marked as published before buffering, so the flush still includes it in the strategy
            // batch event but leaves it out of the order notices.
            order.IsPublished = true;
            AddStockOrder(order);
        }

        /// <summary>
        /// 增加多策略期权订单
        /// </summary>
        /// <param name="order"></param>
        private static void OptionOrderAdded(OptionOrder order) {
            // Same as the stock version: IsPublished keeps the order out of the notices but not
            // out of the OptionOrdersAddedEvent batch.
            order.IsPublished = true;
            AddOptionOrder(order);
        }

        /// <summary>
        /// 到期检索成交数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CheckCacheExpire(object sender, EventArgs e) {
            // Everything from publishing to clearing happens under _lock, so any subscriber
            // running on the publisher thread runs while the lock is held, and Add calls from
            // other threads wait until the flush is done.
            lock (_lock) {
                if (_dictOrders.Count > 0) {
                    List<StockOrder> list = new List<StockOrder>();
                    foreach (KeyValuePair<string, CacheResult<StockOrder>> item in _dictOrders) {
                        // Each batch is published whole, but only orders not yet marked
                        // IsPublished are collected for the order notices.
                        IEnumerable<StockOrder> unPublishList = item.Value.List.Where(p => !p.IsPublished);
                        if (unPublishList.Count() > 0) {  // 有未发布订单
                            list.AddRange(unPublishList);
                        }
                        ServiceProvider.GetEvent<StrategyOrdersAddedEvent>().Publish(item.Value);
                    }
                    // Cleared only after every key has been published, so reports added during
                    // this flush have to wait for the lock and go into the next one.
                    _dictOrders.Clear();
                    StockManager.PublishOrderNotices(list);
                }
                if (_dictDeals.Count > 0) {
                    List<StockDeal> list = new List<StockDeal>();
                    foreach (KeyValuePair<string, CacheResult<StockDeal>> item in _dictDeals) {
                        // Unlike orders, every deal goes into the notices, and the combined list
                        // for all keys is also published as one StrategyDealsReceivedEvent.
                        list.AddRange(item.Value.List);
                        ServiceProvider.GetEvent<StrategyDealsAddedEvent>().Publish(item.Value);
                    }
                    _dictDeals.Clear();
                    StockManager.PublishDealNotices(list);
                    ServiceProvider.GetEvent<StrategyDealsReceivedEvent>().Publish(list);
                    // The tone plays once per flush that contains stock deals, however many deals
                    // or keys it holds.
                    if (CustomSetting.DealAlertTone) {
                        WinUtils.Beep(255, 100);
                    }
                }
                if (_dictOptionOrders.Count > 0) {
                    List<OptionOrder> list = new List<OptionOrder>();
                    foreach (KeyValuePair<string, CacheResult<OptionOrder>> item in _dictOptionOrders) {
                        IEnumerable<OptionOrder> unPublishList = item.Value.List.Where(p => !p.IsPublished);
                        if (unPublishList.Count() > 0) {  // 有未发布订单
                            list.AddRange(unPublishList);
                        }
                        ServiceProvider.GetEvent<OptionOrdersAddedEvent>().Publish(item.Value);
                    }
                    _dictOptionOrders.Clear();
                    StockManager.PublishOrderNotices(list);
                }
                // Option deals are batched and noticed like stock deals, but get no combined
                // received event and no tone.
                if (_dictOptionDeals.Count > 0) {
                    List<OptionDeal> list = new List<OptionDeal>();
                    foreach (KeyValuePair<string, CacheResult<OptionDeal>> item in _dictOptionDeals) {
                        list.AddRange(item.Value.List);
                        ServiceProvider.GetEvent<OptionDealsAddedEvent>().Publish(item.Value);
                    }
                    _dictOptionDeals.Clear();
                    StockManager.PublishDealNotices(list);
                }
            }
            // Before any deal is added _addedDate holds DateTime.MinValue, so the first tick
            // already sees more than 100 seconds and clears both deal lookups. After that they
            // are cleared only once 100 seconds pass with no new deal key.
            if ((DateTime.Now - _addedDate).TotalSeconds > 100) {  // 超过100秒无更新成交记录则清除成交记录，重新减历史积累影响
                // After clearing, an order report for a deal seen earlier no longer finds it, so
                // StrategyManager.UpdateStrategyOrder is skipped for that order.
                if (_dealList.Count > 0) _dealList.Clear();
                if (_dealOptionList.Count > 0) _dealOptionList.Clear();
            }
        }
    }
}
