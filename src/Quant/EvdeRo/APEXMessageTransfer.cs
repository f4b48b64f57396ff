/*
 * Converts between the client's own message models and the gateway's request and reply objects for
 * login, accounts, positions, cash, orders, trades, cancels, bank transfers, new stocks, repo, ETF
 * and after-hours business. Each request builder fills the shared fixed parameters through
 * NORTAVELHelper.GetInFixedParam, adds the operation's own fields, and wraps the result with a
 * function code through NORTAVELHelper.GetMessage. Most reply mappers cast the raw reply and set
 * Code -1 on a null reply or a nonzero OutParam.Code; otherwise they set Code 0 and copy fields
 * across. Prices and amounts cross as integers scaled by 10000, and volumes go through per-stock
 * unit conversions in both directions.
 */
using System.Collections.Generic;
using Quant.Common.Models;
using Quant.Common.Utils;
using Quant.Core;
using Quant.EvdeRo;
using Quant.Services;
using Quant.Common;
using QuantMsg = Quant.Common.Models;
using Meltatec;
using System.Collections.ObjectModel;
using System.Linq;
using System;

namespace Quant.EvdeRo
{
    /// <summary>
    /// The class holds no fields of its own; the only outside state it reads is
    /// AccountManager.Account, in the cash reply. Each Transfer...Response casts its object
    /// argument to exactly one reply type, so passing the reply of a different operation throws
    /// InvalidCastException.
    /// </summary>
    public class APEXMessageTransfer: NORTAVELTransferMessageBase
    {
        #region 登录
        /// <summary>
        /// Login sends the fund ID, password, and org and branch IDs, with null in the customer-ID
        /// slot. The CustID that the login reply returns is what the market-account query later
        /// passes in that slot.
        /// </summary>
        public override NortavelMsg TransferLoginMessage(string fundID, string password, string orgID, string branchID)
        {
            var request = new Meltatec.LoginReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(fundID, password, orgID, branchID, null)
            };            
            // GetMessage pairs the request with its function code. Each operation here has its own
            // code, except the batch-order operations noted at TransferDoTradeMessage.
            return NORTAVELHelper.GetMessage(830020, request);
        }

        /// <summary>
        /// 登录返回报文
        /// </summary>
        /// <returns></returns>
        public override QuantMsg.BaseNortavelMessage TransferLoginResponse(object obj)
        {
            // The reply is checked in two stages. A null object yields Code -1 with a fixed
            // gateway-error text. A nonzero OutParam.Code yields Code -1 with the gateway's own
            // message, which is copied before the check so that callers can show it.
            var msg = new Quant.Common.Models.LoginParameter();
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            // A non-null argument of any other type throws InvalidCastException here rather than
            // returning Code -1.
            var response = (Meltatec.LoginRsp)obj;
            msg.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                msg.Code = -1;
                return msg;
            }
            // Login is the one reply whose Time goes through the three-argument GetDateTime
            // overload with 6 and 8. The other mappers use the one-argument form, so keep this
            // call as it is when copying code between them.
            msg.Time = DateTimeUtils.GetDateTime(response.OutParam.Time, 6, 8);            
            // CustID is set only on success, and it is the value the market-account query needs.
            msg.CustID = response.OutParam.CustId;
            msg.Code = 0;

            var account = new AccountInfo();
            account.CustID = msg.CustID;
            account.IsLoginEnabled = false;
            return msg;
        }
        #endregion

        #region 查询市场账户
        /// <summary>
        /// 查询交易账户请求
        /// </summary>
        /// <param name="fundID"></param>
        /// <param name="custID"></param>
        /// <param name="password"></param>
        /// <param name="orgID"></param>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public override NortavelMsg TransferQueryMarketAccountMessage(string fundID, string custID, string password, string orgID, string branchID)
        {
            // Here the CustID from the login reply fills the customer-ID slot that the login
            // request itself leaves null.
            var request = new Meltatec.GetMarketAccountReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(fundID, password, orgID, branchID, custID)
            };
            return NORTAVELHelper.GetMessage(830172, request);
        }
        /// <summary>
        /// 查询交易账户返回
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override QuantMsg.BaseNortavelMessage TransferMarketAccountResponse(object obj)
        {
            // Accounts is created before any check, so even a failed reply gives callers an empty,
            // non-null collection. The other list-returning mappers do the same with Items.
            var msg = new QuantMsg.LoginParameter();
            msg.Accounts = new ObservableCollection<AccountInfo>();
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            var response = (Meltatec.GetMarketAccountRsp)obj;
            msg.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                msg.Code = -1;
                return msg;
            }
            msg.Time = DateTimeUtils.GetDateTime(response.OutParam.Time);
            msg.CustID = response.OutParam.CustId;
            msg.Code = 0;
            // All market accounts are gathered under one AccountInfo. On success, Accounts
            // therefore holds exactly one entry, whatever the number of market accounts returned,
            // including none.
            AccountInfo account = new AccountInfo();
            account.MarketAccounts = new List<MarketAccount>();
            foreach (var item in response.OutParam.MarketAccounts)
            {
                var secAccount = new MarketAccount
                {
                    SecuID = item.Secuid,
                    Market = MarketManager.GetMarketByID(((int)item.Market).ToString())
                };
                // Only SSE and SZSE accounts become defaults. When one market has several
                // accounts, the last one in reply order wins, because each overwrites the
                // previous. Every account, default or not, is still added to MarketAccounts.
                if (item.Market == Meltatec.MarketType.kMarketSSE)
                {
                    account.DefaultSHAccount = secAccount.SecuID;
                }
                else if (item.Market == Meltatec.MarketType.kMarketSZSE)
                {
                    account.DefaultSZAccount = secAccount.SecuID;
                }
                account.MarketAccounts.Add(secAccount);
            }
            msg.Accounts.Add(account);
            return msg;
        }
        #endregion

        #region 查询持仓
        public override NortavelMsg TransferQueryPositionMessage(BaseNortavelMessage msg)
        {
            // The cast requires a StockPositionQueryMessage; any other BaseNortavelMessage subtype
            // throws InvalidCastException.
            var message = (Quant.Common.Models.StockPositionQueryMessage)msg;
            var assetRequest = new Meltatec.GetAccountPositionReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(msg),
                PageSize = message.PageSize,
                PageNum = message.PageNum
            };
            // Each requested ID is appended as a MarketAccountParam to the fixed parameters; an
            // empty AccountIDs list adds none.
            foreach (var id in message.AccountIDs)
            {
                assetRequest.InParam.MarketAccounts.Add(new Meltatec.MarketAccountParam() { Secuid = id });
            }

            return NORTAVELHelper.GetMessage(830096, assetRequest);
        }
        public override QuantMsg.BaseNortavelMessage TransferStockPositionResponse(object obj)
        {
            var msg = new Quant.Common.Models.StockPositionParameter();
            msg.Items = new ObservableCollection<StockPositionItem>();
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            var response = (Meltatec.GetAccountPositionRsp)obj;
            msg.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                msg.Code = -1;
                return msg;
            }
            var outParam = response.OutParam;
            msg.Code = 0;
            // Paging totals come from the reply's top level rather than from OutParam, which lets
            // callers request further pages through PageNum.
            msg.TotalNum = response.TotalNum;
            msg.TotalPage = response.TotalPage;
            foreach (var item in response.Positions)
            {
                var position = new Quant.Common.Models.StockPositionItem();
                position.AccountID = item.Secuid;
                // MarketID keeps the raw numeric market. Its string form is the key for both
                // stock-dictionary lookups below.
                position.MarketID = item.Market;
                position.StockCode = item.ProductId;
                // When the code is not in the stock dictionary, the lookup gives null and the
                // display fields stay at their defaults. Quantities, cost and market name are
                // still filled.
                var stockInfo = Quant.Services.StockDictionary.GetStockByCode(position.StockCode, position.MarketID.ToString());
                if (stockInfo != null)
                {
                    position.Market = stockInfo.Market;
                    position.MarketName = stockInfo.MarketName;
                    position.StockName = stockInfo.StockName;
                    position.SelectedStock = stockInfo;
                }
                // Volumes arrive in gateway units and are converted per stock and market into the
                // client's unit. Orders go the other way through TranslateToNORTAVELUnit.
                position.Quantity = NORTAVELHelper.TranslateToSYVALIAUnit(position.StockCode, item.Market, item.BalanceVolume);
                position.AvailableQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(position.StockCode, item.Market, item.AvailableVolume);
                // HoldCost is a scaled integer; for example, 125000 becomes 12.5 through the
                // decimal division.
                position.CostPrice = item.HoldCost / 10000.0M;
                // This overwrites the MarketName taken from stock info above, so the name always
                // comes from the market-ID lookup.
                string market = StockDictionary.GetMarketByID(position.MarketID.ToString());
                position.MarketName = StockDictionary.GetMarketName(market);
                msg.Items.Add(position);
            }
            return msg;
        }
        #endregion

        #region 资金查询
        /// <summary>
        /// Cash is queried with the fixed parameters alone, with no paging or account filter; the
        /// reply is narrowed to the logged-in fund afterwards.
        /// </summary>
        public override NortavelMsg TransferQueryFundMessage(BaseNortavelMessage msg)
        {
            var message = (Quant.Common.Models.FundMessage)msg;
            var assetRequest = new Meltatec.GetAccountCashReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(msg)
            };
            return NORTAVELHelper.GetMessage(830094, assetRequest);
        }
        public override QuantMsg.BaseNortavelMessage TransferFundResponse(object obj)
        {
            var msg = new Quant.Common.Models.FundParameter();
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            var response = (Meltatec.GetAccountCashRsp)obj;
            msg.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                msg.Code = -1;
                return msg;
            }
            msg.Code = 0;
            // Of all the cash items returned, only the first whose AccountId equals the logged-in
            // account's FundID is used. With no items, no logged-in account, or no match, the
            // result still has Code 0, but FundID and every amount stay at their defaults.
            if (response.Items.Count > 0)
            {
                var account = AccountManager.Account;
                if (account != null)
                {
                    var item = response.Items.FirstOrDefault(p => p.AccountId == account.FundID);
                    if (item != null)
                    {
                        msg.FundID = item.AccountId;
                        // Each amount is divided by 10000, so an Available of 5000000 becomes 500.
                        msg.AvailableT0 = item.Available / 10000.0M;
                        msg.FrozenValue = item.CashLocked / 10000.0M;
                        msg.LeavesValue = item.Balance / 10000.0M;
                        msg.AssetValue = item.AssetValue / 10000.0M;
                        msg.StockValue = item.StkValue / 10000.0M;
                    }
                }
            }
            return msg;
        }
        #endregion


        #region 委托查询

        /// <summary>
        /// The cast requires an OrderQueryMessage, whose page number and size are sent along with
        /// the fixed parameters.
        /// </summary>
        public override NortavelMsg TransferQueryOrderMessage(BaseNortavelMessage msg)
        {
            var message = (Quant.Common.Models.OrderQueryMessage)msg;
            var request = new Meltatec.QueryInstanceOrderListReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(msg),
                PageNum = message.PageNum,
                PageSize = message.PageSize
            };

            return NORTAVELHelper.GetMessage(830040, request);
        }
        public override QuantMsg.BaseNortavelMessage TransferQueryOrderResponse(object obj)
        {
            var msg = new Quant.Common.Models.StockOrderParameter();
            msg.Items = new ObservableCollection<StockOrderItem>();
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            var response = (Meltatec.QueryInstanceOrderListRsp)obj;
            msg.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                msg.Code = -1;
                return msg;
            }            
            msg.Code = 0;
            // Rows are gathered into a plain list first so that they can be sorted before the
            // observable collection is built.
            var orders = new List<StockOrderItem>();
            foreach (var item in response.Items)
            {
                var order = new Quant.Common.Models.StockOrderItem();
                order.AccountID = item.Secuid;
                // FundID comes from the reply's login account and is the same for every row, while
                // AccountID is each row's own shareholder account.
                order.FundID = response.OutParam.LoginAccountId;
                order.ID = item.OrderId;
                order.StockCode = item.ProductId;
                order.MarketID = (int)item.Market;
                var stockInfo = Quant.Services.StockDictionary.GetStockByCode(order.StockCode, order.MarketID.ToString());
                if (stockInfo != null)
                {
                    order.Market = stockInfo.Market;
                    order.StockName = stockInfo.StockName;
                    order.SelectedStock = stockInfo;
                }
                order.TradeSide = NORTAVELHelper.GetTradeSide(item.Side);
                // TradeSide is derived from the side alone, while the side text is derived from
                // both the side and the cancel flag.
                order.TradeSideText = NORTAVELHelper.GetTradeSideText(item.Side, item.CancelFlag);
                //普通委托状态映射
                order.OrderStatus = NORTAVELHelper.TransferOrderStatus(item.Status);
                // The order price and the average fill price are divided by 10000; for example,
                // 105000 becomes 10.5.
                order.OrderPrice = item.Price / 10000.0M;
                order.OrderQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(order.StockCode, (int)item.Market, item.Volume);
                //成交均价
                order.ExecPrice = item.AvgFilledPrice / 10000.0M;
                //成交数量
                order.CumQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(order.StockCode, (int)item.Market, item.FilledVolume);
                if (item.CancelFlag == Meltatec.CancelFlag.kCancelFlagF)//撤单标志 T-是， F-否
                {
                    order.MatchQuantity = item.FilledVolume; //成交数量
                    order.CancelFlag = false;
                }
                else
                {
                    // For a cancel row, MatchQuantity holds the cancelled volume instead of the
                    // filled one, and the gateway status is overridden. A partial fill or partial
                    // cancel becomes PartCancelComplate, and any other status becomes Cancel. Both
                    // branches leave MatchQuantity in gateway units until the shared conversion
                    // below.
                    order.MatchQuantity = item.CancelVolume;
                    order.CancelFlag = true;
                    //部成或部撤
                    if (order.OrderStatus == OrderStatus.PartCancel ||
                        order.OrderStatus == OrderStatus.PartFill)
                    {
                        order.OrderStatus = OrderStatus.PartCancelComplate;
                    }
                    else
                    {
                        order.OrderStatus = OrderStatus.Cancel;
                    }
                }
                //撤销的申报数量（submitQty-curQty）需要换算到优矿股票单位
                order.MatchQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(order.StockCode, (int)item.Market, order.MatchQuantity);
                // Reject text is copied for every row, but it moves into Remark only when the code
                // is not "0", so accepted orders keep Remark at its default.
                order.RejectReason = item.Msg;
                order.RejectReasonCode = item.Code.ToString();

                if (order.RejectReasonCode != "0")
                {
                    order.Remark = order.RejectReason;
                }
                order.TransactTime = DateTimeUtils.GetDateTime(item.CreateTime);
                // The two reserve fields are stored as they arrive, with no division by 10000.
                order.FrozenTradeValue = item.Reserve1;
                order.FrozenFee = item.Reserve2;
                orders.Add(order);     
            }
            // Rows are sorted newest first. OrderByDescending is a stable sort, so rows with equal
            // times keep the gateway's order.
            orders = orders.OrderByDescending(p => p.TransactTime).ToList();
            msg.Items = new ObservableCollection<StockOrderItem>(orders);            
            return msg;
        }
        #endregion

        #region 成交查询
        public override NortavelMsg TransferQueryTradeMessage(BaseNortavelMessage msg)
        {
            var message = (Quant.Common.Models.TradeQueryMessage)msg;
            // Like the order query, this sends the query's page number and size with the fixed
            // parameters; the cast requires a TradeQueryMessage.
            var request = new Meltatec.QueryInstanceTradeListReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(msg),
                PageNum = message.PageNum,
                PageSize = message.PageSize
            };
            return NORTAVELHelper.GetMessage(830042, request);
        }
        public override QuantMsg.BaseNortavelMessage TransferQueryTradeResponse(object obj)
        {
            var msg = new Quant.Common.Models.StockTradeParameter();
            msg.Items = new ObservableCollection<StockTradeItem>();
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            var response = (Meltatec.QueryInstanceTradeListRsp)obj;
            msg.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                msg.Code = -1;
                return msg;
            }
            msg.Code = 0;
            var stockTradeItems = new List<StockTradeItem>();
            foreach (var item in response.Items)
            {
                var stockTradeItem = new Quant.Common.Models.StockTradeItem();
                // ID is the match sequence number, while OrderNo is the order ID the fill belongs
                // to.
                stockTradeItem.ID = item.MatchSeqno;
                stockTradeItem.AccountID = item.Secuid;
                stockTradeItem.FundID = response.OutParam.LoginAccountId;
                stockTradeItem.OrderNo = item.OrderId;
                stockTradeItem.TradeSide = NORTAVELHelper.GetTradeSide((int)(item.Side));
                // Every trade row's side text is built with the not-cancelled flag.
                stockTradeItem.TradeSideText = NORTAVELHelper.GetTradeSideText((int)item.Side, Meltatec.CancelFlag.kCancelFlagF);
                stockTradeItem.StockCode = item.ProductId;
                stockTradeItem.MatchType = NORTAVELHelper.ToSystemMatchType(item.ExecType);
                // The text is derived from the already-mapped MatchType, so this line must stay
                // after the one above it.
                stockTradeItem.MatchTypeText = NORTAVELHelper.ToSystemMatchTypeText(stockTradeItem.MatchType);
                stockTradeItem.MarketID = (int)item.Market;
                var stockInfo = Quant.Services.StockDictionary.GetStockByCode(stockTradeItem.StockCode, stockTradeItem.MarketID.ToString());
                if (stockInfo != null)
                {
                    stockTradeItem.Market = stockInfo.Market;
                    stockTradeItem.StockName = stockInfo.StockName;
                    stockTradeItem.SelectedStock = stockInfo;
                }

                stockTradeItem.LastPrice = item.MatchPrice / 10000.0M;
                // The sign of MatchVolume is dropped before conversion, so a volume of -300 is
                // converted as 300.
                stockTradeItem.LastQuantity = Quant.EvdeRo.NORTAVELHelper.TranslateToSYVALIAUnit(stockTradeItem.StockCode, (int)item.Market, Math.Abs(item.MatchVolume));
                //成交金额
                stockTradeItem.TradeValue = item.FilledTurnover / 10000.0M;
                stockTradeItem.TransactTime = DateTimeUtils.GetDateTime(item.TransactTime);
                stockTradeItems.Add(stockTradeItem);
            }
            // Trades are sorted newest first, as orders are.
            stockTradeItems = stockTradeItems.OrderByDescending(p => p.TransactTime).ToList();
            msg.Items = new ObservableCollection<StockTradeItem>(stockTradeItems);
            return msg;
        }

        #endregion

        #region 报单

        /// <summary>
        /// Code 0 here means only that the batch reply succeeded. Each entry in List carries its
        /// own Code and Msg, so callers must check every entry as well.
        /// </summary>
        public override BatchOrderStockParameter TransferDoTradeResponse(object obj)
        {
            var batchOrder = new BatchOrderStockParameter();
            batchOrder.List = new ObservableCollection<OrderStatusParameter>();
            if (obj == null)
            {
                batchOrder.Code = -1;
                batchOrder.Msg = "网关服务异常";
                return batchOrder;
            }
            var response = (Meltatec.BatchOrderRsp)obj;
            //域结果及说明
            batchOrder.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                batchOrder.Code = -1;
                return batchOrder;
            }
            batchOrder.Code = 0;
            foreach (var item in response.Orders)
            {
                var order = new QuantMsg.OrderStatusParameter();
                order.OrderNo = item.OrderId;
                order.Code = item.Code;
                order.Msg = item.Msg;
                batchOrder.List.Add(order);
            }
            batchOrder.Msg = response.OutParam.Msg;
            return batchOrder;
        }

        /// <summary>
        /// An order-status push has no OutParam to check, so any non-null object is reported with
        /// Code 0.
        /// </summary>
        public override QuantMsg.BaseNortavelMessage TransferOrderStatusResponse(object obj)
        {
            QuantMsg.OrderStatusParameter msg = new QuantMsg.OrderStatusParameter();
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            var response = (Meltatec.OMSOrderMsg)obj;
            msg.Code = 0;
            msg.OrderNo = response.OrderId;
            msg.StockCode = response.ProductId;
            msg.MarketID = (int)response.Market;
            // Unlike the order-query rows, SelectedStock is not set here; only Market and
            // StockName come from the dictionary.
            var stockInfo = Quant.Services.StockDictionary.GetStockByCode(msg.StockCode, msg.MarketID.ToString());
            if (stockInfo != null)
            {
                msg.Market = stockInfo.Market;
                msg.StockName = stockInfo.StockName;
            }
            msg.OrderStatus = NORTAVELHelper.TransferOrderStatus((int)response.Status);
            msg.Price = response.Price / 10000.0M;
            msg.OrderQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(msg.StockCode, (int)response.Market, response.Volume);
            msg.AccountID = response.Secuid;
            // CancelFlag is true only for kCancelFlagT; any other flag value counts as not
            // cancelled.
            msg.CancelFlag = response.CancelFlag == Meltatec.CancelFlag.kCancelFlagT;
            msg.TradeSide = Quant.EvdeRo.NORTAVELHelper.GetTradeSide((int)response.Side);
            msg.TradeSideText = Quant.EvdeRo.NORTAVELHelper.GetTradeSideText((int)response.Side, response.CancelFlag);
            msg.CumQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(msg.StockCode, (int)response.Market, response.FilledVolume);
            msg.TransactTime = DateTimeUtils.GetDateTime(response.OrderTime);
            return msg;
        }

        /// <summary>
        /// Every order in the batch becomes a limit order. Market and side are translated to
        /// gateway values, and the quantity is converted to gateway units, the reverse of the
        /// conversion the reply mappers apply. Unlike the subscription batch, no StockholderId is
        /// set.
        /// </summary>
        public override NortavelMsg TransferDoTradeMessage(BatchOrderStockMessage message)
        {
            var batchOrder = new Meltatec.BatchOrderReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(message)
            };
            // The price is scaled by 10000 and cast to int, which drops anything past the fourth
            // decimal; for example, 10.25 becomes 102500 and 10.00005 becomes 100000.
            foreach (var item in message.List)
            {
                //报价类型和数量单位换算
                var order = new Meltatec.OrderDetail()
                {
                    ProductId = item.StockCode,
                    Market = Quant.EvdeRo.NORTAVELHelper.TranslateToNORTAVELMarket(item.MarketID),
                    OrderSide = Quant.EvdeRo.NORTAVELHelper.TranslateToNORTAVELOrderSide(item.TradeSide),
                    OrderType = Meltatec.OrderType.kOrderTypeLMT,
                    Price = (int)(item.Price * 10000),
                    Qty = Quant.EvdeRo.NORTAVELHelper.TranslateToNORTAVELUnit(item.StockCode, item.MarketID, item.OrderQuantity)
                };
                batchOrder.Orders.Add(order);
            }
            // Orders, new-stock subscriptions and ETF creations all go out under 830068, as do
            // repo and after-hours orders through the subscription builder. They differ only in
            // how each OrderDetail is filled.
            return Quant.EvdeRo.NORTAVELHelper.GetMessage(830068, batchOrder);
        }
        #endregion

        #region 撤单
        public override NortavelMsg TransferDoCancelMessage(BaseNortavelMessage msg)
        {
            // Each request cancels exactly one order: the original order number is added to
            // OrderIds as a string.
            var message = (Quant.Common.Models.CancelMessage)msg;
            var cancel = new Meltatec.CancelOrderReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(msg),
            };
            cancel.OrderIds.Add(message.OrigOrderNo.ToString());
            return Quant.EvdeRo.NORTAVELHelper.GetMessage(830070, cancel);
        }
        public override QuantMsg.BaseNortavelMessage TransferDoCancelResponse(object obj)
        {
            var msg = new QuantMsg.StockCancelParameter();
            // Code starts at -1 and turns to 0 only when the first item's Code is 0. OutParam.Code
            // is not consulted, so the outcome rests on that first item. The message ends up as
            // the first item's text, or as a fixed error text when no item came back.
            msg.Code = -1;
            if (obj == null)
            {
                msg.Msg = "网关服务异常";
                return msg;
            }
            var rsp = (Meltatec.CancelOrderRsp)obj;
            msg.Msg = rsp.OutParam.Msg;
            if (rsp.Items.Count == 0)
            {
                msg.Msg = "撤单返回数据异常";
            }
            else
            {
                msg.Msg = rsp.Items[0].Msg;
                msg.OrderID = rsp.Items[0].OrderId;
                if (rsp.Items[0].Code == 0)
                {
                    msg.Code = 0;
                }
            }
            return msg;
        }

        /// <summary>
        /// 撤单回报
        /// A missing reply, a failed one or one with no items gives null.
        /// </summary>
        public override QuantMsg.BaseNortavelMessage TransferCancelOrderStatus(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            var rsp = (Meltatec.CancelOrderRsp)obj;
            if (rsp.OutParam.Code != 0 || rsp.Items.Count == 0)
            {
                return null;
            }
            // Unlike TransferDoCancelResponse, the item's Code is passed through as it is, so a
            // nonzero gateway code reaches the caller instead of -1.
            var msg = new QuantMsg.StockCancelParameter();
            // Only the first item is read, as the request carries one order id.
            msg.Code = rsp.Items[0].Code;
            msg.Msg = rsp.Items[0].Msg;
            msg.OrderID = rsp.Items[0].OrderId;
            return msg;
        }
        #endregion



        /// <summary>
        /// A match push reports one fill and is checked through OutParam, as the query replies are.
        /// The fund ID comes from OutParam.AccountId, while AccountID is the push's shareholder
        /// account.
        /// </summary>
        public override BaseNortavelMessage TransferTradeReturnResponse(object obj)
        {
            var msg = new QuantMsg.TradeReturnParameter();
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            var response = (Meltatec.StockMatchPush)obj;         
            msg.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                msg.Code = -1;
                return msg;
            }
            msg.Code = 0;
            msg.FundID = response.OutParam.AccountId;
            msg.AccountID = response.Secuid;
            // Here the order number is converted to int through DataConvert.ToInt32, while the
            // other mappers keep OrderId as it arrives.
            msg.OrderNo = Quant.Core.DataConvert.ToInt32(response.OrderId);
            msg.StockCode = response.Stkcode;
            msg.MarketID = (int)response.Market;
            var stockInfo = Quant.Services.StockDictionary.GetStockByCode(msg.StockCode, msg.MarketID.ToString());
            if (stockInfo != null)
            {
                msg.Market = stockInfo.Market;
                msg.StockName = stockInfo.StockName;
                msg.SelectedStock = stockInfo;
            }
            msg.MatchType = NORTAVELHelper.ToSystemMatchType(response.Matchtype);
            msg.MatchTypeText = NORTAVELHelper.ToSystemMatchTypeText(msg.MatchType);
            msg.OrderPrice = response.Orderprice / 10000.0M;
            // Order and match quantities are both converted from gateway units using the push's
            // stock code and market; order price, match price and match amount are divided by
            // 10000.
            msg.OrderQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(response.Stkcode, (int)response.Market, response.Orderqty);
            msg.TradeSide = Quant.EvdeRo.NORTAVELHelper.GetTradeSide((int)response.Side);
            msg.TradeSideText = Quant.EvdeRo.NORTAVELHelper.GetTradeSideText((int)response.Side, Meltatec.CancelFlag.kCancelFlagF);
            msg.ExecID = response.Matchcode;
            msg.LastPrice = response.Matchprice / 10000.0M;
            msg.LastQuantity = NORTAVELHelper.TranslateToSYVALIAUnit(response.Stkcode, (int)response.Market, response.Matchqty);
            //成交金额
            msg.TotalValueTrade = response.Matchamt / 10000.0M;
            msg.TransactTime = DateTimeUtils.GetDateTime(response.Matchtime);
            return msg;
        }

        #region 银证转账相关

        #region 资金出入金
        /// <summary>
        /// 资金出入金
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override NortavelMsg TransferFundCutInAndOutMessage(BaseNortavelMessage msg)
        {
            // The direction defaults to fund-in. Only a FundTransferType of 2 selects fund-out, so
            // 1 and any other value both move money in.
            var message = (Quant.Common.Models.FundMessage)msg;
            Meltatec.FundInAndOutReq.FundSide side = Meltatec.FundInAndOutReq.FundSide.kFundIn;
            //1-银行转账入    2-银行转账出
            if (message.FundTransferType == 2)
            {
                //出金
                side = Meltatec.FundInAndOutReq.FundSide.kFundOut;
            }
            // The amount is scaled by 10000 and cast to long, dropping digits past the fourth
            // decimal; for example, 1500.25 becomes 15002500.
            var request = new Meltatec.FundInAndOutReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(msg),
                fund_side=side,
                FundAmount=(long)(message.FundAmount*10000),
            };

            return Quant.EvdeRo.NORTAVELHelper.GetMessage(830032, request);
        }

        /// <summary>
        /// 资金出入金返回
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override QuantMsg.BaseNortavelMessage TransferFundCutInAndOutResponse(object obj)
        {
            // A successful reply carries no data; only Code and Msg are set.
            QuantMsg.FundParameter msg = new QuantMsg.FundParameter();            
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            var response = (Meltatec.FundInAndOutRsp)obj;
            msg.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                msg.Code = -1;
                return msg;
            }
            msg.Code = 0;
            return msg;
        }
        #endregion

        #region 银行账户资金查询
        /// <summary>
        /// 银行账户资金查询
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override NortavelMsg TransferBankFundQueryMessage(BaseNortavelMessage msg)
        {
            // Bank-side cash is queried with the fixed parameters alone.
            var request = new Meltatec.GetJZJYAccountCashReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(msg)
            };

            return Quant.EvdeRo.NORTAVELHelper.GetMessage(830174, request);
        }

        /// <summary>
        /// 银行账户资金查询返回
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override QuantMsg.BaseNortavelMessage TransferBankFundQueryResponse(object obj)
        {
            QuantMsg.FundParameter msg = new QuantMsg.FundParameter();
            
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            var response = (Meltatec.GetJZJYAccountCashRsp)obj;
            msg.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                msg.Code = -1;
                return msg;
            }
            msg.Code = 0;
            // The reply holds a single item rather than a list. When that item is null, the result
            // still has Code 0, with FundID and LeavesValue at their defaults.
            var item = response.Item;
            if (item != null)
            {
                msg.FundID = item.AccountId;
                msg.LeavesValue = item.Available/10000.0M;
            }
            return msg;
        }
        #endregion

        #region 出入金历史查询
        /// <summary>
        /// 出入金历史查询
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override NortavelMsg TransferFundCutInAndOutHistoryMessage(BaseNortavelMessage msg)
        {          
            // Only the fixed parameters are sent, and every record in the reply is mapped below.
            var request = new Meltatec.GetFundInAndOutHistoryReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(msg)
            };

            return Quant.EvdeRo.NORTAVELHelper.GetMessage(830176, request);
        }

        /// <summary>
        /// 出入金历史查询返回
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override QuantMsg.BaseNortavelMessage TransferFundCutInAndOutHistoryResponse(object obj)
        {
            QuantMsg.FundParameter msg = new QuantMsg.FundParameter();
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            var response = (Meltatec.GetFundInAndOutHistoryRsp)obj;
            msg.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                msg.Code = -1;
                return msg;
            }
            msg.Code = 0;
            msg.Parameters = new ObservableCollection<FundParameter>();
            var parameters = new List<FundParameter>();
            // Each record becomes a FundParameter, with date and time combined through the
            // three-argument GetDateTime overload. The amount loses its sign through Math.Abs, so
            // -200000 shows as 20, and the direction survives only in TransferSide.
            foreach (var item in response.Items)
            {
                var param = new QuantMsg.FundParameter();
                param.Index = (int)item.Index;
                param.DateTime = DateTimeUtils.GetDateTime(item.Date, item.TransactTime, 6);
                param.FundID = item.AccountId;
                param.Amount = Math.Abs(item.FundAmount) / 10000.0M;
                param.Remark = item.Remark;
                // kFundIn gets the first label, and every other side value gets the second.
                if (item.fund_side == Meltatec.FundInAndOutRecord.FundSide.kFundIn)
                {
                    param.TransferSide = "集中交易转顶点";
                }
                else
                {
                    param.TransferSide = "顶点转集中交易";
                }
                parameters.Add(param);
            }
            // Records are sorted newest first by the combined date and time.
            parameters = parameters.OrderByDescending(p => p.DateTime).ToList();
            msg.Parameters = new ObservableCollection<FundParameter>(parameters);
            return msg;
        }
        #endregion

        #endregion

        #region 注册新股服务

        #region 查询新股列表
        public override NortavelMsg TransferNewStockListQueryMessage(BaseNortavelMessage msg)
        {            
            // The new-stock list is requested with the fixed parameters only.
            var request = new Meltatec.GetNewSecurityListReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(msg)
            };            
            return Quant.EvdeRo.NORTAVELHelper.GetMessage(830178, request);
        }

        public override QuantMsg.BaseNortavelMessage TransferNewStockListQueryResponse(object obj)
        {
            var msg = new Quant.Common.Models.NewStockListParameter();
            msg.Items = new ObservableCollection<IPOInfo>();
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            var response = (Meltatec.GetNewSecurityListRsp)obj;
            msg.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                msg.Code = -1;
                return msg;
            }
            msg.Code = 0;
            var items = new List<IPOInfo>();
            foreach (var v in response.Items)
            {
                var item = new QuantMsg.IPOInfo();
                item.SecurityID = v.ProductId;
                item.SecurityName = v.ProductName;
                // Adding 48 turns a single-digit market number into its ASCII digit character, so
                // market 1 becomes '1'.
                item.MarketID = (char)((int)(v.Market) + 48);

                // The online lower and upper volume limits are copied without unit conversion.
                item.OnlineMinVol = v.LowerLimitVolume;
                item.OnlineLimit = v.UpperLimitVolume;
                // 沪市网上可发行股份的单位股票数量为1000股，深市网上可发行股份的单位股票数量为500股
                if (v.Market == Meltatec.MarketType.kMarketSSE)
                {
                    item.OnlineVolUnit = 1000;
                }
                else
                {
                    // Every market other than SSE, not only SZSE, gets the 500-share unit.
                    item.OnlineVolUnit = 500;
                }
                //单位价格暂时使用发行价格
                item.Price = v.LastPrice / 10000.0;
                items.Add(item);
            }
            msg.Items = new ObservableCollection<IPOInfo>(items);
            return msg;
        }

        #endregion

        #region 申购新股

        /// <summary>
        /// This is built like an ordinary order batch, except that each OrderDetail also carries
        /// the item's AccountID as StockholderId.
        /// </summary>
        public override NortavelMsg TransferSubscribeNewStockMessage(BatchOrderStockMessage msg)
        {
            Meltatec.BatchOrderReq request = new Meltatec.BatchOrderReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(msg)
            };
            foreach (var item in msg.List)
            {
                Meltatec.OrderDetail order = new Meltatec.OrderDetail()
                {
                    ProductId = item.StockCode,
                    Market = Quant.EvdeRo.NORTAVELHelper.TranslateToNORTAVELMarket(item.MarketID),
                    OrderSide = Quant.EvdeRo.NORTAVELHelper.TranslateToNORTAVELOrderSide(item.TradeSide),
                    OrderType = Meltatec.OrderType.kOrderTypeLMT,
                    Price = (int)(item.Price * 10000),
                    Qty = Quant.EvdeRo.NORTAVELHelper.TranslateToNORTAVELUnit(item.StockCode, item.MarketID, item.OrderQuantity),
                    StockholderId=item.AccountID
                };
                request.Orders.Add(order);
            }

            return Quant.EvdeRo.NORTAVELHelper.GetMessage(830068, request);
        }
        #endregion

        #region 查询新股额度
        public override NortavelMsg TransferQueryNewStockQuotaMessage(BaseNortavelMessage msg)
        {
            var message = (Quant.Common.Models.NewStockQuotaQueryMessage)msg;
            // The market field is always the placeholder value. IsKCStock only sets BusinessType
            // to 1; otherwise BusinessType stays as GetInFixedParam left it.
            var request = new Meltatec.GetNewSecurityQuotaListReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(msg),
                Market = Meltatec.MarketType.kMarketPlaceholder
            };
            if (message.IsKCStock)
            {
                request.InParam.BusinessType = 1;//1-科创板
            }

            return Quant.EvdeRo.NORTAVELHelper.GetMessage(830184, request);
        }
        public override QuantMsg.BaseNortavelMessage TransferQueryNewStockQuotaResponse(object obj)
        {
            var msg = new Quant.Common.Models.NewStockQuotaParameter();
            msg.Items = new ObservableCollection<NewStockQuotaItem>();
            if (obj == null)
            {
                msg.Code = -1;
                msg.Msg = "网关服务异常";
                return msg;
            }
            var response = (Meltatec.GetNewSecurityQuotaListRsp)obj;
            msg.Msg = response.OutParam.Msg;
            if (response.OutParam.Code != 0)
            {
                msg.Code = -1;
                return msg;
            }
            msg.Code = 0;
            var items = new List<NewStockQuotaItem>();
            foreach (var v in response.Items)
            {
                var item = new QuantMsg.NewStockQuotaItem();
                // Every row takes both FundID and AccountID from the reply's OutParam.AccountId.
                // Market comes from MarketManager, while MarketName comes from StockDictionary.
                item.FundID = response.OutParam.AccountId;
                item.MarketID = (int)(v.Market);
                item.Market = Quant.Services.MarketManager.GetMarketByID(item.MarketID.ToString());
                item.MarketName = StockDictionary.GetMarket(item.MarketID.ToString());
                // Both quotas are copied from Maxqty and StibMaxqty without scaling or unit
                // conversion.
                item.Quota = v.Maxqty;
                item.KCQuota = v.StibMaxqty;
                item.AccountID = response.OutParam.AccountId;
                items.Add(item);
            }
            msg.Items = new ObservableCollection<NewStockQuotaItem>(items);
            return msg;
        }
        #endregion

        #endregion

        #region 场内逆回购
        /// <summary>
        /// 场内逆回购
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override NortavelMsg TransferReverseRepurchaseMessage(BatchOrderStockMessage msg)
        {
            // Sent as a new-stock subscription is: the batch's limit orders with their shareholder accounts.
            return TransferSubscribeNewStockMessage(msg);
        }
        #endregion

        #region ETF申赎
        /// <summary>
        /// ETF申赎
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override NortavelMsg TransferDoETFRedemptionMessage(BatchOrderStockMessage msg)
        {
            // ETF creation and redemption is built like the subscription batch, with StockholderId
            // set per order, but the price is fixed at 0 instead of the item's price.
            Meltatec.BatchOrderReq request = new Meltatec.BatchOrderReq()
            {
                InParam = NORTAVELHelper.GetInFixedParam(msg)
            };
            foreach (var item in msg.List)
            {
                // Creations and redemptions go at price 0 as limit orders.
                Meltatec.OrderDetail order = new Meltatec.OrderDetail()
                {
                    ProductId = item.StockCode,
                    Market = Quant.EvdeRo.NORTAVELHelper.TranslateToNORTAVELMarket(item.MarketID),
                    OrderSide = Quant.EvdeRo.NORTAVELHelper.TranslateToNORTAVELOrderSide(item.TradeSide),
                    OrderType = Meltatec.OrderType.kOrderTypeLMT,
                    Price = 0,
                    Qty = Quant.EvdeRo.NORTAVELHelper.TranslateToNORTAVELUnit(item.StockCode, item.MarketID, item.OrderQuantity),
                    StockholderId=item.AccountID
                };
                request.Orders.Add(order);
            }

            return Quant.EvdeRo.NORTAVELHelper.GetMessage(830068, request);
        }
        #endregion

        #region 科创板盘后固定价
        /// <summary>
        /// 科创板盘后固定价业务
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public override NortavelMsg TransferKCAfterHoursPricingMessage(BatchOrderStockMessage msg)
        {
            // Sent as a new-stock subscription is: the batch's limit orders with their shareholder accounts.
            return TransferSubscribeNewStockMessage(msg);
        }
        #endregion
    }
}
