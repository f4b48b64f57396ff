/*
 * Runs the trading manager's WM login path end to end against a simulated gateway held by the
 * shared fixture. It covers login, fund, position, order and trade queries, placing and cancelling
 * orders, new-stock subscription, reverse repo, after-hours and ETF trades, bank transfers and
 * reconnecting. All tests share one fixture through the "EvdeRo" collection, so they never run in
 * parallel, and orders or cash moved by one test are still there for the next. For that reason
 * each test compares before/after snapshots or picks a price/quantity pair no other test uses. Two
 * tests skip the gateway and call AGWMessageTransfer directly on hand-built responses to check how
 * it maps codes and quantities.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Quant.Common;
using Quant.Common.Models;
using Quant.EvdeRo;
using Quant.Services;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The gateway jobs through NORTAVELManager for login type WM (AGW gateway, AGWMessageTransfer).
    /// Every test leaves the gateway's state usable by the others and asserts changes, not totals.
    /// </summary>
    [Collection("EvdeRo")]
    public class GatewayWmTests
    {
        /// <summary>
        /// The fixture xUnit injects: one instance for the whole collection, giving access to the
        /// simulated servers and to the Orders, Trades, Logs and FundRefreshes the manager has
        /// pushed.
        /// </summary>
        private readonly GatewayFixture _gw;

        /// <summary>
        /// xUnit builds a new test object for every test but always passes the same fixture, so
        /// nothing stored here survives between tests except through the fixture.
        /// </summary>
        public GatewayWmTests(GatewayFixture gw)
        {
            _gw = gw;
        }

        /// <summary>
        /// Maps each tuple to an OrderStockMessage in the given order, storing the side as the
        /// enum's int value. An empty argument list yields an empty collection.
        /// </summary>
        internal static ObservableCollection<OrderStockMessage> Lots(params (string Code, string Name, int Market, TradeSideEnum Side, decimal Price, int Quantity)[] lots)
        {
            return new ObservableCollection<OrderStockMessage>(lots.Select(p => new OrderStockMessage
            {
                StockCode = p.Code,
                StockName = p.Name,
                MarketID = p.Market,
                TradeSide = (int)p.Side,
                Price = p.Price,
                OrderQuantity = p.Quantity
            }));
        }

        /// <summary>
        /// Single throws if no order or more than one order matches. That is why every test uses
        /// its own price/quantity pair for a code, for example 10.00/400, 10.05/200 and 10.10/300
        /// for the same buy.
        /// </summary>
        internal static StockOrderItem FindOrder(string code, decimal price, int quantity)
        {
            return NORTAVELManager.OrderQuery().Single(p => p.StockCode == code && p.OrderPrice == price && p.OrderQuantity == quantity);
        }

        [Fact]
        public void LogIn_TakesMarketAccountsFromTheLoginReply()
        {
            // Returns a result object and, through the out parameter, the account the login reply
            // produced.
            var result = _gw.TryLogIn(LoginTypeEnum.WM, GatewayFixture.FundId, GatewayFixture.Secret, out var account);

            Assert.True(result.IsSuccess, result.Error);
            // The login must also install the returned account as the current one in
            // AccountManager.
            Assert.Same(account, AccountManager.Account);
            // The secret is kept only in the form StockApi.StockEncode gives it, so the comparison
            // encodes the expected value the same way.
            Assert.Equal(StockApi.StockEncode(GatewayFixture.Secret), account.EncodedSecret);
            Assert.Equal("C880001", account.CustID);
            Assert.Equal("A880001001", account.DefaultSHAccount);
            Assert.Equal("0880001001", account.DefaultSZAccount);
            // Assert.Equal on sequences checks order, so the accounts must come back as SH then
            // SZ.
            Assert.Equal(new[] { "SH", "SZ" }, account.MarketAccounts.Select(p => p.Market));
        }

        [Fact]
        public void WrongPassword_GivesTheGatewaysError()
        {
            // The result must carry the gateway's own message text unchanged, not a generic
            // failure.
            var wrong = _gw.TryLogIn(LoginTypeEnum.WM, GatewayFixture.FundId, "000000", out _);

            Assert.False(wrong.IsSuccess);
            Assert.Equal("密码错误", wrong.Error);
        }

        [Fact]
        public void FundQuery_OpenBuyHoldsBackAvailableCashOnly()
        {
            _gw.LogIn(LoginTypeEnum.WM);
            // Snapshot before the order, so the check below holds whatever earlier tests left in
            // the account.
            var before = NORTAVELManager.FundQuery();

            // 9.00 is below the current price of 10.00, so the buy stays open.
            Assert.True(NORTAVELManager.OrderStock(Lots(("600000", "浦发银行", 1, TradeSideEnum.Buy, 9.00m, 100))).IsSuccess);
            var after = NORTAVELManager.FundQuery();

            Assert.Equal(0, after.Code);
            Assert.Equal(GatewayFixture.FundId, after.FundID);
            // An open buy reserves 9.00 × 100 = 900 from AvailableT0 while LeavesValue stays put.
            Assert.Equal(before.LeavesValue, after.LeavesValue);
            Assert.Equal(before.AvailableT0 - 900m, after.AvailableT0);
        }

        [Fact]
        public void PositionQuery_GathersAllPagesSortedByCode()
        {
            _gw.LogIn(LoginTypeEnum.WM);

            // The manager must keep requesting pages until all holdings are in: 134 = 100 on the
            // first page + 34 on the second.
            var items = NORTAVELManager.StockPositionQuery();

            // 134 holdings come back in two pages of 100.
            Assert.Equal(134, items.Count);
            // The codes are compared with a sorted copy of themselves, so any holding out of
            // order, such as one from the second page placed before the first, fails.
            Assert.Equal(items.Select(p => p.StockCode).OrderBy(p => p), items.Select(p => p.StockCode));
            var vanke = items.Single(p => p.StockCode == "000002");
            Assert.Equal("万科A", vanke.StockName);
            // An SZ holding is attributed to the default SZ account from the login reply, and its
            // MarketID is 2.
            Assert.Equal("0880001001", vanke.AccountID);
            Assert.Equal(2, vanke.MarketID);
            Assert.Equal(2000, vanke.Quantity);
            Assert.Equal(15.2m, vanke.CostPrice);
        }

        [Fact]
        public void OrderQuery_ShowsAFilledOrder()
        {
            _gw.LogIn(LoginTypeEnum.WM);
            // Buying at the current price of 10.00 fills at once, so the order shows as fully
            // matched.
            Assert.True(NORTAVELManager.OrderStock(Lots(("600000", "浦发银行", 1, TradeSideEnum.Buy, 10.00m, 400))).IsSuccess);

            var order = FindOrder("600000", 10.00m, 400);

            Assert.Equal(OrderStatus.AllMatched, order.OrderStatus);
            Assert.Equal("浦发银行", order.StockName);
            Assert.Equal("普通买入", order.TradeSideText);
            Assert.Equal("A880001001", order.AccountID);
            Assert.Equal(400, order.CumQuantity);
            Assert.Equal(10.00m, order.ExecPrice);
            Assert.False(order.CancelFlag);
        }

        [Fact]
        public void TradeQuery_ShowsTheFill()
        {
            _gw.LogIn(LoginTypeEnum.WM);
            Assert.True(NORTAVELManager.OrderStock(Lots(("600000", "浦发银行", 1, TradeSideEnum.Buy, 10.05m, 200))).IsSuccess);
            var order = FindOrder("600000", 10.05m, 200);

            // A trade is linked to its order through OrderNo == order.ID.
            var trade = NORTAVELManager.TradeQuery().Single(p => p.OrderNo == order.ID);

            Assert.Equal(MatchType.Normal, trade.MatchType);
            Assert.Equal("普通成交", trade.MatchTypeText);
            Assert.Equal(200m, trade.LastQuantity);
            Assert.Equal(10.05m, trade.LastPrice);
            // TradeValue = 200 × 10.05 = 2010.
            Assert.Equal(2010m, trade.TradeValue);
            Assert.Equal("浦发银行", trade.StockName);
        }

        [Fact]
        public void OrderStock_PushesBecomeOrderAndTradeEventsAndStockLogs()
        {
            _gw.LogIn(LoginTypeEnum.WM);

            // Two lots in one call: the buy above the current price fills, the sell at 16.00 stays
            // open.
            var result = NORTAVELManager.OrderStock(Lots(
                ("600000", "浦发银行", 1, TradeSideEnum.Buy, 10.10m, 300),
                ("000002", "万科A", 2, TradeSideEnum.Sell, 16.00m, 100)));

            Assert.True(result.IsSuccess, result.Error);
            // Pushes arrive asynchronously, so this polls until the fill shows up. The assertions
            // below depend on it having arrived.
            GatewayFixture.WaitFor(() => _gw.Orders.Any(p => p.StockCode == "600000" && p.Price == 10.10m && p.OrderStatus == OrderStatus.AllMatched));
            var open = _gw.Orders.Single(p => p.StockCode == "000002" && p.Price == 16.00m);
            Assert.Equal(OrderStatus.Reported, open.OrderStatus);
            Assert.Equal("普通卖出", open.TradeSideText);
            // The same order is pushed again on each status change, so Last takes its final,
            // filled state.
            var filled = _gw.Orders.Last(p => p.StockCode == "600000" && p.Price == 10.10m);
            // The pushed order carries OrderNo as a string, so the trade's number is converted
            // before comparing.
            var trade = _gw.Trades.Single(p => p.OrderNo.ToString() == filled.OrderNo);
            Assert.Equal(300, trade.LastQuantity);
            Assert.Equal(10.10m, trade.LastPrice);
            // TotalValueTrade = 300 × 10.10 = 3030.
            Assert.Equal(3030m, trade.TotalValueTrade);
            Assert.Equal(GatewayFixture.FundId, trade.FundID);
            // The log prints the price as 10.1: the trailing zero of 10.10 is not kept.
            GatewayFixture.WaitFor(() => _gw.Logs.Any(p => p.Content == "浦发银行普通成交，成交股数：300，成交价格：10.1"));
        }

        [Fact]
        public void Cancel_OpenOrderOnlyOnce()
        {
            _gw.LogIn(LoginTypeEnum.WM);
            Assert.True(NORTAVELManager.OrderStock(Lots(("000002", "万科A", 2, TradeSideEnum.Sell, 17.00m, 200))).IsSuccess);
            var order = FindOrder("000002", 17.00m, 200);

            var cancel = NORTAVELManager.DoCancel(order);
            // A second cancel of the same order must be refused rather than sent on as a new
            // cancel.
            var again = NORTAVELManager.DoCancel(order);

            Assert.True(cancel.IsSuccess, cancel.Error);
            var cancelled = FindOrder("000002", 17.00m, 200);
            Assert.True(cancelled.CancelFlag);
            Assert.Equal(OrderStatus.Cancelled, cancelled.OrderStatus);
            Assert.Equal(200, cancelled.MatchQuantity);
            Assert.False(again.IsSuccess);
            Assert.Equal("委托已成交或已撤单，不能撤单", again.Error);
            // WM reports the failed cancel as a status push, which becomes a stock log.
            GatewayFixture.WaitFor(() => _gw.Logs.Any(p => p.Content == "委托号" + order.ID + "撤单失败，错误原因：委托已成交或已撤单，不能撤单"));
        }

        [Fact]
        public void CancelRejectedWithAPositiveCode_IsAFailure()
        {
            // A hand-built cancel reply with a positive gateway code and message, converted
            // without any server.
            var rsp = new Meltatec.CancelOrderRsp { OutParam = new Meltatec.OutFixedParam { Code = 302, Msg = "不能撤单" } };

            var param = (StockCancelParameter)new AGWMessageTransfer().TransferDoCancelResponse(rsp);

            // The positive code 302 must come out as -1, which callers read as failure.
            Assert.Equal(-1, param.Code);
        }

        [Fact]
        public void NewStockQuota_PerShareholderAccount_AndSubscriptionWithinIt()
        {
            _gw.LogIn(LoginTypeEnum.WM);

            // One quota entry per shareholder account, returned SH then SZ.
            var quota = NORTAVELManager.NewStockQuotaQuery();
            var ok = NORTAVELManager.SubscribeNewStock(Lots(("732001", "示例新股", 1, TradeSideEnum.IPO_Bid, 12.34m, 1000)));
            // 6000 exceeds the SH quota of 5000 and is refused, while the 1000 above fits and is
            // reported.
            var over = NORTAVELManager.SubscribeNewStock(Lots(("732001", "示例新股", 1, TradeSideEnum.IPO_Bid, 12.34m, 6000)));

            Assert.Equal(new[] { ("SH", 5000m, "A880001001"), ("SZ", 4000m, "0880001001") }, quota.Select(p => (p.Market, p.Quota, p.AccountID)));
            Assert.True(ok.IsSuccess, ok.Error);
            Assert.Equal(OrderStatus.Reported, FindOrder("732001", 12.34m, 1000).OrderStatus);
            Assert.False(over.IsSuccess);
        }

        [Fact]
        public void ReverseRepurchase_LendsCash()
        {
            _gw.LogIn(LoginTypeEnum.WM);
            var before = NORTAVELManager.FundQuery();

            // 100 units of 100 yuan on SH travel as 10 lots of 1000 yuan.
            var result = NORTAVELManager.ReverseRepurchase(Lots(("204001", "GC001", 1, TradeSideEnum.Reverse_Repurchase, 2.5m, 100)));

            Assert.True(result.IsSuccess, result.Error);
            // The lent amount leaves available cash immediately: 100 × 100 = 10000.
            Assert.Equal(before.LeavesValue - 10000m, NORTAVELManager.FundQuery().LeavesValue);
            var trade = NORTAVELManager.TradeQuery().Single(p => p.StockCode == "204001");
            Assert.Equal(10000m, trade.TradeValue);
            // The trade is reported back in units (100), not in the 10 lots that were sent.
            Assert.Equal(100m, trade.LastQuantity);
        }

        [Fact]
        public void MatchPushWithPaddedCode_CountsUnitsOfTheTrimmedCode()
        {
            // a gateway that pads its strings: 10 lots of an SH repo are still 100 units
            var push = new Meltatec.StockMatchPush
            {
                OutParam = new Meltatec.OutFixedParam(),
                Market = Meltatec.MarketType.kMarketSSE,
                Stkcode = "204001  ",
                Matchqty = 10,
                Orderqty = 10
            };

            // Calls the push conversion directly; both Matchqty and Orderqty are multiplied by 10.
            var param = (TradeReturnParameter)new AGWMessageTransfer().TransferTradeReturnResponse(push);

            Assert.Equal(100, param.LastQuantity);
            Assert.Equal(100, param.OrderQuantity);
        }

        [Fact]
        public void AfterHoursSaleAndEtfCreateRedeem_MoveCashAndHoldings()
        {
            _gw.LogIn(LoginTypeEnum.WM);
            var cash = NORTAVELManager.FundQuery().LeavesValue;

            var afterHours = NORTAVELManager.KCAfterHoursPricing(Lots(("688111", "金山办公", 1, TradeSideEnum.Block_Sell, 50.00m, 100)));
            // Create and redeem go through the same method, told apart only by TradeSide. Price 0
            // is passed because the fund's own price is used.
            var create = NORTAVELManager.DoETFRedemption(Lots(("510300", "沪深300ETF", 1, TradeSideEnum.ETF_Create, 0m, 1000)));
            var redeem = NORTAVELManager.DoETFRedemption(Lots(("510300", "沪深300ETF", 1, TradeSideEnum.ETF_Redeem, 0m, 2000)));

            Assert.True(afterHours.IsSuccess, afterHours.Error);
            Assert.True(create.IsSuccess, create.Error);
            Assert.True(redeem.IsSuccess, redeem.Error);
            // +5000 sold, -4100 created and +8200 redeemed at the fund's price of 4.10.
            Assert.Equal(cash + 9100m, NORTAVELManager.FundQuery().LeavesValue);
            var positions = NORTAVELManager.StockPositionQuery();
            Assert.Equal(400, positions.Single(p => p.StockCode == "688111").Quantity);
            Assert.Equal(9000, positions.Single(p => p.StockCode == "510300").Quantity);
            // Found by price 0 because the creation order keeps the 0 price it was submitted with.
            Assert.Equal("ETF申购", FindOrder("510300", 0m, 1000).TradeSideText);
        }

        [Fact]
        public void FundTransfer_MovesCashBetweenBankAndAccount_AndIsRecorded()
        {
            _gw.LogIn(LoginTypeEnum.WM);
            var bank = NORTAVELManager.BankFundQuery().LeavesValue;
            var cash = NORTAVELManager.FundQuery().LeavesValue;
            // Counts how many fund refreshes the manager has pushed so far, so the wait below can
            // look for exactly three more.
            int refreshes = _gw.FundRefreshes;

            // Direction 1 moves money from the bank into the account and 2 moves it back. Net:
            // 1000 in − 400 out = 600.
            var fundIn = NORTAVELManager.DoFundTransfer(1000m, 1, 0);
            var fundOut = NORTAVELManager.DoFundTransfer(400m, 2, 0);
            // Asking for one more than the bank balance must fail, and the error text is passed
            // through.
            var tooMuch = NORTAVELManager.DoFundTransfer(bank + 1m, 1, 0);

            Assert.True(fundIn.IsSuccess, fundIn.Error);
            Assert.True(fundOut.IsSuccess, fundOut.Error);
            Assert.Equal("集中交易可用资金不足", tooMuch.Error);
            // Each of the three transfer calls triggers a refresh, the refused one included.
            GatewayFixture.WaitFor(() => _gw.FundRefreshes == refreshes + 3);
            Assert.Equal(bank - 600m, NORTAVELManager.BankFundQuery().LeavesValue);
            Assert.Equal(cash + 600m, NORTAVELManager.FundQuery().LeavesValue);
            var history = NORTAVELManager.FundTransferHistoryQuery().OrderByDescending(p => p.Index);
            // Ordered newest first by Index, the two latest entries are 400 then 1000, so the
            // refused transfer was never recorded.
            Assert.Equal(new[] { 400m, 1000m }, history.Take(2).Select(p => p.Amount));
        }

        [Fact]
        public void DroppedConnection_ReconnectsAndLogsInAgain()
        {
            _gw.LogIn(LoginTypeEnum.WM);
            // Count tallies the server's log lines with the given text, here successful logins of
            // the test fund.
            var server = _gw.Server(LoginTypeEnum.WM);
            int logins = server.Count("login 880001 ok");

            // Cuts the live connection from the server side, so the manager has to notice it and
            // reconnect on its own.
            server.Drop();

            // Reconnecting and logging in again can take a while, hence the longer 10-second wait.
            GatewayFixture.WaitFor(() => server.Count("login 880001 ok") == logins + 1, 10000);
            // The new session answers queries: the old one died with the connection.
            GatewayFixture.WaitFor(() => NORTAVELManager.FundQuery(timeout: 1)?.Code == 0, 5000);
        }
    }
}
