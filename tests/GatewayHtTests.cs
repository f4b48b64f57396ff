/*
 * Runs NORTAVELManager's operations for login type HT against the gateway process in "apex" mode,
 * sharing GatewayFixture's session and account data with the rest of the collection. A session can
 * outlive one test, so orders placed and cash moved earlier carry over. Tests therefore compare
 * against values read just before acting, or pick orders by a distinct price and quantity. Lots
 * and FindOrder are reached through the static using of GatewayWmTests.
 */
using System.Linq;
using Quant.Common.Models;
using Quant.EvdeRo;
using Quant.Services;
using Xunit;
using static BackEnd.Tests.GatewayWmTests;

namespace BackEnd.Tests
{
    /// <summary>
    /// The gateway jobs through NORTAVELManager for login type HT (APEX gateway, APEXMessageTransfer),
    /// where its path differs from WM. Reconnect takes the same path as WM.
    /// </summary>
    [Collection("EvdeRo")]
    public class GatewayHtTests
    {
        private readonly GatewayFixture _gw;

        public GatewayHtTests(GatewayFixture gw)
        {
            _gw = gw;
        }

        [Fact]
        public void LogIn_QueriesMarketAccountsSeparately()
        {
            // TryLogIn is used rather than LogIn so the account object just created can be checked
            // as the one AccountManager now holds.
            var result = _gw.TryLogIn(LoginTypeEnum.HT, GatewayFixture.FundId, GatewayFixture.Secret, out var account);

            Assert.True(result.IsSuccess, result.Error);
            Assert.Same(account, AccountManager.Account);
            // Under HT, EncodedSecret holds the secret unchanged.
            Assert.Equal(GatewayFixture.Secret, account.EncodedSecret);
            Assert.Equal("C880001", account.CustID);
            Assert.Equal("A880001001", account.DefaultSHAccount);
            Assert.Equal("0880001001", account.DefaultSZAccount);
            // Market accounts come back as SH then SZ, one entry each.
            Assert.Equal(new[] { "SH", "SZ" }, account.MarketAccounts.Select(p => p.Market));
        }

        [Fact]
        public void WrongPassword_GivesTheGatewaysError()
        {
            // HT sends the secret as it is, so the encoded form the WM gateway takes is wrong here.
            var result = _gw.TryLogIn(LoginTypeEnum.HT, GatewayFixture.FundId, Quant.Common.StockApi.StockEncode(GatewayFixture.Secret), out _);

            Assert.False(result.IsSuccess);
            // The error text is the gateway's own message.
            Assert.Equal("密码错误", result.Error);
        }

        [Fact]
        public void FundQuery_ReportsFrozenCashAndAssets()
        {
            _gw.LogIn(LoginTypeEnum.HT);
            // Read first because earlier tests in the same session may already have changed the
            // balances.
            var before = NORTAVELManager.FundQuery();

            // 100 shares at 9.00 reserve 900: available cash falls by 900 and frozen cash rises by
            // 900, while the leaves value stays the same.
            Assert.True(NORTAVELManager.OrderStock(Lots(("600000", "浦发银行", 1, TradeSideEnum.Buy, 9.00m, 100))).IsSuccess);
            var after = NORTAVELManager.FundQuery();

            Assert.Equal(0, after.Code);
            Assert.Equal(GatewayFixture.FundId, after.FundID);
            Assert.Equal(before.LeavesValue, after.LeavesValue);
            Assert.Equal(before.AvailableT0 - 900m, after.AvailableT0);
            Assert.Equal(before.FrozenValue + 900m, after.FrozenValue);
            // Total assets equal cash left plus stock value.
            Assert.Equal(after.LeavesValue + after.StockValue, after.AssetValue);
        }

        [Fact]
        public void PositionQuery_OnePage()
        {
            _gw.LogIn(LoginTypeEnum.HT);

            var items = NORTAVELManager.StockPositionQuery();

            // All 134 positions come back from one call under HT, whereas WM needs two pages of
            // 100.
            Assert.Equal(134, items.Count);
            var vanke = items.Single(p => p.StockCode == "000002");
            Assert.Equal("万科A", vanke.StockName);
            Assert.Equal("0880001001", vanke.AccountID);
            Assert.Equal(2000, vanke.Quantity);
            Assert.Equal(15.2m, vanke.CostPrice);
        }

        [Fact]
        public void OrderQuery_ShowsAFilledOrder_NewestFirst()
        {
            _gw.LogIn(LoginTypeEnum.HT);
            Assert.True(NORTAVELManager.OrderStock(Lots(("600000", "浦发银行", 1, TradeSideEnum.Buy, 10.00m, 400))).IsSuccess);

            var orders = NORTAVELManager.OrderQuery();
            // Chosen by price and quantity because other tests also place orders for 600000.
            var order = orders.Single(p => p.StockCode == "600000" && p.OrderPrice == 10.00m && p.OrderQuantity == 400);

            Assert.Equal(OrderStatus.AllMatched, order.OrderStatus);
            Assert.Equal("普通买入", order.TradeSideText);
            Assert.Equal(GatewayFixture.FundId, order.FundID);
            Assert.Equal(400, order.CumQuantity);
            // The IDs must already be sorted by TransactTime, newest first.
            Assert.Equal(orders.OrderByDescending(p => p.TransactTime).Select(p => p.ID), orders.Select(p => p.ID));
        }

        [Fact]
        public void TradeQuery_ShowsTheFill()
        {
            _gw.LogIn(LoginTypeEnum.HT);
            Assert.True(NORTAVELManager.OrderStock(Lots(("600000", "浦发银行", 1, TradeSideEnum.Buy, 10.05m, 200))).IsSuccess);
            var order = FindOrder("600000", 10.05m, 200);

            var trade = NORTAVELManager.TradeQuery().Single(p => p.OrderNo == order.ID);

            Assert.Equal("普通成交", trade.MatchTypeText);
            Assert.Equal(200m, trade.LastQuantity);
            Assert.Equal(10.05m, trade.LastPrice);
            // 200 × 10.05 = 2010.
            Assert.Equal(2010m, trade.TradeValue);
        }

        [Fact]
        public void OrderStock_ReportsEachRejectedOrder_AndLogsEveryLine()
        {
            _gw.LogIn(LoginTypeEnum.HT);

            // Both lots go in one call; one rejected line makes the whole result fail.
            var result = NORTAVELManager.OrderStock(Lots(
                ("600000", "浦发银行", 1, TradeSideEnum.Buy, 10.10m, 300),
                ("000002", "万科A", 2, TradeSideEnum.Sell, 15.00m, 900000)));

            // The gateway takes the buy and rejects the sell; the batch counts as failed.
            Assert.False(result.IsSuccess);
            // The error lists only the rejected line, ending with a newline.
            Assert.Equal("万科A可用股份不足，委托股数：900000，委托价格：15.00\n", result.Error);
            // Logs arrive through events, so the test waits for the failure line before checking
            // the success line.
            GatewayFixture.WaitFor(() => _gw.Logs.Any(p => p.Content == "万科A普通卖出委托发送失败，委托股数：900000，委托价格：15.00"));
            Assert.Contains(_gw.Logs, p => p.Content == "浦发银行普通买入委托发送成功，委托股数：300，委托价格：10.10");
            // Waits for the filled status push, then takes the last push for that order, since
            // earlier pushes may carry other statuses.
            GatewayFixture.WaitFor(() => _gw.Orders.Any(p => p.StockCode == "600000" && p.Price == 10.10m && p.OrderStatus == OrderStatus.AllMatched));
            var filled = _gw.Orders.Last(p => p.StockCode == "600000" && p.Price == 10.10m);
            // The trade's OrderNo is converted to a string to compare it with the order push.
            var trade = _gw.Trades.Single(p => p.OrderNo.ToString() == filled.OrderNo);
            Assert.Equal(300, trade.LastQuantity);
            // 300 × 10.10 = 3030.
            Assert.Equal(3030m, trade.TotalValueTrade);
        }

        [Fact]
        public void Cancel_OpenOrderOnlyOnce()
        {
            _gw.LogIn(LoginTypeEnum.HT);
            Assert.True(NORTAVELManager.OrderStock(Lots(("000002", "万科A", 2, TradeSideEnum.Sell, 17.00m, 200))).IsSuccess);
            // The first cancel is expected to succeed, so this sell must still be open at this
            // point.
            var order = FindOrder("000002", 17.00m, 200);

            var cancel = NORTAVELManager.DoCancel(order);
            // A second cancel of the same order runs after the first has gone through.
            var again = NORTAVELManager.DoCancel(order);

            Assert.True(cancel.IsSuccess, cancel.Error);
            Assert.Equal(order.ID, ((StockCancelParameter)cancel.Result).OrderID);
            // Queried again to see the status after the cancel.
            var cancelled = FindOrder("000002", 17.00m, 200);
            Assert.True(cancelled.CancelFlag);
            Assert.Equal(OrderStatus.Cancel, cancelled.OrderStatus);
            Assert.False(again.IsSuccess);
            Assert.Equal("委托已成交或已撤单，不能撤单", again.Error);
        }

        [Fact]
        public void NewStockList_FromTheGateway()
        {
            _gw.LogIn(LoginTypeEnum.HT);

            var items = NORTAVELManager.NewStockListQuery();

            // OnlineVolUnit comes from each IPO's minVolume and OnlineLimit from its maxVolume in
            // the fixture data.
            Assert.Equal(new[] { ("732001", '1', 1000, 12.34), ("301001", '2', 500, 20.0) },
                items.Select(p => (p.SecurityID, p.MarketID, p.OnlineVolUnit, p.Price)));
            Assert.Equal("示例新股", items[0].SecurityName);
            Assert.Equal(10000, items[0].OnlineLimit);
        }

        [Fact]
        public void NewStockQuota_AllMarketsAtOnce_AndSubscriptionWithinIt()
        {
            _gw.LogIn(LoginTypeEnum.HT);

            var quota = NORTAVELManager.NewStockQuotaQuery();
            var ok = NORTAVELManager.SubscribeNewStock(Lots(("301001", "示例创业", 2, TradeSideEnum.IPO_Bid, 20.00m, 500)));
            // 500 fits inside SZ's quota of 4000; 4500 does not.
            var over = NORTAVELManager.SubscribeNewStock(Lots(("301001", "示例创业", 2, TradeSideEnum.IPO_Bid, 20.00m, 4500)));

            // These are the SH and SZ quotas and STIB quotas from the fixture data, returned in
            // one call.
            Assert.Equal(new[] { ("SH", 5000m, 2000m), ("SZ", 4000m, 0m) }, quota.Select(p => (p.Market, p.Quota, p.KCQuota)));
            Assert.True(ok.IsSuccess, ok.Error);
            // Subscription orders are only reported, not filled.
            Assert.Equal(OrderStatus.Reported, FindOrder("301001", 20.00m, 500).OrderStatus);
            // HT reads the per-order result of a subscription only through its code.
            Assert.Equal(-209, ((BatchOrderStockParameter)over.Result).List.Single().Code);
        }

        [Fact]
        public void ReverseRepurchase_LendsCash()
        {
            _gw.LogIn(LoginTypeEnum.HT);
            var before = NORTAVELManager.FundQuery();

            var result = NORTAVELManager.ReverseRepurchase(Lots(("131810", "R-001", 2, TradeSideEnum.Reverse_Repurchase, 2.5m, 100)));

            Assert.True(result.IsSuccess, result.Error);
            // 100 units of 100 yuan on SZ.
            Assert.Equal(before.AvailableT0 - 10000m, NORTAVELManager.FundQuery().AvailableT0);
            Assert.Equal("逆回购", NORTAVELManager.OrderQuery().Single(p => p.StockCode == "131810").TradeSideText);
        }

        [Fact]
        public void AfterHoursSaleAndEtfCreateRedeem_MoveCashAndHoldings()
        {
            _gw.LogIn(LoginTypeEnum.HT);
            // Cash is read before acting, since earlier tests change it.
            var cash = NORTAVELManager.FundQuery().LeavesValue;

            var afterHours = NORTAVELManager.KCAfterHoursPricing(Lots(("688111", "金山办公", 1, TradeSideEnum.Block_Sell, 50.00m, 100)));
            var create = NORTAVELManager.DoETFRedemption(Lots(("510300", "沪深300ETF", 1, TradeSideEnum.ETF_Create, 0m, 1000)));
            var redeem = NORTAVELManager.DoETFRedemption(Lots(("510300", "沪深300ETF", 1, TradeSideEnum.ETF_Redeem, 0m, 2000)));

            Assert.True(afterHours.IsSuccess, afterHours.Error);
            Assert.True(create.IsSuccess, create.Error);
            Assert.True(redeem.IsSuccess, redeem.Error);
            // The after-hours sale brings 100 × 50 = 5000. Creating 1000 and redeeming 2000 leaves
            // a net 1000 redeemed at 4.1, bringing 4100, so the total is 9100.
            Assert.Equal(cash + 9100m, NORTAVELManager.FundQuery().LeavesValue);
            var positions = NORTAVELManager.StockPositionQuery();
            // 500 − 100 sold = 400, and 10000 + 1000 − 2000 = 9000.
            Assert.Equal(400, positions.Single(p => p.StockCode == "688111").Quantity);
            Assert.Equal(9000, positions.Single(p => p.StockCode == "510300").Quantity);
            Assert.Equal("盘后卖出", FindOrder("688111", 50.00m, 100).TradeSideText);
        }

        [Fact]
        public void FundTransfer_MovesCashBetweenBankAndAccount_AndIsRecorded()
        {
            _gw.LogIn(LoginTypeEnum.HT);
            var bank = NORTAVELManager.BankFundQuery().LeavesValue;
            var cash = NORTAVELManager.FundQuery().LeavesValue;
            // The refresh count is taken before the transfers so the wait below can look for
            // exactly three more.
            int refreshes = _gw.FundRefreshes;

            // Direction 1 moves cash from the bank into the account and direction 2 moves it back:
            // +1000 − 400 = +600 net.
            var fundIn = NORTAVELManager.DoFundTransfer(1000m, 1, 0);
            var fundOut = NORTAVELManager.DoFundTransfer(400m, 2, 0);
            // After the net +600, available cash is cash + 600, so asking for 601 more than the
            // starting cash is 1 too much.
            var tooMuch = NORTAVELManager.DoFundTransfer(cash + 601m, 2, 0);

            Assert.True(fundIn.IsSuccess, fundIn.Error);
            Assert.True(fundOut.IsSuccess, fundOut.Error);
            Assert.Equal("可用资金不足", tooMuch.Error);
            // Each transfer raises one refresh, including the one that failed.
            GatewayFixture.WaitFor(() => _gw.FundRefreshes == refreshes + 3);
            Assert.Equal(bank - 600m, NORTAVELManager.BankFundQuery().LeavesValue);
            Assert.Equal(cash + 600m, NORTAVELManager.FundQuery().LeavesValue);
            // The newest two entries by Index, the 400 out and then the 1000 in; the failed
            // transfer does not appear among them.
            var history = NORTAVELManager.FundTransferHistoryQuery().OrderByDescending(p => p.Index).Take(2).ToList();
            Assert.Equal(new[] { (400m, "顶点转集中交易"), (1000m, "集中交易转顶点") }, history.Select(p => (p.Amount, p.TransferSide)));
        }
    }
}
