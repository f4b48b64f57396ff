/*
 * Translates between the application's query, order and fund models and the Meltatec gateway's
 * request and reply objects, in both directions. Each operation has a builder that fills a
 * Meltatec request, starts it from the common fixed input block made by
 * NORTAVELHelper.GetInFixedParam, and wraps it with NORTAVELHelper.GetMessage under a numeric
 * function code. Its paired reply reader casts the untyped reply; most readers turn a null reply
 * into Code -1 with a fixed gateway-error text, and a non-zero OutParam.Code into Code -1 with the
 * gateway's message, before mapping any fields. Prices and amounts travel as integers in units of
 * 1/10000, quantities pass through the helper's unit conversions, timestamps arrive as 14-digit
 * numbers read by GetTime, and text fields are trimmed by TrimEnd. The class declares no fields,
 * so calls share no state here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quant.Common.Models;
using Quant.Services;
using Quant.Core;
using Meltatec;
using System.Collections.ObjectModel;

namespace Quant.EvdeRo
{
    /// <summary>
    /// Overrides the per-operation hooks of NORTAVELTransferMessageBase; each method works only on
    /// its argument and the static lookups it calls.
    /// </summary>
    public class AGWMessageTransfer : NORTAVELTransferMessageBase
    {
        #region 登录相关

        public override NortavelMsg TransferLoginMessage(string fundID, string password
            , string orgID, string branchID)
        {
            // The login request carries only the fixed input block; no customer id is passed at
            // this stage, unlike the market-account query below.
            Meltatec.LoginReq req = new Meltatec.LoginReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(fundID, password, orgID, branchID, null);

            return NORTAVELHelper.GetMessage(830020, req);
        }

        public override Common.Models.BaseNortavelMessage TransferLoginResponse(object obj)
        {
            // The Accounts collection is created before any check, so callers get an empty
            // collection rather than null even when the reply is missing or failed.
            LoginParameter param = new LoginParameter();
            param.Accounts = new ObservableCollection<AccountInfo>();
            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            Meltatec.LoginRsp rsp = (Meltatec.LoginRsp)obj;
            // The gateway message is copied before the code check, so a failed login still reports
            // the gateway's own reason.
            param.Msg = rsp.OutParam.Msg;
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                return param;
            }
            param.Time = GetTime(rsp.OutParam.Time);
            // CustID is trimmed once here and reused for the account below so both hold the same
            // value.
            param.CustID = TrimEnd(rsp.OutParam.CustId);
            param.Code = 0;

            // The reply describes a single login account, so exactly one AccountInfo is built and
            // added.
            AccountInfo acc = new AccountInfo();
            acc.FundID = TrimEnd(rsp.OutParam.LoginAccountId);
            acc.CustID = param.CustID;
            acc.IsLoginEnabled = false;

            acc.MarketAccounts = new List<MarketAccount>();
            // Each market account is kept; if the reply lists two Shanghai accounts, the later one
            // becomes DefaultSHAccount.
            foreach (var account in rsp.OutParam.MarketAccounts)
            {
                MarketAccount market = new MarketAccount();
                market.SecuID = TrimEnd(account.Secuid);
                // Markets other than Shanghai and Shenzhen still produce a MarketAccount, but with
                // Market left unset and no default account changed.
                if (account.Market == Meltatec.MarketType.kMarketSSE)
                {
                    market.Market = "SH";
                    acc.DefaultSHAccount = market.SecuID;
                }
                else if (account.Market == Meltatec.MarketType.kMarketSZSE)
                {
                    market.Market = "SZ";
                    acc.DefaultSZAccount = market.SecuID;
                }
                acc.MarketAccounts.Add(market);
            }

            param.Accounts.Add(acc);

            return param;
        }

        #endregion

        #region 市场账户

        public override NortavelMsg TransferQueryMarketAccountMessage(string fundID, string custID, string password, string orgID, string branchID)
        {
            // Unlike the login request, this one passes custID into the fixed input block.
            Meltatec.GetMarketAccountReq req = new Meltatec.GetMarketAccountReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(fundID, password, orgID, branchID, custID);

            return NORTAVELHelper.GetMessage(830172, req);
        }

        public override BaseNortavelMessage TransferMarketAccountResponse(object obj)
        {
            // The reply carries its accounts in the same result block as the login reply.
            return TransferLoginResponse(obj == null ? null : new Meltatec.LoginRsp() { OutParam = ((Meltatec.GetMarketAccountRsp)obj).OutParam });
        }

        #endregion




        #region 持仓

        /// <summary>
        /// Builds a paged position query; the caller's message must be a StockPositionQueryMessage
        /// or the cast throws.
        /// </summary>
        public override NortavelMsg TransferQueryPositionMessage(Common.Models.BaseNortavelMessage msg)
        {
            StockPositionQueryMessage message = (StockPositionQueryMessage)msg;

            Meltatec.GetAccountPositionReq req = new Meltatec.GetAccountPositionReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);
            req.PageNum = message.PageNum;
            req.PageSize = message.PageSize;

            // Each requested stockholder id is appended to the fixed block's market-account list,
            // narrowing the query to those accounts.
            foreach (var accountID in message.AccountIDs)
            {
                req.InParam.MarketAccounts.Add(new Meltatec.MarketAccountParam { Secuid = accountID });
            }

            return NORTAVELHelper.GetMessage(830096, req);
        }

        /// <summary>
        /// Reads one page of positions; TotalNum and TotalPage are copied so the caller can ask for
        /// further pages.
        /// </summary>
        public override BaseNortavelMessage TransferStockPositionResponse(object obj)
        {
            StockPositionParameter param = new StockPositionParameter();
            param.Items = new ObservableCollection<StockPositionItem>();

            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            Meltatec.GetAccountPositionRsp rsp = (Meltatec.GetAccountPositionRsp)obj;
            Meltatec.OutFixedParam fixOut = rsp.OutParam;

            param.Msg = rsp.OutParam.Msg;
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                return param;
            }

            param.FundID = TrimEnd(fixOut.LoginAccountId);
            param.CustID = TrimEnd(fixOut.CustId);

            // Paging totals are set only on success; failed replies return before reaching here.
            param.TotalNum = rsp.TotalNum;
            param.TotalPage = rsp.TotalPage;

            param.AccountID = TrimEnd(fixOut.AccountId);

            foreach (var position in rsp.Positions)
            {
                StockPositionItem item = new StockPositionItem();

                item.AccountID = TrimEnd(position.Secuid);

                // The reply's market number is 1 for Shanghai and 2 for Shenzhen; any other value
                // leaves MarketID and Market at their defaults.
                if (position.Market == 1)
                {
                    item.MarketID = 1;
                    item.Market = "SH";
                }
                else if (position.Market == 2)
                {
                    item.MarketID = 2;
                    item.Market = "SZ";
                }


                // Trimming matters here: the two fixed codes below are compared by exact string,
                // so trailing padding would make them fall through to the dictionary lookup.
                item.StockCode = TrimEnd(position.ProductId);


                // These two codes are named directly and skip the stock dictionary, so they keep
                // the market chosen above and get no SelectedStock.
                if (item.StockCode == "888880")
                {
                    item.StockName = "上海标准券";
                }
                else if (item.StockCode == "131990")
                {
                    item.StockName = "深圳标准券";
                }
                else
                {
                    // A dictionary hit replaces Market with the stock's own value; a miss leaves
                    // StockName empty and the item is still added.
                    var stock = StockDictionary.GetStockByCode(item.StockCode, item.Market);
                    if (stock != null)
                    {
                        item.Market = stock.Market;
                        item.MarketName = stock.MarketName;
                        item.StockName = stock.StockName;
                        item.SelectedStock = stock;
                    }
                }

                // Both quantities go through the same helper with the raw market number, so unit
                // rules depend on the code and market together.
                item.Quantity = NORTAVELHelper.TranslateToSYVALIAUnit(item.StockCode, position.Market, position.BalanceVolume);
                item.AvailableQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(item.StockCode, position.Market, position.AvailableVolume);
                // HoldCost is in 1/10000 units: 123400 becomes 12.34.
                item.CostPrice = (decimal)(position.HoldCost / 10000.0);

                // The market name is looked up again from MarketID after the dictionary step, so
                // this value always replaces any MarketName set from the stock above.
                string market = StockDictionary.GetMarketByID(item.MarketID.ToString());
                item.MarketName = StockDictionary.GetMarketName(market);


                param.Items.Add(item);
            }

            return param;
        }

        #endregion




        #region 资金

        /// <summary>
        /// The cash query always asks for the CNY currency type; the FundMessage cast only checks
        /// the message type, as none of its fields are read.
        /// </summary>
        public override NortavelMsg TransferQueryFundMessage(Common.Models.BaseNortavelMessage msg)
        {
            FundMessage message = (FundMessage)msg;

            Meltatec.GetAccountCashReq req = new Meltatec.GetAccountCashReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);
            req.CurrencyType = Meltatec.CurrencyType.kCurrencyTypeCNY;

            return NORTAVELHelper.GetMessage(830094, req);
        }

        public override BaseNortavelMessage TransferFundResponse(object obj)
        {
            FundParameter param = new FundParameter();

            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            Meltatec.GetAccountCashRsp rsp = (Meltatec.GetAccountCashRsp)obj;
            Meltatec.OutFixedParam fixOut = rsp.OutParam;

            param.Msg = rsp.OutParam.Msg;
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                return param;
            }

            param.FundID = TrimEnd(fixOut.LoginAccountId);
            param.CustID = TrimEnd(fixOut.CustId);
            // StrategyId arrives as text and is converted to the partition number.
            param.PartitionNo = DataConvert.ToInt32(fixOut.StrategyId);
            // Only the first cash item is read; further items are ignored, and with no items both
            // amounts keep their defaults.
            if (rsp.Items.Count() > 0)
            {
                // CashValue 5000000 gives LeavesValue 500.00.
                param.LeavesValue = (decimal)(rsp.Items[0].CashValue / 10000.0);
                param.AvailableT0 = (decimal)(rsp.Items[0].Available / 10000.0);
            }

            return param;
        }

        #endregion



        #region 获取委托信息

        /// <summary>
        /// Builds a paged order list query from an OrderQueryMessage's page number and size.
        /// </summary>
        public override NortavelMsg TransferQueryOrderMessage(Common.Models.BaseNortavelMessage msg)
        {
            OrderQueryMessage message = (OrderQueryMessage)msg;

            Meltatec.QueryInstanceOrderListReq req = new Meltatec.QueryInstanceOrderListReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);
            req.PageNum = message.PageNum;
            req.PageSize = message.PageSize;

            return NORTAVELHelper.GetMessage(830040, req);
        }

        public override BaseNortavelMessage TransferQueryOrderResponse(object obj)
        {
            StockOrderParameter param = new StockOrderParameter();
            param.Items = new ObservableCollection<StockOrderItem>();

            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            Meltatec.QueryInstanceOrderListRsp rsp = (Meltatec.QueryInstanceOrderListRsp)obj;
            Meltatec.OutFixedParam fixOut = rsp.OutParam;

            param.Msg = rsp.OutParam.Msg;
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                return param;
            }

            // Header ids come from the fixed output block; every item below also repeats the login
            // account as its FundID.
            param.AccountID = TrimEnd(fixOut.AccountId);
            param.CustID = TrimEnd(fixOut.CustId);
            param.FundID = TrimEnd(fixOut.LoginAccountId);

            foreach (var order in rsp.Items)
            {
                StockOrderItem item = new StockOrderItem();
                item.FundID = TrimEnd(fixOut.LoginAccountId);
                item.AccountID = TrimEnd(order.Secuid);

                item.ID = TrimEnd(order.OrderId);
                item.StockCode = TrimEnd(order.ProductId);

                // The numeric market is turned into the market code text used as the key for the
                // stock dictionary lookup that follows.
                item.MarketID = (int)order.Market;
                item.Market = MarketManager.GetMarketByID(item.MarketID.ToString());

                StockInfoItem stock = StockDictionary.GetStockByCode(item.StockCode, item.Market);
                if (stock != null)
                {
                    item.StockName = stock.StockName;
                    item.SelectedStock = stock;
                }

                // The side text takes the cancel flag as well, so a cancel record can be labelled
                // differently from the order it cancels.
                item.TradeSide = NORTAVELHelper.GetTradeSide(order.Side);
                item.TradeSideText = NORTAVELHelper.GetTradeSideText(order.Side, order.CancelFlag);

                item.OrderStatus = NORTAVELHelper.TransferOrderStatus(order.Status);

                item.OrderPrice = (decimal)(order.Price / 10000.0);

                // Price fields are scaled by 1/10000 while volumes go through the unit helper; the
                // two conversions are separate.
                item.OrderQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(item.StockCode
                    , (int)order.Market, order.Volume);

                item.ExecPrice = (decimal)(order.AvgFilledPrice / 10000.0);

                item.CumQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(item.StockCode, (int)order.Market
                    , order.FilledVolume);

                // For a normal order the match quantity is the filled volume; for a cancel record
                // it is the cancelled volume.
                if (order.CancelFlag == Meltatec.CancelFlag.kCancelFlagF)
                {
                    item.MatchQuantity = order.FilledVolume;
                    item.CancelFlag = false;
                }
                else
                {
                    item.MatchQuantity = order.CancelVolume;
                    item.CancelFlag = true;

                    // A cancel record overrides the mapped status: a half or partly filled order
                    // becomes PartialCancelled, any other status becomes Cancelled.
                    if (item.OrderStatus == OrderStatus.HalfFilled
                        || item.OrderStatus == OrderStatus.PartialFilled)
                    {
                        item.OrderStatus = OrderStatus.PartialCancelled;
                    }
                    else
                    {
                        item.OrderStatus = OrderStatus.Cancelled;
                    }
                }

                // The conversion runs after the branch so that whichever volume was chosen is
                // converted exactly once.
                item.MatchQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(item.StockCode, (int)order.Market, item.MatchQuantity);

                item.RejectReason = TrimEnd(order.Msg);
                item.RejectReasonCode = order.Code.ToString();
                // A code of "0" counts as no error, so only non-zero codes copy the gateway
                // message into Remark.
                if (item.RejectReasonCode != "0")
                {
                    item.Remark = item.RejectReason;
                }

                item.TransactTime = GetTime(order.CreateTime);

                // The two reserve fields are copied as they arrive, without the 1/10000 scaling
                // used for prices.
                item.FrozenTradeValue = order.Reserve1;
                item.FrozenFee = order.Reserve2;

                param.Items.Add(item);
            }

            return param;
        }

        #endregion



        #region 获取交易成交

        /// <summary>
        /// Builds a paged trade list query; the reply is read by TransferQueryTradeResponse.
        /// </summary>
        public override NortavelMsg TransferQueryTradeMessage(Common.Models.BaseNortavelMessage msg)
        {
            TradeQueryMessage message = (TradeQueryMessage)msg;

            Meltatec.QueryInstanceTradeListReq req = new Meltatec.QueryInstanceTradeListReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);
            req.PageNum = message.PageNum;
            req.PageSize = message.PageSize;

            return NORTAVELHelper.GetMessage(830042, req);
        }

        public override BaseNortavelMessage TransferQueryTradeResponse(object obj)
        {
            StockTradeParameter param = new StockTradeParameter();
            param.Items = new ObservableCollection<StockTradeItem>();
            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            Meltatec.QueryInstanceTradeListRsp rsp = (Meltatec.QueryInstanceTradeListRsp)obj;
            param.Msg = rsp.OutParam.Msg;
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                return param;
            }
            param.Code = 0;

            List<StockTradeItem> list = new List<StockTradeItem>();
            foreach (var trade in rsp.Items)
            {
                StockTradeItem item = new StockTradeItem();
                // The match sequence number is used as the trade id as it arrives, without
                // trimming.
                item.ID = trade.MatchSeqno;
                item.AccountID = TrimEnd(trade.Secuid);
                item.FundID = TrimEnd(rsp.OutParam.LoginAccountId);
                item.OrderNo = TrimEnd(trade.OrderId);
                item.TradeSide = NORTAVELHelper.GetTradeSide((int)trade.Side);
                // Trades are always labelled as non-cancel records, so the side text is never the
                // cancel form.
                item.TradeSideText = NORTAVELHelper.GetTradeSideText((int)trade.Side, Meltatec.CancelFlag.kCancelFlagF);
                item.StockCode = TrimEnd(trade.ProductId);
                item.MatchType = NORTAVELHelper.ToSystemMatchType( trade.ExecType);
                item.MatchTypeText = NORTAVELHelper.ToSystemMatchTypeText(item.MatchType);

                item.MarketID = ((int)trade.Market);
                item.Market = MarketManager.GetMarketByID(item.MarketID.ToString());

                StockInfoItem stock = StockDictionary.GetStockByCode(item.StockCode, item.Market);
                if (stock != null)
                {
                    item.StockName = stock.StockName;
                    item.SelectedStock = stock;
                }

                item.LastPrice = (decimal)(trade.MatchPrice / 10000.0);

                item.LastQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(item.StockCode
                    , (int)trade.Market, Math.Abs(trade.MatchVolume));
                item.TradeValue = (decimal)(trade.FilledTurnover / 10000.0);

                item.TransactTime = GetTime(trade.TransactTime);

                list.Add(item);
            }

            // Trades are collected first and then sorted newest first by TransactTime; trades
            // whose time failed to parse get DateTime.MinValue and end up last.
            list = list.OrderByDescending(p => p.TransactTime).ToList();
            // A new collection replaces the empty one created at the start, so the sorted order is
            // what the caller sees.
            param.Items = new ObservableCollection<StockTradeItem>(list);

            return param;
        }
        #endregion




        #region 交易接口

        /// <summary>
        /// Each order becomes one limit-order detail in a single batch request; the same function
        /// code is used by the IPO, reverse repo, ETF and after-hours builders below.
        /// </summary>
        public override NortavelMsg TransferDoTradeMessage(Common.Models.BatchOrderStockMessage msg)
        {
            Meltatec.BatchOrderReq req = new Meltatec.BatchOrderReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);

            foreach (var order in msg.List)
            {
                Meltatec.OrderDetail detail = new Meltatec.OrderDetail();
                detail.ProductId = order.StockCode;
                detail.Market = NORTAVELHelper.TranslateToNORTAVELMarket(order.MarketID);
                detail.OrderSide = NORTAVELHelper.TranslateToNORTAVELOrderSide(order.TradeSide);
                detail.OrderType = Meltatec.OrderType.kOrderTypeLMT;
                // The cast truncates toward zero: a price of 12.34567 becomes 123456, and digits
                // past four decimals are dropped.
                detail.Price = (int)(order.Price * 10000);
                // Quantity goes the other way, into the gateway's unit, and is the mirror of
                // TranslateToSYVALIAUnit used on replies.
                detail.Qty = NORTAVELHelper.TranslateToNORTAVELUnit(order.StockCode, order.MarketID, order.OrderQuantity);
                detail.StockholderId = order.AccountID;

                req.Orders.Add(detail);
            }

            return NORTAVELHelper.GetMessage(830068, req);
        }

        /// <summary>
        /// Only reports whether the batch was accepted; param.List stays empty, as the reply yields
        /// no per-order entries here.
        /// </summary>
        public override BatchOrderStockParameter TransferDoTradeResponse(object obj)
        {
            BatchOrderStockParameter param = new BatchOrderStockParameter();
            param.List = new ObservableCollection<OrderStatusParameter>();

            Meltatec.BatchOrderRsp rsp = (Meltatec.BatchOrderRsp)obj;

            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            param.Code = 0;//接口没有将委托号返回的属性
            param.Msg = rsp.OutParam.Msg;

            // A failed batch keeps the gateway message but does not return early; both paths end
            // at the same return.
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
            }

            return param;
        }

        /// <summary>
        /// Reads a single order status push; unlike the query readers, the order fields are filled
        /// even when the push carries a non-zero code.
        /// </summary>
        public override BaseNortavelMessage TransferOrderStatusResponse(object obj)
        {
            OrderStatusParameter param = new OrderStatusParameter();
            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            Meltatec.OMSOrderMsg rsp = (Meltatec.OMSOrderMsg)obj;
            param.OrderNo = TrimEnd(rsp.OrderId);

            // Only the T flag marks a cancel; any other flag value maps to false.
            param.CancelFlag = rsp.CancelFlag == Meltatec.CancelFlag.kCancelFlagT;

            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                param.Msg = rsp.OutParam.Msg;
            }
            else
            {
                param.Code = 0;//接口没有将委托号返回的属性
            }

            param.StockCode = TrimEnd(rsp.ProductId);

            param.MarketID = (int)rsp.Market;
            // This lookup uses the numeric market id as text, while the order list reader uses the
            // market code from MarketManager.
            StockInfoItem stock = StockDictionary.GetStockByCode(param.StockCode, param.MarketID.ToString());
            if (stock != null)
            {
                param.Market = stock.Market;
                param.StockName = stock.StockName;
            }

            param.OrderStatus = NORTAVELHelper.TransferOrderStatus((int)rsp.Status);

            // Price 98700 becomes 9.87.
            param.Price = (decimal)(rsp.Price / 10000.0);

            param.OrderQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(param.StockCode, (int)rsp.Market, rsp.Volume);

            param.AccountID = TrimEnd(rsp.Secuid);

            param.TradeSide = NORTAVELHelper.GetTradeSide((int)rsp.Side);
            param.TradeSideText = NORTAVELHelper.GetTradeSideText((int)rsp.Side, rsp.CancelFlag);

            param.TransactTime = GetTime(rsp.OrderTime);

            return param;
        }

        /// <summary>
        /// Reads a fill push; the fund id is taken from OutParam.AccountId, whereas the list
        /// readers use LoginAccountId.
        /// </summary>
        public override BaseNortavelMessage TransferTradeReturnResponse(object obj)
        {
            TradeReturnParameter param = new TradeReturnParameter();
            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            Meltatec.StockMatchPush rsp = (Meltatec.StockMatchPush)obj;

            param.Msg = rsp.OutParam.Msg;
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                return param;
            }
            param.Code = 0;

            param.FundID = TrimEnd(rsp.OutParam.AccountId);
            param.AccountID = TrimEnd(rsp.Secuid);
            // The order id is trimmed and then converted to an int for OrderNo.
            param.OrderNo = DataConvert.ToInt32(TrimEnd(rsp.OrderId));
            param.StockCode = TrimEnd(rsp.Stkcode);
            param.MarketID = ((int)rsp.Market);
            StockInfoItem stock = StockDictionary.GetStockByCode(param.StockCode, param.MarketID.ToString());
            if (stock != null)
            {
                param.Market = stock.Market;
                param.StockName = stock.StockName;
                param.SelectedStock = stock;
            }

            param.MatchType = NORTAVELHelper.ToSystemMatchType(rsp.Matchtype);
            param.MatchTypeText = NORTAVELHelper.ToSystemMatchTypeText(param.MatchType);
            param.OrderPrice = (decimal)(rsp.Orderprice / 10000.0);
            param.OrderQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(param.StockCode, (int)rsp.Market, rsp.Orderqty);

            param.TradeSide = NORTAVELHelper.GetTradeSide((int)rsp.Side);
            // As in the trade list, a fill is always labelled with the non-cancel side text.
            param.TradeSideText = NORTAVELHelper.GetTradeSideText((int)rsp.Side, Meltatec.CancelFlag.kCancelFlagF);
            param.ExecID = TrimEnd(rsp.Matchcode);
            param.LastPrice = (decimal)(rsp.Matchprice / 10000.0);
            param.LastQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(param.StockCode, (int)rsp.Market, rsp.Matchqty);

            // Matchamt is scaled like a price: 1234500 becomes 123.45.
            param.TotalValueTrade = (decimal)(rsp.Matchamt / 10000.0);
            param.TransactTime = GetTime(rsp.Matchtime);

            return param;
        }

        /// <summary>
        /// Builds a cancel request for one earlier order, identified by OrigOrderNo.
        /// </summary>
        public override NortavelMsg TransferDoCancelMessage(Common.Models.BaseNortavelMessage msg)
        {
            Common.Models.CancelMessage message = (Common.Models.CancelMessage)msg;

            Meltatec.CancelOrderReq req = new Meltatec.CancelOrderReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);

            req.Order = new Meltatec.Order();
            req.Order.AccountId = message.AccountID;
            req.Order.ProductId = message.StockCode;
            // Market 1 selects Shanghai; any other id, including 0, is sent as Shenzhen.
            req.Order.Market = message.MarketID == 1 ? Meltatec.MarketType.kMarketSSE : Meltatec.MarketType.kMarketSZSE;
            // TradeSide is passed unchanged here, not through TranslateToNORTAVELOrderSide as in
            // the batch builders.
            req.Order.Side = message.TradeSide;
            req.Order.Volume = NORTAVELHelper.TranslateToNORTAVELUnit(message.StockCode, message.MarketID, message.OrderQuantity);
            // The original order number is sent twice: as the order's id and, as text, in the
            // OrderIds list.
            req.Order.OrderId = message.OrigOrderNo;

            req.OrderIds.Add(message.OrigOrderNo.ToString());

            return NORTAVELHelper.GetMessage(830070, req);
        }

        /// <summary>
        /// Reports only whether the cancel request was accepted; per-order results are read by
        /// TransferCancelOrderStatus.
        /// </summary>
        public override BaseNortavelMessage TransferDoCancelResponse(object obj)
        {
            StockCancelParameter param = new StockCancelParameter();
            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            Meltatec.CancelOrderRsp rsp = (Meltatec.CancelOrderRsp)obj;
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                param.Msg = rsp.OutParam.Msg;
                return param;
            }
            param.Code = 0;
            param.Msg = rsp.OutParam.Msg;

            return param;
        }

        /// <summary>
        /// Returns null instead of an error object when the reply is missing or failed, so callers
        /// must check for null.
        /// </summary>
        public override BaseNortavelMessage TransferCancelOrderStatus(object obj)
        {
            if (obj == null) return null;

            StockCancelParameter param = new StockCancelParameter();
            Meltatec.CancelOrderRsp rsp = (Meltatec.CancelOrderRsp)obj;

            if (rsp.OutParam.Code != 0) return null;
            // Only the first per-order result is read; its own code and message become the
            // parameter's result.
            param.Code = rsp.Items[0].Code;
            param.Msg = rsp.Items[0].Msg;
            param.OrderID = rsp.Items[0].OrderId;


            return param;
        }
        #endregion




        #region 新股申购

        /// <summary>
        /// Builds subscriptions exactly like TransferDoTradeMessage, as limit orders in one batch
        /// under the same function code.
        /// </summary>
        public override NortavelMsg TransferSubscribeNewStockMessage(BatchOrderStockMessage msg)
        {
            Meltatec.BatchOrderReq req = new Meltatec.BatchOrderReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);

            foreach (var order in msg.List)
            {
                Meltatec.OrderDetail detail = new Meltatec.OrderDetail();
                detail.ProductId = order.StockCode;
                detail.Market = NORTAVELHelper.TranslateToNORTAVELMarket(order.MarketID);
                detail.OrderSide = NORTAVELHelper.TranslateToNORTAVELOrderSide(order.TradeSide);
                detail.OrderType = Meltatec.OrderType.kOrderTypeLMT;
                detail.Price = (int)(order.Price * 10000);
                detail.Qty = NORTAVELHelper.TranslateToNORTAVELUnit(order.StockCode, order.MarketID, order.OrderQuantity);
                detail.StockholderId = order.AccountID;

                req.Orders.Add(detail);
            }

            return NORTAVELHelper.GetMessage(830068, req);
        }

        /// <summary>
        /// Requests quotas for the placeholder market type rather than a single market.
        /// </summary>
        public override NortavelMsg TransferQueryNewStockQuotaMessage(BaseNortavelMessage msg)
        {
            NewStockQuotaQueryMessage queryMessage = (NewStockQuotaQueryMessage)msg;

            var req = new Meltatec.GetNewSecurityQuotaListReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);
            req.Market = Meltatec.MarketType.kMarketPlaceholder;

            // For KC stocks the business type in the fixed block is set to 1; otherwise it keeps
            // whatever GetInFixedParam put there.
            if (queryMessage.IsKCStock)
            {
                req.InParam.BusinessType = 1;
            }

            return NORTAVELHelper.GetMessage(830184, req);
        }

        public override BaseNortavelMessage TransferQueryNewStockQuotaResponse(object obj)
        {
            NewStockQuotaParameter param = new NewStockQuotaParameter();
            param.Items = new ObservableCollection<NewStockQuotaItem>();

            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            var rsp = (Meltatec.GetNewSecurityQuotaListRsp)obj;
            param.Msg = rsp.OutParam.Msg;
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                return param;
            }

            param.Code = 0;

            var list = new List<NewStockQuotaItem>();
            // The local account is looked up once by the reply's account id and reused for every
            // quota row.
            var myAccount = AccountManager.GetAccount(TrimEnd(rsp.OutParam.AccountId));
            foreach (var item in rsp.Items)
            {
                NewStockQuotaItem quota = new NewStockQuotaItem();
                quota.FundID = TrimEnd(rsp.OutParam.AccountId);

                quota.MarketID = (int)item.Market;
                quota.Market = MarketManager.GetMarketByID(quota.MarketID.ToString());

                quota.MarketName = StockDictionary.GetMarket(quota.MarketID.ToString());

                // Maxqty is copied as it arrives, without the unit helper used for positions and
                // orders.
                quota.Quota = item.Maxqty;
                // Without a matching local account, AccountID is left unset; with one, Shanghai
                // rows take the default Shanghai account and every other market takes the default
                // Shenzhen account.
                if (myAccount != null)
                {
                    if (quota.Market == "SH")
                    {
                        quota.AccountID = myAccount.DefaultSHAccount;
                    }
                    else
                    {
                        quota.AccountID = myAccount.DefaultSZAccount;
                    }
                }

                list.Add(quota);
            }
            param.Items = new ObservableCollection<NewStockQuotaItem>(list);


            return param;
        }

        /// <summary>
        /// Asks for the list of new securities using only the fixed input block.
        /// </summary>
        public override NortavelMsg TransferNewStockListQueryMessage(BaseNortavelMessage msg)
        {
            Meltatec.GetNewSecurityListReq req = new Meltatec.GetNewSecurityListReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);

            return NORTAVELHelper.GetMessage(830178, req);
        }

        public override BaseNortavelMessage TransferNewStockListQueryResponse(object obj)
        {
            NewStockListParameter param = new NewStockListParameter();
            param.Items = new ObservableCollection<IPOInfo>();

            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            var rsp = (Meltatec.GetNewSecurityListRsp)obj;
            param.Msg = rsp.OutParam.Msg;
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                return param;
            }

            param.Code = 0;

            foreach (var security in rsp.Items)
            {
                IPOInfo item = new IPOInfo();
                item.SecurityID = TrimEnd(security.ProductId);
                item.SecurityName = TrimEnd(security.ProductName);
                // The market number becomes its digit character: 1 gives '1'.
                item.MarketID = (char)('0' + (int)security.Market);
                // Volume limits are copied as they arrive, without unit conversion.
                item.OnlineMinVol = security.LowerLimitVolume;
                item.OnlineLimit = security.UpperLimitVolume;
                // One online subscription unit is 1000 shares in Shanghai and 500 in Shenzhen.
                item.OnlineVolUnit = security.Market == Meltatec.MarketType.kMarketSSE ? 1000 : 500;
                // Price stays a double here: 123400 becomes 12.34.
                item.Price = security.LastPrice / 10000.0;

                param.Items.Add(item);
            }

            return param;
        }

        #endregion



        #region 逆回购

        /// <summary>
        /// Builds reverse repo orders the same way as ordinary trades, as limit orders under the
        /// batch function code.
        /// </summary>
        public override NortavelMsg TransferReverseRepurchaseMessage(BatchOrderStockMessage msg)
        {
            Meltatec.BatchOrderReq req = new Meltatec.BatchOrderReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);

            foreach (var order in msg.List)
            {
                Meltatec.OrderDetail detail = new Meltatec.OrderDetail();
                detail.ProductId = order.StockCode;
                detail.Market = NORTAVELHelper.TranslateToNORTAVELMarket(order.MarketID);
                detail.OrderSide = NORTAVELHelper.TranslateToNORTAVELOrderSide(order.TradeSide);
                detail.OrderType = Meltatec.OrderType.kOrderTypeLMT;
                detail.Price = (int)(order.Price * 10000);
                detail.Qty = NORTAVELHelper.TranslateToNORTAVELUnit(order.StockCode, order.MarketID, order.OrderQuantity);
                detail.StockholderId = order.AccountID;

                req.Orders.Add(detail);
            }

            return NORTAVELHelper.GetMessage(830068, req);
        }
        #endregion


        #region ETF申赎

        /// <summary>
        /// Builds ETF creation and redemption orders as limit orders like the other batch builders.
        /// </summary>
        public override NortavelMsg TransferDoETFRedemptionMessage(BatchOrderStockMessage msg)
        {
            Meltatec.BatchOrderReq req = new Meltatec.BatchOrderReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);

            foreach (var order in msg.List)
            {
                Meltatec.OrderDetail detail = new Meltatec.OrderDetail();
                detail.ProductId = order.StockCode;
                detail.Market = NORTAVELHelper.TranslateToNORTAVELMarket(order.MarketID);
                detail.OrderSide = NORTAVELHelper.TranslateToNORTAVELOrderSide(order.TradeSide);
                detail.OrderType = Meltatec.OrderType.kOrderTypeLMT;
                // The price is always sent as 0 for these orders, whatever the caller's order
                // price.
                detail.Price = 0;
                detail.Qty = NORTAVELHelper.TranslateToNORTAVELUnit(order.StockCode, order.MarketID, order.OrderQuantity);
                detail.StockholderId = order.AccountID;

                req.Orders.Add(detail);
            }

            return NORTAVELHelper.GetMessage(830068, req);
        }
        #endregion


        #region 科创板盘后定价
        public override NortavelMsg TransferKCAfterHoursPricingMessage(BatchOrderStockMessage msg)
        {
            //把批量委托的消息进行转换，转成SDK需要的格式
            Meltatec.BatchOrderReq req = new Meltatec.BatchOrderReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);
            foreach (var order in msg.List)
            {
                Meltatec.OrderDetail detail = new Meltatec.OrderDetail();
                detail.ProductId = order.StockCode;
                detail.Market = NORTAVELHelper.TranslateToNORTAVELMarket(order.MarketID);
                detail.OrderSide = NORTAVELHelper.TranslateToNORTAVELOrderSide(order.TradeSide);
                detail.OrderType = Meltatec.OrderType.kOrderTypeLMT;
                detail.Price = (int)(order.Price * 10000);
                detail.Qty = NORTAVELHelper.TranslateToNORTAVELUnit(order.StockCode, order.MarketID, order.OrderQuantity);
                detail.StockholderId = order.AccountID;

                req.Orders.Add(detail);
            }

            return NORTAVELHelper.GetMessage(830068, req);
        }
        #endregion

        #region 出入金

        /// <summary>
        /// A FundTransferType of 2 sends money out; any other value, including 0, is treated as
        /// money in.
        /// </summary>
        public override NortavelMsg TransferFundCutInAndOutMessage(BaseNortavelMessage msg)
        {
            FundMessage fundMsg = (FundMessage)msg;
            Meltatec.FundInAndOutReq.FundSide fundSide = Meltatec.FundInAndOutReq.FundSide.kFundIn;
            if (fundMsg.FundTransferType == 2)
            {
                fundSide = Meltatec.FundInAndOutReq.FundSide.kFundOut;
            }

            Meltatec.FundInAndOutReq req = new Meltatec.FundInAndOutReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);
            req.fund_side = fundSide;
            // The amount is scaled and truncated: 100.12345 becomes 1001234.
            req.FundAmount = (Int64)(fundMsg.FundAmount * 10000);

            return NORTAVELHelper.GetMessage(830032, req);
        }

        /// <summary>
        /// Reports only success or failure of the transfer; no amounts are read from the reply.
        /// </summary>
        public override BaseNortavelMessage TransferFundCutInAndOutResponse(object obj)
        {
            FundParameter param = new FundParameter();

            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            Meltatec.FundInAndOutRsp rsp = (Meltatec.FundInAndOutRsp)obj;

            param.Msg = rsp.OutParam.Msg;
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                return param;
            }

            param.Code = 0;

            return param;
        }

        /// <summary>
        /// Asks for the bank-side account cash using only the fixed input block; read by
        /// TransferBankFundQueryResponse.
        /// </summary>
        public override NortavelMsg TransferBankFundQueryMessage(BaseNortavelMessage msg)
        {
            Meltatec.GetJZJYAccountCashReq req = new Meltatec.GetJZJYAccountCashReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);

            return NORTAVELHelper.GetMessage(830174, req);
        }

        public override BaseNortavelMessage TransferBankFundQueryResponse(object obj)
        {
            FundParameter param = new FundParameter();

            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            Meltatec.GetJZJYAccountCashRsp rsp = (Meltatec.GetJZJYAccountCashRsp)obj;

            param.Msg = rsp.OutParam.Msg;
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                return param;
            }

            param.Code = 0;
            // The available amount of the bank-side account goes into LeavesValue; with no cash
            // item the amounts stay at their defaults.
            if (rsp.Item != null)
            {
                param.FundID = TrimEnd(rsp.Item.AccountId);
                param.LeavesValue = (decimal)(rsp.Item.Available / 10000.0);
            }

            return param;
        }

        /// <summary>
        /// Asks for transfer history using only the fixed input block; the reply is read by
        /// TransferFundCutInAndOutHistoryResponse.
        /// </summary>
        public override NortavelMsg TransferFundCutInAndOutHistoryMessage(BaseNortavelMessage msg)
        {
            Meltatec.GetFundInAndOutHistoryReq req = new Meltatec.GetFundInAndOutHistoryReq();
            req.InParam = NORTAVELHelper.GetInFixedParam(msg);

            return NORTAVELHelper.GetMessage(830176, req);
        }

        public override BaseNortavelMessage TransferFundCutInAndOutHistoryResponse(object obj)
        {
            // Each history record becomes its own FundParameter in Parameters; the outer object
            // only carries the result code and message.
            FundParameter param = new FundParameter();
            param.Parameters = new ObservableCollection<FundParameter>();

            if (obj == null)
            {
                param.Code = -1;
                param.Msg = "网关服务异常";
                return param;
            }

            Meltatec.GetFundInAndOutHistoryRsp rsp = (Meltatec.GetFundInAndOutHistoryRsp)obj;

            param.Msg = rsp.OutParam.Msg;
            if (rsp.OutParam.Code != 0)
            {
                param.Code = -1;
                return param;
            }

            param.Code = 0;

            List<FundParameter> list = new List<FundParameter>();
            foreach (var record in rsp.Items)
            {
                FundParameter item = new FundParameter();
                item.Index = (int)record.Index;
                // The date (yyyyMMdd) and time (HHmmss) are joined into the gateway's
                // yyyyMMddHHmmss form.
                item.DateTime = GetTime((Int64)record.Date * 1000000 + record.TransactTime);
                item.FundID = TrimEnd(record.AccountId);
                // The direction is carried by fund_side, so the amount is kept unsigned.
                item.Amount = (decimal)(Math.Abs(record.FundAmount) / 10000.0);
                item.Remark = TrimEnd(record.Remark);
                // Records marked FundIn get the first label; every other side value gets the
                // second.
                if (record.fund_side == Meltatec.FundInAndOutRecord.FundSide.kFundIn)
                {
                    item.TransferSide = "集中交易转顶点";
                }
                else
                {
                    item.TransferSide = "顶点转集中交易";
                }

                list.Add(item);
            }

            // Newest first.
            list = list.OrderByDescending(p => p.DateTime).ToList();
            param.Parameters = new ObservableCollection<FundParameter>(list);

            return param;
        }
        #endregion


        #region 其他

        /// <summary>
        /// Null and empty both become string.Empty, so mapped text fields never hold null;
        /// otherwise only trailing whitespace is removed.
        /// </summary>
        private static string TrimEnd(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return s.TrimEnd();
        }

        /// <summary>
        /// Reads a number written as yyyyMMddHHmmss; anything shorter than 14 digits, including 0,
        /// gives DateTime.MinValue, and digits after the fourteenth are ignored.
        /// </summary>
        private static DateTime GetTime(Int64 time)
        {
            string str = time.ToString();
            int length = str.Length;
            if (length < 14)
                return DateTime.MinValue;
            // Each field is cut at a fixed offset: four digits of year, then two digits each for
            // month, day, hour, minute and second.
            int year = DataConvert.ToInt32(str.Substring(0, 4));
            int month = DataConvert.ToInt32(str.Substring(4, 2));
            int day = DataConvert.ToInt32(str.Substring(6, 2));
            int hour = DataConvert.ToInt32(str.Substring(8, 2));
            int minute = DataConvert.ToInt32(str.Substring(10, 2));
            int second = DataConvert.ToInt32(str.Substring(12, 2));

            // Values out of calendar range, such as month 13, make the DateTime constructor throw.
            return new DateTime(year, month, day, hour, minute, second);
        }

        #endregion
    }
}
