// Example: what the client shell does with the trade gateway. Connects to the WM gateway named in
// data/settings.txt (AgwServer, 127.0.0.1:18001: start the gateway stand-in first, see README.md),
// logs in, places two orders, cancels the one still open, then prints orders, trades, positions
// and fund.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Quant.Common.Models;
using Quant.EvdeRo;
using Quant.Services;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            GlobalCache.CurrentLoginType = LoginTypeEnum.WM;
            var account = new AccountInfo { Account = "880001", Secret = "123456" };
            var login = NORTAVELManager.TryNORTAVELServer(account, 10);
            if (!login.IsSuccess)
            {
                Console.WriteLine("login failed: " + login.Error);
                return 1;
            }
            Console.WriteLine("logged in {0}, SH {1}, SZ {2}", account.FundID, account.DefaultSHAccount, account.DefaultSZAccount);

            // A buy at 10.10 crosses the current price (10.00) and fills; a sell at 16.00 is above
            // the current price (15.00) and stays open.
            var orders = new ObservableCollection<OrderStockMessage>
            {
                new OrderStockMessage { StockCode = "600000", StockName = "浦发银行", MarketID = 1, TradeSide = (int)TradeSideEnum.Buy, Price = 10.10m, OrderQuantity = 100 },
                new OrderStockMessage { StockCode = "000002", StockName = "万科A", MarketID = 2, TradeSide = (int)TradeSideEnum.Sell, Price = 16.00m, OrderQuantity = 300 }
            };
            var placed = NORTAVELManager.OrderStock(orders);
            Console.WriteLine("orders placed: {0} {1}", placed.IsSuccess, placed.Error);

            var open = NORTAVELManager.OrderQuery().FirstOrDefault(p => !p.CancelFlag && p.OrderStatus == OrderStatus.Reported);
            if (open != null)
            {
                var cancel = NORTAVELManager.DoCancel(open);
                Console.WriteLine("cancel order {0}: {1} {2}", open.ID, cancel.IsSuccess, cancel.Error);
            }

            Console.WriteLine("orders:");
            foreach (var o in NORTAVELManager.OrderQuery())
            {
                Console.WriteLine("  {0} {1} {2} {3} x {4} at {5} {6}", o.ID, o.StockCode, o.StockName, o.TradeSideText, o.OrderQuantity, o.OrderPrice, o.OrderStatus);
            }
            Console.WriteLine("trades:");
            foreach (var t in NORTAVELManager.TradeQuery())
            {
                Console.WriteLine("  {0} order {1} {2} {3} {4} x {5} at {6}", t.ID, t.OrderNo, t.StockCode, t.MatchTypeText, t.TradeSideText, t.LastQuantity, t.LastPrice);
            }
            Console.WriteLine("positions:");
            foreach (var p in NORTAVELManager.StockPositionQuery())
            {
                Console.WriteLine("  {0} {1} {2} available {3} cost {4}", p.StockCode, p.StockName, p.Quantity, p.AvailableQuantity, p.CostPrice);
            }
            var fund = NORTAVELManager.FundQuery();
            Console.WriteLine("fund: balance {0}, available {1}", fund.LeavesValue, fund.AvailableT0);

            EvdeRo.Disconnect();
            return 0;
        }
    }
}
