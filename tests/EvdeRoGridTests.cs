/*
 * Feeds NORTAVELHelper's grid helpers hand-built pushes and quotes, then checks the collections,
 * PageInfo and FundParameter they change. Deal pushes (AddDealRow) and order pushes (AddOrderRow)
 * work on up to three lists: the cancelable orders, the order grid and the deal grid. Each row is
 * matched to a push by its ID and the push's OrderNo. Several tests go through static state:
 * GlobalCache.NewStockSource, MarketManager's quotes, ProfileSetting.DataDir,
 * AccountManager.Account and NORTAVELSetting. For that reason both test classes share the "EvdeRo"
 * collection, so xUnit runs them one after another instead of in parallel.
 */
using Quant.Common.Models;
using Quant.EvdeRo;
using Quant.Framework.ViewModels;
using Quant.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Grid helpers (deal and order pushes into the grids, position values, the user's stock
    /// list, drop-down models, period helpers).
    /// </summary>
    [Collection("EvdeRo")]
    public class EvdeRoGridTests
    {
        /// <summary>
        /// Builds a Reported 600000 order row with the given ID and quantity; a deal push with
        /// OrderNo 1001 is expected to reach the row whose ID is "1001".
        /// </summary>
        private static StockOrderItem Order(string id, int quantity, bool cancelFlag = false)
        {
            return new StockOrderItem { ID = id, StockCode = "600000", MarketID = 1, OrderQuantity = quantity, OrderStatus = OrderStatus.Reported, CancelFlag = cancelFlag };
        }

        /// <summary>
        /// Builds a deal push at a fixed LastPrice of 10. ExecID joins order number and quantity,
        /// so the two fills of 1001 in the first test carry E1001-400 and E1001-600.
        /// TotalValueTrade stays 0 unless given, so only calls that pass value can check
        /// MatchAmount.
        /// </summary>
        private static TradeReturnParameter Match(int orderNo, MatchType type, int quantity, decimal value = 0)
        {
            return new TradeReturnParameter
            {
                OrderNo = orderNo,
                ExecID = "E" + orderNo + "-" + quantity,
                MatchType = type,
                LastQuantity = quantity,
                LastPrice = 10m,
                TotalValueTrade = value,
                StockCode = "600000",
                TransactTime = new DateTime(2024, 1, 2, 10, 0, 0)
            };
        }

        [Fact]
        public void DealPushesFillOrdersAndPrependDealsOnTheFirstPage()
        {
            var cancelable = new ObservableCollection<StockOrderItem> { Order("1001", 1000) };
            var orders = new ObservableCollection<StockOrderItem> { Order("1001", 1000) };
            var deals = new ObservableCollection<StockTradeItem>();
            // PageSize 2 on page 0: new deals are prepended to this page, and TotalCount counts
            // every deal added.
            var pager = new PageInfo { PageIndex = 0, PageSize = 2 };

            // AddDealRow returns false while the order is in the grid. The 400-share fill of the
            // 1000-share order keeps it cancelable with MatchQuantity 400, and MatchAmount takes
            // the push's TotalValueTrade of 4000.
            Assert.False(NORTAVELHelper.AddDealRow(Match(1001, MatchType.Normal, 400, 4000m), cancelable, orders, deals, null, pager));
            Assert.Equal(400, cancelable[0].MatchQuantity);
            Assert.Equal(OrderStatus.Matched, orders[0].OrderStatus);
            Assert.Equal(4000m, orders[0].MatchAmount);

            // 400 + 600 = 1000 = OrderQuantity, so the order leaves the cancelable list and turns
            // AllMatched.
            Assert.False(NORTAVELHelper.AddDealRow(Match(1001, MatchType.Normal, 600, 6000m), cancelable, orders, deals, null, pager));
            Assert.Empty(cancelable);
            Assert.Equal(OrderStatus.AllMatched, orders[0].OrderStatus);
            Assert.Equal(1000, orders[0].MatchQuantity);

            // a deal of an order the grid does not show asks for a reload; the page keeps PageSize rows
            Assert.True(NORTAVELHelper.AddDealRow(Match(1002, MatchType.Normal, 100), cancelable, orders, deals, null, pager));
            // Three deals were prepended in turn: [1002, 1001 (600), 1001 (400)]. The page of 2
            // drops the oldest, and TotalCount still counts all three.
            Assert.Equal(new[] { "1002", "1001" }, deals.Select(p => p.OrderNo).ToArray());
            Assert.Equal(3, pager.TotalCount);
        }

        [Fact]
        public void DealsOutsideTheFilterOrOnLaterPagesAreOnlyCounted()
        {
            var deals = new ObservableCollection<StockTradeItem>();
            // Only trade number 1001 passes this filter; the cancelable and order lists are passed
            // as null.
            var filter = new FilterOption { TradeNo = 1001 };
            var pager = new PageInfo { PageIndex = 0, PageSize = 10 };

            // A deal outside the filter adds no row and leaves TotalCount at 0, so it is not
            // counted either.
            NORTAVELHelper.AddDealRow(Match(1002, MatchType.Normal, 100), null, null, deals, filter, pager);
            Assert.Empty(deals);
            Assert.Equal(0, pager.TotalCount);

            NORTAVELHelper.AddDealRow(Match(1001, MatchType.Normal, 100), null, null, deals, filter, pager);
            Assert.Single(deals);

            pager.PageIndex = 1;
            // On page 1 a matching deal is counted, raising TotalCount to 2, but no row is added,
            // since rows only go onto the first page.
            NORTAVELHelper.AddDealRow(Match(1001, MatchType.Normal, 100), null, null, deals, filter, pager);
            Assert.Single(deals);
            Assert.Equal(2, pager.TotalCount);
        }

        [Fact]
        public void CancelMatchesCloseTheOrderAndItsCancelRow()
        {
            var cancelable = new ObservableCollection<StockOrderItem> { Order("2001", 1000), Order("2002", 1000) };
            var orders = new ObservableCollection<StockOrderItem>();
            var pager = new PageInfo { PageIndex = 0, PageSize = 10 };
            // rows as the pushes build them: two orders, then the cancel push of 2001 (its row goes first)
            NORTAVELHelper.AddOrderRow(new OrderStatusParameter { OrderNo = "2002", OrderQuantity = 1000, OrderStatus = OrderStatus.Reported }, cancelable, orders, null, pager);
            NORTAVELHelper.AddOrderRow(new OrderStatusParameter { OrderNo = "2001", OrderQuantity = 1000, OrderStatus = OrderStatus.Reported }, cancelable, orders, null, pager);
            NORTAVELHelper.AddOrderRow(new OrderStatusParameter { OrderNo = "2001", CancelFlag = true, OrderStatus = OrderStatus.Canceling }, cancelable, orders, null, pager);
            // The grid now reads [2001 cancel row, 2001 order row, 2002 order row]; the indexes
            // below rely on this order.
            Assert.True(orders[0].CancelFlag);

            // the cancel row shows the cancelled quantity as done, the order row is cancelled after its fill
            NORTAVELHelper.AddDealRow(Match(2001, MatchType.Cancel, 600), cancelable, orders, null, null, null);
            Assert.Equal(new[] { "2002" }, cancelable.Select(p => p.ID).ToArray());
            Assert.Equal(600, orders[0].MatchQuantity);
            Assert.Equal(OrderStatus.AllMatched, orders[0].OrderStatus);
            Assert.Equal(OrderStatus.CanCancel, orders[1].OrderStatus);

            // a rejection: the order is abolished and there is no cancel row to update
            Assert.False(NORTAVELHelper.AddDealRow(Match(2002, MatchType.Abolish, 0), cancelable, orders, null, null, null));
            // The abolish also drops 2002 from the cancelable list, which is now empty.
            Assert.Empty(cancelable);
            // Index 2 is 2002's order row, behind the two 2001 rows.
            Assert.Equal(OrderStatus.Abolish, orders[2].OrderStatus);

            // a cancel match without a cancel row in the grid asks for a reload
            Assert.True(NORTAVELHelper.AddDealRow(Match(2002, MatchType.Cancel, 0), cancelable, orders, null, null, null));
            // Even while asking for a reload, the push still moves 2002's row from Abolish to
            // CancelReported.
            Assert.Equal(OrderStatus.CancelReported, orders[2].OrderStatus);
        }

        [Fact]
        public void OrderPushesAddUpdateAndCancelGridRows()
        {
            // the cancelable list is kept once today's IPO list is known
            GlobalCache.NewStockSource = new List<IPOInfo>();
            // The finally block clears the static IPO list again, so later tests do not see this
            // one.
            try
            {
                var cancelable = new ObservableCollection<StockOrderItem>();
                var orders = new ObservableCollection<StockOrderItem>();
                var pager = new PageInfo { PageIndex = 0, PageSize = 2 };
                var push = new OrderStatusParameter { OrderNo = "3001", StockCode = "600000", MarketID = 1, OrderQuantity = 500, Price = 10m, OrderStatus = OrderStatus.Reported };

                // A new Reported order goes onto both lists and raises TotalCount to 1.
                NORTAVELHelper.AddOrderRow(push, cancelable, orders, null, pager);
                Assert.Equal("3001", cancelable.Single().ID);
                Assert.Equal("3001", orders.Single().ID);
                Assert.Equal(1, pager.TotalCount);

                // A push for a known OrderNo changes the status on both lists in place; no row is
                // added.
                NORTAVELHelper.AddOrderRow(new OrderStatusParameter { OrderNo = "3001", OrderStatus = OrderStatus.Matched }, cancelable, orders, null, pager);
                Assert.Equal(OrderStatus.Matched, cancelable[0].OrderStatus);
                Assert.Equal(OrderStatus.Matched, orders[0].OrderStatus);
                Assert.Single(orders);

                // a cancel push takes the order off the cancelable list and adds its cancel row
                NORTAVELHelper.AddOrderRow(new OrderStatusParameter { OrderNo = "3001", CancelFlag = true, OrderStatus = OrderStatus.Canceling }, cancelable, orders, null, pager);
                Assert.Empty(cancelable);
                // The cancel row is prepended, so index 0 is the cancel row and index 1 the order
                // row, and both show Canceling until the confirmation.
                Assert.True(orders[0].CancelFlag);
                Assert.Equal(OrderStatus.Canceling, orders[0].OrderStatus);
                Assert.Equal(OrderStatus.Canceling, orders[1].OrderStatus);

                // once confirmed, the order keeps the gateway's status and its cancel row shows AllMatched
                NORTAVELHelper.AddOrderRow(new OrderStatusParameter { OrderNo = "3001", CancelFlag = true, OrderStatus = OrderStatus.CanCancel }, cancelable, orders, null, pager);
                Assert.Equal(OrderStatus.AllMatched, orders[0].OrderStatus);
                Assert.Equal(OrderStatus.CanCancel, orders[1].OrderStatus);
                // TotalCount 2 covers the order row and its cancel row; the confirmation push
                // updated rows and added none.
                Assert.Equal(2, pager.TotalCount);

                // a third row pushes the oldest off the page
                NORTAVELHelper.AddOrderRow(new OrderStatusParameter { OrderNo = "3002", OrderStatus = OrderStatus.Reported }, null, orders, null, pager);
                // 3002 is prepended and the page of 2 drops its last row, the 3001 order row. The
                // 3001 cancel row moves to second place, and TotalCount still counts all three
                // rows.
                Assert.Equal(new[] { "3002", "3001" }, orders.Select(p => p.ID).ToArray());
                Assert.True(orders[1].CancelFlag);
                Assert.Equal(3, pager.TotalCount);
            }
            finally
            {
                GlobalCache.NewStockSource = null;
            }
        }

        [Fact]
        public void OrderPushesSkipIpoSubscriptionsFilteredOrdersAndLaterPages()
        {
            // 732001 is put on today's IPO list, so its order push below is handled as a
            // subscription.
            GlobalCache.NewStockSource = new List<IPOInfo> { new IPOInfo { SecurityID = "732001", MarketID = '1' } };
            try
            {
                var cancelable = new ObservableCollection<StockOrderItem>();
                var orders = new ObservableCollection<StockOrderItem>();
                var pager = new PageInfo { PageIndex = 0, PageSize = 10 };

                // A subscription order is shown in the order grid but is kept off the cancelable
                // list.
                NORTAVELHelper.AddOrderRow(new OrderStatusParameter { OrderNo = "4001", StockCode = "732001", MarketID = 1 }, cancelable, orders, null, pager);
                Assert.Empty(cancelable);
                Assert.Single(orders);

                // 4002 fails the TradeNo 4001 filter, so it adds no order row. It still goes onto
                // the cancelable list, which the filter does not narrow.
                NORTAVELHelper.AddOrderRow(new OrderStatusParameter { OrderNo = "4002", StockCode = "600000", MarketID = 1 }, cancelable, orders, new FilterOption { TradeNo = 4001 }, pager);
                Assert.Single(orders);
                Assert.Single(cancelable);

                pager.PageIndex = 1;
                // On page 1 the 4003 order adds no row to the order grid.
                NORTAVELHelper.AddOrderRow(new OrderStatusParameter { OrderNo = "4003", StockCode = "600000", MarketID = 1 }, cancelable, orders, null, pager);
                Assert.Single(orders);
            }
            finally
            {
                GlobalCache.NewStockSource = null;
            }
        }

        [Fact]
        public void PositionValuesComeFromTheLatestQuotes()
        {
            // These quotes go into MarketManager's static store, where CountPositionMarketValue
            // looks prices up. 000858 has no deal price, only a previous close of 150.
            MarketManager.UpdateMarketData(new MarketRealData { MarketID = "1", StockCode = "600036", NDealPrice = 11m });
            MarketManager.UpdateMarketData(new MarketRealData { MarketID = "2", StockCode = "000858", NDealPrice = 0m, NPreClose = 150m });
            var positions = new ObservableCollection<StockPositionItem>
            {
                new StockPositionItem { StockCode = "600036", Quantity = 1000, CostPrice = 10m, SelectedStock = StockDictionary.GetStockByCode("600036", "SH") },
                new StockPositionItem { StockCode = "000858", Quantity = 100, CostPrice = 0m, SelectedStock = StockDictionary.GetStockByCode("000858", "SZ") },
                new StockPositionItem { StockCode = "888880", Quantity = 10, CostPrice = 99m, SelectedStock = new StockInfoItem { StockCode = "888880", MarketID = 1 } },
                new StockPositionItem { StockCode = "600519", Quantity = 100, CostPrice = 1500m, SelectedStock = StockDictionary.GetStockByCode("600519", "SH") }
            };
            var fund = new FundParameter { AvailableT0 = 5000m };

            NORTAVELHelper.CountPositionMarketValue(fund, positions);

            // 1000 × 11 = 11000; profit 11000 − 1000 × 10 = 1000; rate 1000 / 10000 = 0.1.
            Assert.Equal(11000m, positions[0].MarketValue);
            Assert.Equal(1000m, positions[0].Profit);
            Assert.Equal(0.1m, positions[0].ProfitRate);
            // no deal yet: the previous close; no cost, no profit
            Assert.Equal(150m, positions[1].Price);
            Assert.Equal(0m, positions[1].Profit);
            // 10 shares valued at 1000 means a price of 100; profit is 1000 − 10 × 99 = −990.
            Assert.Equal(1000m, positions[2].MarketValue);
            Assert.Equal(-990m, positions[2].Profit);
            // no quote: not valued
            Assert.Equal(0m, positions[3].MarketValue);
            // StockValue sums the valued positions: 11000 + 15000 + 1000 = 27000. AssetValue adds
            // AvailableT0 5000 to that. Profit adds 1000, 0 and −990.
            Assert.Equal(11000m + 15000m + 1000m, fund.StockValue);
            Assert.Equal(5000m + 27000m, fund.AssetValue);
            Assert.Equal(1000m - 990m, fund.Profit);
        }

        [Fact]
        public void UserStockListRoundTripsThroughTheAccountSettings()
        {
            using (var dir = new TempDir())
            {
                // A temporary DataDir keeps the saved settings away from other runs; the account
                // is set because the list is stored with its settings.
                ProfileSetting.DataDir = dir.Path;
                AccountManager.Account = new AccountInfo { FundID = "F500" };
                var stocks = new ObservableCollection<StockInfoItem>
                {
                    StockDictionary.GetStockByCode("600000", "SH"),
                    new StockInfoItem { Market = "SH", StockCode = "" },
                    StockDictionary.GetStockByCode("300750", "SZ"),
                    new StockInfoItem { Market = "SZ", StockCode = "399999" }
                };

                // Entries are saved as market.code joined by ';'. The entry with an empty code is
                // skipped, giving SH.600000;SZ.300750;SZ.399999.
                NORTAVELHelper.SaveUserStock(stocks);
                var back = NORTAVELHelper.TransferUserStockData(NORTAVELSetting.UserStockList);

                Assert.Equal("SH.600000;SZ.300750;SZ.399999", NORTAVELSetting.UserStockList);
                // The hand-built 399999 is saved but not read back. Names come from the stock
                // dictionary, since the saved string holds only market and code.
                Assert.Equal(new[] { "600000", "300750" }, back.Select(p => p.StockCode).ToArray());
                Assert.Equal("宁德时代", back[1].StockName);

                // Position items can be saved too, and a second save replaces the list instead of
                // adding to it.
                NORTAVELHelper.SaveUserStock(new ObservableCollection<StockPositionItem> { new StockPositionItem { Market = "SZ", StockCode = "000001" } });
                Assert.Equal("平安银行", NORTAVELHelper.TransferUserStockData(NORTAVELSetting.UserStockList).Single().StockName);
            }
        }

        /// <summary>
        /// Day ignores the time of day. Weeks run Monday to Sunday: Sunday 03-10 shares a week with
        /// Monday 03-04 and Wednesday 03-06, but not with Monday 03-11.
        /// </summary>
        [Theory]
        [InlineData("2024-03-06 15:00", "2024-03-06 09:00", PeriodTypeEnum.Day, true)]
        [InlineData("2024-03-06", "2024-03-10", PeriodTypeEnum.Week, true)]
        [InlineData("2024-03-10", "2024-03-04", PeriodTypeEnum.Week, true)]
        [InlineData("2024-03-10", "2024-03-11", PeriodTypeEnum.Week, false)]
        [InlineData("2024-03-01", "2024-03-31", PeriodTypeEnum.Month, true)]
        [InlineData("2024-01-01", "2024-12-31", PeriodTypeEnum.Year, true)]
        public void SamePeriod(string time1, string time2, PeriodTypeEnum period, bool same)
        {
            Assert.Equal(same, NORTAVELHelper.IsSamePeriod(DateTime.Parse(time1), DateTime.Parse(time2), period));
        }

        /// <summary>
        /// A week ends on Sunday: Wednesday 03-06 gives 03-10, and a Sunday gives itself. February
        /// 2024 ends on the 29th, and Day drops the time of day.
        /// </summary>
        [Theory]
        [InlineData("2024-03-06 15:00", PeriodTypeEnum.Day, "2024-03-06")]
        [InlineData("2024-03-06", PeriodTypeEnum.Week, "2024-03-10")]
        [InlineData("2024-03-10", PeriodTypeEnum.Week, "2024-03-10")]
        [InlineData("2024-02-10", PeriodTypeEnum.Month, "2024-02-29")]
        [InlineData("2024-03-01", PeriodTypeEnum.Year, "2024-12-31")]
        [InlineData("2023-03-01", PeriodTypeEnum.Year, "2023-12-31")]
        public void LastDayOfPeriod(string time, PeriodTypeEnum period, string last)
        {
            Assert.Equal(DateTime.Parse(last), NORTAVELHelper.GetLastDayOfPeriod(DateTime.Parse(time), period));
        }
    }
}
