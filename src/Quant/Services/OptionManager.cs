/*
 * Turns the option counter's push messages into OptionOrder and OptionDeal objects and hands them
 * to SipMessager. All field reading goes through StockManager.GetFields, ToInt, ToDecimal and
 * ToTime, so the same rules hold. A missing field reads as empty text, and a number or time that
 * fails to parse becomes 0 or DateTime.MinValue. ProcessOptionMessage picks the reader by
 * nInterfaceNo and fills a missing option code or name from the caller's values before passing the
 * result on.
 */
using Quant.Common.Models;
using System;

namespace Quant.Services
{
    /// <summary>
    /// Reads the option counter's push messages (same form as <see cref="StockManager"/>'s).
    /// </summary>
    public static class OptionManager
    {
        public static OptionOrder GetOptionOrderMessage(string message)
        {
            // Unlike StockManager.GetStockOrder, this does not add the order to GlobalCache.
            // HasError is set for any non-zero nErrno, and IsWithdraw only when nIsWithdraw is
            // exactly "1". A missing strOrdertime leaves CreatedOn at DateTime.MinValue, which
            // StockManager.PublishOrderNotices replaces with the current time.
            Func<string, string> f = StockManager.GetFields(message);
            return new OptionOrder()
            {
                FundID = f("strFundid"),
                StrategyNo = StockManager.ToInt(f("nStrategyno")),
                TradeNo = StockManager.ToInt(f("nTradeno")),
                OrderID = f("strOrderid"),
                HasError = StockManager.ToInt(f("nErrno")) != 0,
                Error = f("strErrmsg"),
                CreatedOn = StockManager.ToTime(f("strOrdertime")),
                StockBusiness = f("strStockbusiness"),
                IsWithdraw = f("nIsWithdraw") == "1",
                OptionCode = f("strOptcode"),
                OptionName = f("strOptname"),
                OrderQuantity = StockManager.ToInt(f("nOrderqty")),
                OrderPrice = StockManager.ToDecimal(f("nOrderprice"))
            };
        }

        public static OptionDeal GetOptionDealMessage(string message)
        {
            // A missing nTradeno reads as 0, and ProcessOptionMessage still accepts that deal.
            Func<string, string> f = StockManager.GetFields(message);
            return new OptionDeal()
            {
                FundID = f("strFundid"),
                StrategyNo = StockManager.ToInt(f("nStrategyno")),
                TradeNo = StockManager.ToInt(f("nTradeno")),
                OrderID = f("strOrderid"),
                DealID = f("strDealid"),
                OptionCode = f("strOptcode"),
                OptionName = f("strOptname"),
                DealQuantity = StockManager.ToInt(f("nDealqty")),
                DealPrice = StockManager.ToDecimal(f("nDealprice"))
            };
        }

        /// <summary>
        /// An order (nInterfaceNo 1) or deal (3) pushed for the option code and name of the callback;
        /// they join the strategy batches like service-1 pushes.
        /// </summary>
        public static void ProcessOptionMessage(string message, string code, string name)
        {
            // nInterfaceNo is compared as text. Any other value, including a missing field that
            // reads as empty text, falls through, and the message is dropped without a log.
            switch (StockManager.GetFields(message)("nInterfaceNo"))
            {
                case "1":
                    OptionOrder order = GetOptionOrderMessage(message);
                    // The callback's code and name are used only when the push's own field is
                    // empty.
                    order.OptionCode = string.IsNullOrEmpty(order.OptionCode) ? code : order.OptionCode;
                    order.OptionName = string.IsNullOrEmpty(order.OptionName) ? name : order.OptionName;
                    SipMessager.AddOptionOrder(order);
                    break;
                case "3":
                    OptionDeal deal = GetOptionDealMessage(message);
                    // Only a negative trade number is dropped: "-1" gives -1 and the deal is
                    // skipped, while a missing or unparseable nTradeno gives 0 and the deal is
                    // kept. Orders are passed on whatever their TradeNo.
                    if (deal.TradeNo >= 0)  // 多策略交易
                    {
                        deal.OptionCode = string.IsNullOrEmpty(deal.OptionCode) ? code : deal.OptionCode;
                        deal.OptionName = string.IsNullOrEmpty(deal.OptionName) ? name : deal.OptionName;
                        SipMessager.AddOptionDeal(deal);
                    }
                    break;
            }
        }
    }
}
