/*
 * Drives SipMessager through the same callback the native market API would call. The collection
 * fixture logs in, marks the market server connected, initialises the messager and starts its
 * cache timer once for all tests. Tests build real unmanaged buffers, either ANSI text or
 * marshalled structs, and pass them to GlobalCache.ReceiveData with a market id and service
 * number, then capture the Prism events the messager publishes. Some events are published during
 * the call and asserted right away. Batched ones appear only when the cache timer flushes and are
 * polled with WaitFor. Each test uses its own fund id, so batches left by other tests or a later
 * flush can be filtered out.
 */
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using Quant.Common.Events;
using Quant.Common.Models;
using Quant.Core;
using Quant.Framework;
using Quant.Services;
using Quant.UnifiedApi;
using Quant.UnifiedApi.SipMarketApi;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Binds SipMessagerFixture to every class in the "SipMessager" collection: xUnit creates it
    /// once before the first test and disposes it after the last.
    /// </summary>
    [CollectionDefinition("SipMessager")]
    public class SipMessagerCollection : ICollectionFixture<SipMessagerFixture> { }

    /// <summary>
    /// Sets the client up as the shell does: logged in, market server connected, messager initialised
    /// with its cache timer running; the log goes to a temporary file.
    /// </summary>
    public class SipMessagerFixture : IDisposable
    {
        /// <summary>
        /// The account, the connected MdApi and the server flag are set before Init and the cache
        /// timer start, so they are in place before any message is handled.
        /// </summary>
        public SipMessagerFixture()
        {
            // A fresh Guid folder per run keeps the log apart from others and lets Dispose delete
            // the whole folder.
            LogHelper.LogFile = Path.Combine(Path.GetTempPath(), "sipmessager-" + Guid.NewGuid().ToString("N"), "quant.log");
            AccountManager.Account = new AccountInfo() { FundID = "F0" };
            GlobalCache.MdApi = new MdApi() { IsConnected = true };
            ServerManager.IsMarketServerConnected = true;
            SipMessager.Init();
            SipMessager.StartCacheTimer();
        }

        public void Dispose()
        {
            // The folder may never have been created if nothing was logged, hence the existence
            // check before the recursive delete.
            string folder = Path.GetDirectoryName(LogHelper.LogFile);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }
    }

    [Collection("SipMessager")]
    public class SipMessagerTests
    {
        // ---- the native API's side: real unmanaged buffers handed to the registered callback

        private static void SendText(int market, int service, string text, string code = "", string name = "")
        {
            // Copies the text into unmanaged memory as the native side would supply it. The
            // finally block frees it because the callback only borrows the buffer for the call.
            IntPtr data = Marshal.StringToHGlobalAnsi(text);
            try
            {
                GlobalCache.ReceiveData(IntPtr.Zero, 20261214, market, code, name, service, data, Encoding.UTF8.GetByteCount(text));
            }
            finally
            {
                Marshal.FreeHGlobal(data);
            }
        }

        private static void SendStruct<T>(int market, int service, T item, string code, string name = "") where T : struct
        {
            // Sized by Marshal.SizeOf, the unmanaged layout of T, which is also the length passed
            // to the callback.
            IntPtr data = Marshal.AllocHGlobal(Marshal.SizeOf<T>());
            try
            {
                // false because the freshly allocated block holds no earlier structure whose
                // fields would need freeing.
                Marshal.StructureToPtr(item, data, false);
                GlobalCache.ReceiveData(IntPtr.Zero, 20261214, market, code, name, service, data, Marshal.SizeOf<T>());
            }
            finally
            {
                // Releases any unmanaged memory StructureToPtr allocated for the struct's fields
                // before the block itself is freed.
                Marshal.DestroyStructure<T>(data);
                Marshal.FreeHGlobal(data);
            }
        }

        /// <summary>
        /// A service-1 push: interface number at the top, the fields as escaped JSON text in strData.
        /// </summary>
        private static string Push(string interfaceNo, object data)
        {
            // strData is serialised separately, so it travels as a JSON string inside JSON and the
            // messager must parse it a second time.
            return JsonConvert.SerializeObject(new { nInterfaceNo = interfaceNo, strData = JsonConvert.SerializeObject(data) });
        }

        /// <summary>
        /// Subscribes a handler that appends under a lock, because events may be raised on the
        /// cache timer's thread while the test reads.
        /// </summary>
        private static List<T> Capture<TEvent, T>() where TEvent : CompositePresentationEvent<T>, new()
        {
            List<T> list = new List<T>();
            ServiceProvider.GetEvent<TEvent>().Subscribe(p => { lock (list) list.Add(p); });
            return list;
        }

        /// <summary>
        /// Returns a copy taken under the lock, so LINQ over the result cannot clash with a
        /// concurrent append.
        /// </summary>
        private static List<T> Snapshot<T>(List<T> list)
        {
            lock (list)
            {
                return list.ToList();
            }
        }

        /// <summary>
        /// Polls every 20 ms for up to 5 seconds, then asserts once more, so a timeout fails with
        /// the final state.
        /// </summary>
        private static void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Each notice event carries a list, so the lists are flattened and a notice matches when
        /// its Title contains the text.
        /// </summary>
        private static bool HasNotice(List<List<Notice>> notices, string text)
        {
            return Snapshot(notices).SelectMany(p => p).Any(p => p.Title.Contains(text));
        }

        [Fact]
        public void Init_RegistersCallbacksOnce_OnErrorMarksMarketDisconnected_DisconnectedServerDropsMessages()
        {
            // Keeps the delegate registered by the fixture's Init. A second Init must leave that
            // same delegate in place.
            ReceiveDataCallback callback = GlobalCache.ReceiveData;
            SipMessager.Init();
            Assert.NotNull(callback);
            Assert.Same(callback, GlobalCache.ReceiveData);

            // An error code of 0 leaves the market connected, while the non-zero code on the next
            // call marks it disconnected.
            GlobalCache.ErrorMsg(IntPtr.Zero, 0, 1, 0);
            Assert.True(GlobalCache.MdApi.IsConnected);
            GlobalCache.ErrorMsg(IntPtr.Zero, 10054, 1, 0);
            Assert.False(GlobalCache.MdApi.IsConnected);
            // Restores the connection for the tests that follow.
            GlobalCache.MdApi.IsConnected = true;

            List<TradingMessage> messages = Capture<TradingMessageEvent, TradingMessage>();
            // While the server flag is false, incoming messages are dropped. The finally block
            // restores the flag even if sending throws.
            ServerManager.IsMarketServerConnected = false;
            try
            {
                SendText(0, 1, Push("7-1", new { strFundid = "F27", strContent = "dropped" }));
            }
            finally
            {
                ServerManager.IsMarketServerConnected = true;
            }
            SendText(0, 1, Push("7-1", new { strFundid = "F27", strContent = "kept" }));
            // Only the message sent after the flag came back is published.
            Assert.Equal(new[] { "kept" }, Snapshot(messages).Select(p => p.Content));
        }

        [Fact]
        public void MarketData_EachKindIsConvertedWithItsDigitsAndPublished()
        {
            List<StockKData> kdata = Capture<StockKDataChangedEvent, StockKData>();
            List<MarketRealData> quotes = Capture<MarketDataChangedEvent, MarketRealData>();
            List<StockStepTrade> steps = Capture<StockStepTradeEvent, StockStepTrade>();
            List<StockIndexData> indexes = Capture<StockIndexDataChangedEvent, StockIndexData>();
            List<OptionMarketData> options = Capture<OptionMarketDataChangedEvent, OptionMarketData>();

            // K-line prices carry three implied digits: nClose 10500 becomes 10.5, and nTime 1030
            // becomes 10:30 on the given date.
            SendStruct(1, 7, new Stock_KData() { nDate = 20261214, nTime = 1030, nOpen = 10000, nClose = 10500, iVolume = 500 }, "600000", "浦发银行");
            StockKData bar = Assert.Single(Snapshot(kdata));
            Assert.Equal(("SH", "600000", "浦发银行", 10.5m, new DateTime(2026, 12, 14, 10, 30, 0)), (bar.Market, bar.StockCode, bar.StockName, bar.NClose, bar.Time));

            // level 1 (SH service 9): stock prices in 2 digits, volumes in lots; the quote is held
            SendStruct(1, 9, new Stock_MarketDataL1()
            {
                nMarketId = 1, szCode = "600000", nMatch = 1050, iVolume = 12300,
                nAskPrice = new[] { 1051, 0, 0, 0, 0 }, nAskVol = new long[] { 200, 0, 0, 0, 0 }, nBidPrice = new int[5], nBidVol = new long[5]
            }, "600000", "浦发银行");
            // level 2 (service 4): a SZ fund, 3 digits
            SendStruct(2, 4, new Stock_MarketDataL2()
            {
                nMarketId = 2, szCode = "159915", nMatch = 2345, iVolume = 1000,
                nAskPrice = new int[10], nAskVol = new long[10], nBidPrice = new int[10], nBidVol = new long[10]
            }, "159915", "创业板ETF");
            SendStruct(3, 1, new Futures_MarketData() { nMarketId = 3, szCode = "IF2612", nMatch = 398620, iVolume = 7 }, "IF2612", "沪深300");
            SendStruct(9, 1, new PomdPacket() { MarketData = new HK_MarketData() { nMarketId = 9, szCode = "00700", nMatch = 512500, iVolume = 300 } }, "00700", "腾讯控股");
            List<MarketRealData> got = Snapshot(quotes);
            Assert.Equal(4, got.Count);
            // SH stock level 1 uses two price digits and volumes in lots: 1050 → 10.50, 12300 →
            // 123, ask 1051 → 10.51 and 200 → 2. MarketID comes through as the string "1".
            Assert.Equal(("1", "SH", 10.50m, 123m, 10.51m, 2m), (got[0].MarketID, got[0].Market, got[0].NDealPrice, got[0].IVolume, got[0].SellPrices[0], got[0].SellVolumes[0]));
            // An SZ fund uses three digits, so 2345 → 2.345, and 1000 shares → 10 lots.
            Assert.Equal(("SZ", 2.345m, 10m), (got[1].Market, got[1].NDealPrice, got[1].IVolume));
            // Futures use two digits: 398620 → 3986.20.
            Assert.Equal(("3", "IF2612", 3986.20m), (got[2].MarketID, got[2].StockCode, got[2].NDealPrice));
            // Hong Kong quotes use three digits (512500 → 512.500), and the volume of 300 is not
            // divided.
            Assert.Equal(("9", 512.500m, 300m), (got[3].MarketID, got[3].NDealPrice, got[3].IVolume));
            // The level-1 quote is also held by MarketManager and can be fetched again by market
            // and code.
            MarketRealData held = Assert.Single(MarketManager.GetMarketData(new List<StockInfoItem>() { new StockInfoItem() { MarketID = 1, StockCode = "600000" } }));
            Assert.Equal(10.50m, held.NDealPrice);

            // step trades: 3 digits; a SZ cancel record has no price and is dropped
            SendStruct(1, 1, new SH_StockStepTrade() { nTradeTime = 93000120, nTradePrice = 10520, iTradeQty = 300 }, "600000");
            // Exec type '4' marks an SZ cancel record with no trade price. It is dropped, so only
            // the SH step trade is published.
            SendStruct(2, 1, new SZ_StockStepTrade() { nTradeTime = 93001000, nTradePrice = 5000, iTradeQty = 100, chExecType = (byte)'4' }, "000001");
            StockStepTrade step = Assert.Single(Snapshot(steps));
            // nTradeTime 93000120 is read as 09:30:00.120 on today's date, and 10520 with three
            // digits gives 10.52.
            Assert.Equal(("1", "SH", "600000", 10.52m, DateTime.Today.Add(new TimeSpan(0, 9, 30, 0, 120))), (step.MarketID, step.Market, step.StockCode, step.Price, step.Time));

            SendStruct(1, 0, new Stock_IndexData() { nLast = 3456789 }, "000001", "上证指数");
            SendStruct(8, 1, new SHOP_MarketData() { nClose = 1234, nSettle = 1240 }, "10007001");
            // Index values use three digits (3456789 → 3456.789); option prices use four (1234 →
            // 0.1234, 1240 → 0.124).
            Assert.Equal(("SH", "上证指数", 3456.789m), Snapshot(indexes).Select(p => (p.Market, p.StockName, p.NLast)).Single());
            Assert.Equal(("10007001", 0.1234m, 0.124m), Snapshot(options).Select(p => (p.SecurityID, p.ClosePrice, p.SettlePrice)).Single());
        }

        [Fact]
        public void TradePush_OrdersDealsAndCancels()
        {
            List<StockDeal> reports = Capture<StrategyDealReportEvent, StockDeal>();
            List<StockOrder> errors = Capture<StockOrderErrorEvent, StockOrder>();
            List<StockLog> logs = Capture<StockLogEvent, StockLog>();
            List<List<Notice>> notices = Capture<NoticesAddedEvent, List<Notice>>();

            // an accepted order is kept, so the refused cancel of it gets its code, name and strategy
            SendText(0, 1, Push("1", new { nCounterType = 1, strFundid = "F29", nStrategyno = 3, nTradeno = 4, nOrdersno = 2901, strOrderid = "O2901", strMarket = "SH", strStkcode = "600000", strStkname = "浦发银行" }));
            // A cancel error for order 2901 carries only the order number. The stock name, code
            // and strategy come from the accepted order push kept just before.
            SendText(0, 1, Push("5", new { nCounterType = 1, strFundid = "F29", nOrdersno = 2901, nErrno = -1, strErrmsg = "已成交", strOrdertime = "2026-12-14 10:00:00" }));
            StockOrder cancel = Assert.Single(Snapshot(errors));
            Assert.Equal(("浦发银行", "600000", 3, 4), (cancel.StockName, cancel.StockCode, cancel.StrategyNo, cancel.TradeNo));
            Assert.True(HasNotice(notices, "浦发银行撤单失败：已成交"));

            // a refused order of another fund: log with the fund prefix, error event, notice
            SendText(0, 1, Push("1", new { nCounterType = 1, strFundid = "F29", nErrno = 1, strErrmsg = "资金不足", strStkname = "平安银行", strBsflag = "B", strCredittype = "1", nOrderqty = 100, nOrderprice = 11.2 }));
            StockLog log = Assert.Single(Snapshot(logs));
            // F29 is not the logged-in fund F0, so the log is prefixed with the fund. Flag "B"
            // with credit type "1" gives the side text, and the price is printed with three
            // decimals.
            Assert.Equal("资金账号F29，平安银行融资买入失败：资金不足，委托数量：100，委托价格：11.200", log.Content);
            Assert.True(log.IsError);
            // The refused order also raises a second error event.
            Assert.Equal(2, Snapshot(errors).Count);

            // deals: strategy deals are reported (as a copy), others (TradeNo < 0) are not
            SendText(0, 1, Push("3", new { nCounterType = 1, strFundid = "F29", nStrategyno = 3, nTradeno = 4, strOrderid = "O2901", strDealid = "D1", nDealqty = 100, nDealprice = 10.5 }));
            // A deal with TradeNo −1 is not a strategy deal and is not reported.
            SendText(0, 1, Push("3", new { nCounterType = 1, strFundid = "F29", nTradeno = -1, strOrderid = "O2902", strDealid = "D2" }));
            StockDeal report = Assert.Single(Snapshot(reports));
            Assert.Equal(("D1", 100, 10.5m), (report.DealID, report.DealQuantity, report.DealPrice));
        }

        [Fact]
        public void TradePush_MarginOrderList_ReleasesTheBatchWhenAllAreNumbered()
        {
            List<CacheResult<StockOrder>> batches = Capture<StrategyOrdersAddedEvent, CacheResult<StockOrder>>();
            // Builds a service-1 order-list push for batch B29 holding two orders. The second
            // order's number and the list's error code are parameters.
            string List(int ordersno2, int errno = 0) => JsonConvert.SerializeObject(new
            {
                nInterfaceNo = "2", nCounterType = "3", strBatchno = "B29", nErrno = errno,
                strData = JsonConvert.SerializeObject(new[]
                {
                    new { strFundid = "F29M", nStrategyno = 5, nTradeno = 1, strInOrdersno = "1", nOrdersno = 501 },
                    new { strFundid = "F29M", nStrategyno = 5, nTradeno = 1, strInOrdersno = "2", nOrdersno = ordersno2 }
                })
            });

            // An order number of 0 counts as not yet numbered, so the batch stays pending with one
            // order missing.
            SendText(0, 1, List(0));    // one order not numbered yet: the batch stays
            Assert.Equal(1, TradeHelper.GetMarginNoOrderCount("B29"));
            Assert.True(TradeHelper.HasMarginOrder("F29M", "1"));
            // Once both orders have numbers, the batch and its kept orders are released.
            SendText(0, 1, List(502));  // all numbered and counted: the batch is released
            Assert.Equal(0, TradeHelper.GetMarginNoOrderCount("B29"));
            Assert.False(TradeHelper.HasMarginOrder("F29M", "1"));
            // After a list with a non-zero error code, the count for the batch reads 1 again.
            SendText(0, 1, List(502, 1));  // a failed list still counts
            Assert.Equal(1, TradeHelper.GetMarginNoOrderCount("B29"));

            // Waits until the cache timer has published three orders for F29M across its batches.
            // Sorted, they are 501, 501 and 502, so 501 comes out twice.
            WaitFor(() => Snapshot(batches).Where(p => p.FundID == "F29M").Sum(p => p.List.Count) == 3);
            Assert.Equal(new[] { 501, 501, 502 }, Snapshot(batches).Where(p => p.FundID == "F29M").SelectMany(p => p.List).Select(p => p.Ordersno).OrderBy(p => p));
        }

        [Fact]
        public void TradePush_MessagesReportsRecordsRiskNoticesSignalsApprovals()
        {
            List<TradingMessage> messages = Capture<TradingMessageEvent, TradingMessage>();
            List<TodayVolumeMessage> volumes = Capture<TodayVolumeMessageEvent, TodayVolumeMessage>();
            List<DynamicReport> procReports = Capture<ProcDynamicReportEvent, DynamicReport>();
            List<WapOrderReport> etfReports = Capture<ETFOrderReportEvent, WapOrderReport>();
            List<FixedFinanceRecord> fixedRecords = Capture<FixedFinanceRecordAddedEvent, FixedFinanceRecord>();
            List<FixedFinanceRecord> basketRecords = Capture<AutoETFTradeRecordAddedEvent, FixedFinanceRecord>();
            List<ETFMarketItem> etfMarkets = Capture<ETFArbitrageMarketEvent, ETFMarketItem>();
            List<RiskParameter> risks = Capture<RiskParameterChangedEvent, RiskParameter>();
            List<TradeSignalParam> signals = Capture<TradeSignalEvent, TradeSignalParam>();
            List<StrategyApproveParam> approvals = Capture<StrategyApproveEvent, StrategyApproveParam>();
            List<List<Notice>> notices = Capture<NoticesAddedEvent, List<Notice>>();

            SendText(0, 1, Push("7-1", new { strFundid = "F29", strContent = "系统将于15:30清算" }));
            SendText(0, 1, Push("7-2", new { strStkcode = "600000", nVolume = 123400 }));
            Assert.Equal("系统将于15:30清算", Snapshot(messages).Last().Content);
            // The volume from nVolume is published unchanged as 123400.
            Assert.Equal(("600000", 123400m), Snapshot(volumes).Select(p => (p.StockCode, p.Volume)).Single());

            // strategy type from the escaped strStrategyType; ETF fields force ETF
            SendText(0, 1, Push("101", new { nCounterType = 1, strStrategyType = "Procedural", nStrategyno = 21, strStatus = "运行中" }));
            SendText(0, 1, Push("201", new { nCounterType = 1, strStrategyType = "Custom", strStkCode0 = "510300", strStatus = "已报" }));
            Assert.Equal((21, "运行中"), Snapshot(procReports).Select(p => (p.StrategyNo, p.Status)).Single());
            Assert.Equal("510300", Assert.Single(Snapshot(etfReports)).StockCode);

            // 203: the strategy's record, plus basket progress for strategy 10035 (nStrategyno last)
            SendText(0, 1, Push("203", new { nCounterType = 1, strStrategyType = "FixedIncome", strContent = "逆回购", strProgress = "3/10", nStrategyno = 10035 }));
            // An ETF-type 203 publishes a market item whose premium rate is taken from the nested
            // object.
            SendText(0, 1, Push("203", new { nCounterType = 1, strStrategyType = "ETF", strStkCode0 = "510050", objPremiumInfo = new { nPremiumRate = 0.0012 }, nStrategyno = 1 }));
            Assert.Equal((10035, "逆回购"), Snapshot(fixedRecords).Select(p => (p.StrategyNo, p.Content)).Single());
            // Strategy number 10035 also yields a basket record carrying the progress text "3/10".
            Assert.Equal("3/10", Assert.Single(Snapshot(basketRecords)).Content);
            Assert.Equal(("510050", 0.0012m), Snapshot(etfMarkets).Select(p => (p.StockCode, p.PremiumRate)).Single());

            SendText(0, 1, Push("9669", new { nStatus = 1, nRiskType = 0, strModuleName = "篮子交易" }));
            SendText(0, 1, Push("9669", new { nStatus = 0, nRiskType = 1, strStrategyName = "网格" }));
            // Both risk pushes are published as parameter changes.
            Assert.Equal(2, Snapshot(risks).Count);
            Assert.True(HasNotice(notices, "模块：篮子交易风控参数已改变"));
            // Only the first, with status 1 and a module name, raises a notice; the second, with
            // status 0 and risk type 1, raises none.
            Assert.False(HasNotice(notices, "网格"));

            // MessageType 4/5/6: the latest notice; signals only with a basket; approvals
            SendText(0, 1, "{\"MessageType\":\"4\",\"Notices\":[{\"Title\":\"旧公告\",\"CreatedOn\":\"2026-12-13 09:00:00\"},{\"Title\":\"新公告\",\"CreatedOn\":\"2026-12-14 09:00:00\"}]}");
            // A signal with an empty basket list is not published; the next one, with one basket
            // entry, is.
            SendText(0, 1, "{\"MessageType\":\"5\",\"BasketInfos\":[]}");
            SendText(0, 1, "{\"MessageType\":\"5\",\"BasketInfos\":[{\"StockCode\":\"510300\",\"Quantity\":900000}]}");
            SendText(0, 1, "{\"MessageType\":\"6\",\"StrategyNo\":8,\"Remark\":\"待审批\"}");
            Assert.True(HasNotice(notices, "新公告"));
            // Of several notices only the one with the latest CreatedOn is announced.
            Assert.False(HasNotice(notices, "旧公告"));
            Assert.Equal(900000, Assert.Single(Assert.Single(Snapshot(signals)).BasketInfos).Quantity);
            Assert.Equal((8, "待审批"), Snapshot(approvals).Select(p => (p.StrategyNo, p.Remark)).Single());
        }

        [Fact]
        public void AlgorithmicPush_JsonAndKeyValueForms()
        {
            List<DynamicReport> sequence = Capture<SequenceDynamicReportEvent, DynamicReport>();
            List<DynamicReport> quote = Capture<QuoteDynamicReportEvent, DynamicReport>();
            List<WapOrderReport> procOrders = Capture<ProcOrderReportEvent, WapOrderReport>();
            List<ProceduralRecord> procRecords = Capture<ProcRecordAddedEvent, ProceduralRecord>();

            // Service 2 accepts JSON; the next pushes use the semicolon-separated key=value form
            // for the same fields.
            SendText(0, 2, "{\"strategytype\":\"Sequence\",\"nInterfaceNo\":\"101\",\"nStrategyno\":31,\"strStatus\":\"补仓\"}");
            // A Quote push with interface 203 produces no quote report: only 101 is reported on
            // that event.
            SendText(0, 2, "{\"strategytype\":\"Quote\",\"nInterfaceNo\":\"203\",\"nStrategyno\":32}");
            SendText(0, 2, "strategytype=Quote;nInterfaceNo=101;nStrategyno=33;strStatus=报价中");
            SendText(0, 2, "strategytype=Procedural;nInterfaceNo=101;nStrategyno=34;strStkcode=600000;strStatus=已撤");
            SendText(0, 2, "strategytype=Procedural;nInterfaceNo=203;nStrategyno=35;strContent=调用下单");
            Assert.Equal((31, "补仓"), Snapshot(sequence).Select(p => (p.StrategyNo, p.Status)).Single());
            Assert.Equal((33, "报价中"), Snapshot(quote).Select(p => (p.StrategyNo, p.Status)).Single());
            Assert.Equal(("600000", "已撤"), Snapshot(procOrders).Select(p => (p.StockCode, p.Status)).Single());
            Assert.Equal((35, "调用下单"), Snapshot(procRecords).Select(p => (p.StrategyNo, p.Content)).Single());
        }

        [Fact]
        public void CacheTimer_FlushesBatchesAsEventsAndNotices_MatchesOrdersWithDeals()
        {
            List<CacheResult<StockOrder>> orderBatches = Capture<StrategyOrdersAddedEvent, CacheResult<StockOrder>>();
            List<CacheResult<StockDeal>> dealBatches = Capture<StrategyDealsAddedEvent, CacheResult<StockDeal>>();
            List<CacheResult<OptionOrder>> optionOrderBatches = Capture<OptionOrdersAddedEvent, CacheResult<OptionOrder>>();
            List<CacheResult<OptionDeal>> optionDealBatches = Capture<OptionDealsAddedEvent, CacheResult<OptionDeal>>();
            List<List<Notice>> notices = Capture<NoticesAddedEvent, List<Notice>>();
            // The finally block turns the alert tone back off for the other tests.
            CustomSetting.DealAlertTone = true;  // the tone must not keep the option batches from flushing
            try
            {
                // Published locally, this order joins the F31 batch but gets no notice.
                ServiceProvider.GetEvent<StrategyOrderAddedEvent>().Publish(new StockOrder() { FundID = "F31", StrategyNo = 1, TradeNo = 1, StockName = "本地单" });
                SendText(0, 1, Push("1", new { nCounterType = 1, strFundid = "F31", nStrategyno = 1, nTradeno = 1, nOrdersno = 3101, strOrderid = "O3101", strStkname = "万科A", strBsflag = "S", nOrderqty = 200, nOrderprice = 20 }));
                SendText(0, 1, Push("3", new { nCounterType = 1, strFundid = "F31", nStrategyno = 1, nTradeno = 1, strOrderid = "O3101", strDealid = "D3101", strStkname = "万科A", nDealqty = 200, nDealprice = 20 }));
                // a deal that arrives before its order is matched when the order comes
                SendText(0, 1, Push("3", new { nCounterType = 1, strFundid = "F31", nStrategyno = 1, nTradeno = 1, strOrderid = "O3102", strDealid = "D3102", strStkname = "万科A", nDealqty = 100, nDealprice = 19 }));
                // This order arrives after its deal, and the deal's 100 at 19 must be applied to
                // it.
                SendText(0, 1, Push("1", new { nCounterType = 1, strFundid = "F31", nStrategyno = 1, nTradeno = 1, nOrdersno = 3102, strOrderid = "O3102", strStkname = "万科A", nOrderqty = 100, nOrderprice = 19 }));
                // Counter type 2 routes the order into the option batches instead of the stock
                // ones.
                SendText(0, 1, Push("1", new { nCounterType = 2, strFundid = "F31", nStrategyno = 2, nTradeno = 1, strOrderid = "P1", strOptname = "50ETF购12月3000", strStockbusiness = "404", nOrderqty = 10, nOrderprice = 0.1234 }));
                SendText(0, 1, Push("3", new { nCounterType = 2, strFundid = "F31", nStrategyno = 2, nTradeno = 1, strOrderid = "P1", strDealid = "PD1", strOptname = "50ETF购12月3000", nDealqty = 10, nDealprice = 0.1234 }));

                // Collects every F31 order across the flushed batches.
                Func<List<StockOrder>> orders = () => Snapshot(orderBatches).Where(p => p.FundID == "F31").SelectMany(p => p.List).ToList();
                // Three orders are expected (the local one, O3101 and O3102), and O3101 must
                // already show its 200 dealt.
                WaitFor(() => orders().Count == 3 && orders().Single(p => p.OrderID == "O3101").DealQuantity == 200);
                Assert.Equal((100, 19m), orders().Where(p => p.OrderID == "O3102").Select(p => (p.DealQuantity, p.DealPrice)).Single());
                WaitFor(() => Snapshot(dealBatches).Where(p => p.FundID == "F31").Sum(p => p.List.Count) == 2);
                WaitFor(() => Snapshot(optionOrderBatches).Any(p => p.FundID == "F31") && Snapshot(optionDealBatches).Any(p => p.FundID == "F31"));
                Assert.True(HasNotice(notices, "万科A卖出，委托数量：200，委托价格：20.000"));
                Assert.True(HasNotice(notices, "万科A成交，成交数量：100"));
                Assert.True(HasNotice(notices, "50ETF购12月3000备兑开仓（备兑），委托数量：10"));
                Assert.True(HasNotice(notices, "50ETF购12月3000成交"));
                // The locally published order appears in the batch but never in a notice.
                Assert.False(HasNotice(notices, "本地单"));  // raised locally: batched, not announced
            }
            finally
            {
                CustomSetting.DealAlertTone = false;
            }
        }

        [Fact]
        public void FuturesMessage_HeadAndBodyAreReadWithoutError()
        {
            Func<string> log = () => File.Exists(LogHelper.LogFile) ? File.ReadAllText(LogHelper.LogFile) : "";
            string before = log();
            // Lays out a message head followed directly by an 8-byte body, with nBodyLength
            // matching that 8.
            int headSize = Marshal.SizeOf<CThostFtdcMessageHead>();
            IntPtr data = Marshal.AllocHGlobal(headSize + 8);
            try
            {
                Marshal.StructureToPtr(new CThostFtdcMessageHead() { nMsgType = 1, nBodyLength = 8 }, data, false);
                Marshal.WriteInt64(data + headSize, 42);
                // Service 3 marks the buffer as a futures message, and the length covers head and
                // body.
                GlobalCache.ReceiveData(IntPtr.Zero, 20261214, 0, "", "", 3, data, headSize + 8);
            }
            finally
            {
                Marshal.FreeHGlobal(data);
            }
            // An unchanged log means reading the body raised no error.
            Assert.Equal(before, log());  // nothing logged: the body pointer is right on 64-bit
        }

        [Fact]
        public void OptionMessage_Market10_JoinsTheOptionBatchesOrRaisesANotice()
        {
            List<CacheResult<OptionOrder>> batches = Capture<OptionOrdersAddedEvent, CacheResult<OptionOrder>>();
            List<List<Notice>> notices = Capture<NoticesAddedEvent, List<Notice>>();
            // A market-10 message with only its four-character prefix and no body must be handled
            // without publishing anything.
            SendText(10, 1, "0001");
            // The JSON follows the four-character prefix. The option code and name are taken from
            // the callback's code and name arguments.
            SendText(10, 1, "0001" + JsonConvert.SerializeObject(new { nInterfaceNo = "1", strFundid = "F33", nStrategyno = 1, nTradeno = 2, strOrderid = "Q1", strStockbusiness = "400", nOrderqty = 5 }), "10007002", "50ETF沽12月2900");
            // A refused option order raises a notice with the fund prefix at once, without waiting
            // for the timer.
            SendText(10, 1, "0001" + JsonConvert.SerializeObject(new { nInterfaceNo = "1", strFundid = "F33", nErrno = 1, strErrmsg = "保证金不足", strStockbusiness = "402" }), "10007003", "50ETF购12月3100");
            Assert.True(HasNotice(notices, "资金账号F33，50ETF购12月3100卖出开仓失败：保证金不足"));
            WaitFor(() => Snapshot(batches).Any(p => p.FundID == "F33"));
            OptionOrder order = Snapshot(batches).Where(p => p.FundID == "F33").SelectMany(p => p.List).Single();
            Assert.Equal(("10007002", "50ETF沽12月2900", 2), (order.OptionCode, order.OptionName, order.TradeNo));
        }

        [Fact]
        public void DebugMode_CopiesTextMessagesToTheDebugView()
        {
            List<DebugInfoItem> items = Capture<DebugMessageAddedEvent, DebugInfoItem>();
            string message = Push("7-2", new { strStkcode = "600036", nVolume = 1 });
            // Sent before debug mode is on, so this copy must not appear in the debug view.
            SendText(0, 1, message);
            LogHelper.IsDebug = true;
            try
            {
                SendText(0, 1, message);
                SendText(0, 2, "strategytype=Quote;nInterfaceNo=0");
                // Struct messages are not copied even in debug mode; only the two text messages
                // are.
                SendStruct(1, 0, new Stock_IndexData(), "000001");
            }
            finally
            {
                LogHelper.IsDebug = false;
            }
            Assert.Equal(new[] { message, "strategytype=Quote;nInterfaceNo=0" }, Snapshot(items).Select(p => p.Content));
        }
    }
}
