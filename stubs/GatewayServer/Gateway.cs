// Part of the trade gateway stand-in (see Program.cs): sessions, the in-memory ledger and the
// answer to each request type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Meltatec;
using ProtoBuf;

namespace GatewayServer
{
    /// <summary>
    /// Money and prices are integers scaled by 10000 throughout, as on the wire. Every request is
    /// handled under one lock, so replies and the pushes they cause go out in order.
    /// </summary>
    public class Gateway
    {
        private const int NotLoggedIn = -10;

        private readonly object _lock = new object();
        private readonly bool _apex;
        private readonly GatewayData _data;
        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly List<KeyValuePair<Account, NortavelMsg>> _pushes = new List<KeyValuePair<Account, NortavelMsg>>();
        private int _nextOrderId = 10000;
        private int _nextMatchId = 50000;
        private int _nextFundIndex = 0;

        private class Session
        {
            public Connection Connection;
            public Account Account;
        }

        private class Position
        {
            public MarketType Market;
            public string Secuid;
            public string Code;
            public int Balance;
            public int Available;
            public long Cost;
        }

        private class Account
        {
            public AccountData Data;
            public long Cash;
            public long Frozen;
            public long BankCash;
            public List<Position> Positions = new List<Position>();
            public List<Order> Orders = new List<Order>();
            public List<Trade> Trades = new List<Trade>();
            public List<FundInAndOutRecord> FundHistory = new List<FundInAndOutRecord>();
            /// <summary>Cash (buy) or shares (sell) held back for each open order.</summary>
            public Dictionary<string, long> FrozenByOrder = new Dictionary<string, long>();

            public string Secuid(MarketType market)
            {
                return market == MarketType.kMarketSSE ? Data.ShAccount : market == MarketType.kMarketSZSE ? Data.SzAccount : null;
            }

            public MarketType? MarketOf(string secuid)
            {
                if (string.IsNullOrEmpty(secuid))
                {
                    return null;
                }
                if (secuid == Data.ShAccount)
                {
                    return MarketType.kMarketSSE;
                }
                if (secuid == Data.SzAccount)
                {
                    return MarketType.kMarketSZSE;
                }
                return null;
            }
        }

        public Gateway(GatewayData data, bool apex)
        {
            _data = data;
            _apex = apex;
            foreach (var a in data.Accounts)
            {
                var account = new Account { Data = a, Cash = Scale(a.Cash), BankCash = Scale(a.BankCash) };
                foreach (var p in a.Positions)
                {
                    var market = (MarketType)p.Market;
                    account.Positions.Add(new Position
                    {
                        Market = market,
                        Secuid = account.Secuid(market),
                        Code = p.Code,
                        Balance = p.Volume,
                        Available = p.Volume,
                        Cost = Scale(p.Cost)
                    });
                }
                _accounts[a.FundId] = account;
            }
        }

        public void Handle(Connection connection, NortavelMsg msg)
        {
            lock (_lock)
            {
                switch (msg.MsgType())
                {
                    case 830020:
                        Login(connection, msg);
                        break;
                    case 830172:
                        Serve<GetMarketAccountReq, GetMarketAccountRsp>(connection, msg, MarketAccounts, (r, o) => r.OutParam = o);
                        break;
                    case 830094:
                        Serve<GetAccountCashReq, GetAccountCashRsp>(connection, msg, Cash, (r, o) => r.OutParam = o);
                        break;
                    case 830096:
                        Serve<GetAccountPositionReq, GetAccountPositionRsp>(connection, msg, Positions, (r, o) => r.OutParam = o);
                        break;
                    case 830040:
                        Serve<QueryInstanceOrderListReq, QueryInstanceOrderListRsp>(connection, msg, Orders, (r, o) => r.OutParam = o);
                        break;
                    case 830042:
                        Serve<QueryInstanceTradeListReq, QueryInstanceTradeListRsp>(connection, msg, Trades, (r, o) => r.OutParam = o);
                        break;
                    case 830068:
                        Serve<BatchOrderReq, BatchOrderRsp>(connection, msg, BatchOrder, (r, o) => r.OutParam = o);
                        break;
                    case 830070:
                        Serve<CancelOrderReq, CancelOrderRsp>(connection, msg, Cancel, (r, o) => r.OutParam = o);
                        break;
                    case 830174:
                        Serve<GetJZJYAccountCashReq, GetJZJYAccountCashRsp>(connection, msg, BankCash, (r, o) => r.OutParam = o);
                        break;
                    case 830032:
                        Serve<FundInAndOutReq, FundInAndOutRsp>(connection, msg, FundInAndOut, (r, o) => r.OutParam = o);
                        break;
                    case 830176:
                        Serve<GetFundInAndOutHistoryReq, GetFundInAndOutHistoryRsp>(connection, msg, FundHistory, (r, o) => r.OutParam = o);
                        break;
                    case 830178:
                        Serve<GetNewSecurityListReq, GetNewSecurityListRsp>(connection, msg, NewSecurities, (r, o) => r.OutParam = o);
                        break;
                    case 830184:
                        Serve<GetNewSecurityQuotaListReq, GetNewSecurityQuotaListRsp>(connection, msg, Quotas, (r, o) => r.OutParam = o);
                        break;
                    default:
                        Console.WriteLine("unknown message type {0}", msg.MsgType());
                        break;
                }
            }
        }

        /// <summary>
        /// A session lives as long as the connection that logged in.
        /// </summary>
        public void Disconnected(Connection connection)
        {
            lock (_lock)
            {
                foreach (var cid in _sessions.Where(p => p.Value.Connection == connection).Select(p => p.Key).ToList())
                {
                    _sessions.Remove(cid);
                }
            }
        }

        #region session and framing

        private void Login(Connection connection, NortavelMsg msg)
        {
            var req = Read<LoginReq>(msg);
            string fundId = req.InParam?.LoginAccountId ?? string.Empty;
            string password = req.InParam?.LoginAccountPwd ?? string.Empty;
            var rsp = new LoginRsp();
            string cid = string.Empty;
            if (!_accounts.TryGetValue(fundId, out Account account))
            {
                rsp.OutParam = Fail(-101, "资金账号不存在");
            }
            else if (password != (_apex ? account.Data.Password : Quant.Common.StockApi.StockEncode(account.Data.Password)))
            {
                rsp.OutParam = Fail(-102, "密码错误");
            }
            else
            {
                cid = Guid.NewGuid().ToString("N");
                _sessions[cid] = new Session { Connection = connection, Account = account };
                rsp.OutParam = Ok(account);
                // The WM gateway returns the market accounts with the login; the HT client asks
                // for them separately (830172).
                if (!_apex)
                {
                    AddMarketAccounts(account, rsp.OutParam);
                }
            }
            Console.WriteLine("login {0} {1}", fundId, rsp.OutParam.Code == 0 ? "ok" : "failed: " + rsp.OutParam.Msg);
            connection.Send(Frame(msg, cid, rsp));
        }

        private void Serve<TReq, TRsp>(Connection connection, NortavelMsg msg, Func<Account, TReq, TRsp> handler, Action<TRsp, OutFixedParam> setOut)
            where TRsp : IExtensible, new()
        {
            TReq req = Read<TReq>(msg);
            TRsp rsp;
            if (_sessions.TryGetValue(msg.Cid() ?? string.Empty, out Session session) && session.Connection == connection)
            {
                rsp = handler(session.Account, req);
            }
            else
            {
                rsp = new TRsp();
                setOut(rsp, Fail(NotLoggedIn, "未登录或会话已失效"));
            }
            connection.Send(Frame(msg, msg.Cid(), rsp));

            // Pushes caused by the request go to every session of the account, after the reply.
            foreach (var push in _pushes)
            {
                foreach (var s in _sessions.Where(p => p.Value.Account == push.Key))
                {
                    push.Value.SetCid(s.Key);
                    s.Value.Connection.Send(push.Value);
                }
            }
            _pushes.Clear();
        }

        private static T Read<T>(NortavelMsg msg)
        {
            return Serializer.Deserialize<T>(new MemoryStream(msg.Data()));
        }

        private static NortavelMsg Frame(NortavelMsg request, string cid, object body)
        {
            var reply = NewMsg(request.MsgType() + 1, body);
            reply.SetFid(request.Fid());
            reply.SetCid(cid);
            reply.SetSeqNo(request.SeqNo());
            return reply;
        }

        private static NortavelMsg NewMsg(int msgType, object body)
        {
            var msg = new NortavelMsg();
            msg.SetMsgType(msgType);
            msg.SetFid(1);
            using (var ms = new MemoryStream())
            {
                Serializer.Serialize(ms, body);
                var data = ms.ToArray();
                msg.SetData(data, data.Length);
            }
            return msg;
        }

        private void Push(Account account, int msgType, object body)
        {
            _pushes.Add(new KeyValuePair<Account, NortavelMsg>(account, NewMsg(msgType, body)));
        }

        private static OutFixedParam Ok(Account account)
        {
            return new OutFixedParam
            {
                Code = 0,
                Msg = "成功",
                Time = Now(),
                CustId = account.Data.CustId,
                LoginAccountId = account.Data.FundId,
                AccountId = account.Data.FundId
            };
        }

        private static OutFixedParam Fail(int code, string text)
        {
            return new OutFixedParam { Code = code, Msg = text, Time = Now() };
        }

        private static void AddMarketAccounts(Account account, OutFixedParam outParam)
        {
            if (!string.IsNullOrEmpty(account.Data.ShAccount))
            {
                outParam.MarketAccounts.Add(new MarketAccountParam { Secuid = account.Data.ShAccount, Market = MarketType.kMarketSSE });
            }
            if (!string.IsNullOrEmpty(account.Data.SzAccount))
            {
                outParam.MarketAccounts.Add(new MarketAccountParam { Secuid = account.Data.SzAccount, Market = MarketType.kMarketSZSE });
            }
        }

        #endregion

        #region queries

        private GetMarketAccountRsp MarketAccounts(Account account, GetMarketAccountReq req)
        {
            var rsp = new GetMarketAccountRsp { OutParam = Ok(account) };
            AddMarketAccounts(account, rsp.OutParam);
            return rsp;
        }

        private GetAccountCashRsp Cash(Account account, GetAccountCashReq req)
        {
            long stockValue = account.Positions.Sum(p => p.Balance * (PriceOf(p.Market, p.Code) ?? p.Cost));
            var rsp = new GetAccountCashRsp { OutParam = Ok(account) };
            rsp.Items.Add(new CashDetail
            {
                AccountId = account.Data.FundId,
                CashValue = account.Cash,
                Available = account.Cash - account.Frozen,
                CashLocked = account.Frozen,
                Balance = account.Cash,
                StkValue = stockValue,
                AssetValue = account.Cash + stockValue
            });
            return rsp;
        }

        /// <summary>
        /// Holdings of the market accounts named in the request (all when none), by stock code.
        /// </summary>
        private GetAccountPositionRsp Positions(Account account, GetAccountPositionReq req)
        {
            var secuids = req.InParam?.MarketAccounts.Select(p => p.Secuid).ToList() ?? new List<string>();
            var rows = account.Positions
                .Where(p => p.Balance > 0 && (secuids.Count == 0 || secuids.Contains(p.Secuid)))
                .OrderBy(p => p.Code)
                .ToList();
            var rsp = new GetAccountPositionRsp { OutParam = Ok(account) };
            rsp.TotalNum = rows.Count;
            rsp.TotalPage = PageCount(rows.Count, req.PageSize);
            foreach (var p in Page(rows, req.PageNum, req.PageSize))
            {
                rsp.Positions.Add(new Meltatec.Position
                {
                    Secuid = p.Secuid,
                    Market = (int)p.Market,
                    ProductId = p.Code,
                    BalanceVolume = p.Balance,
                    AvailableVolume = p.Available,
                    HoldCost = p.Cost
                });
            }
            return rsp;
        }

        private QueryInstanceOrderListRsp Orders(Account account, QueryInstanceOrderListReq req)
        {
            var rows = account.Orders.Where(o => InScope(account, req.InParam, o.Secuid)).ToList();
            var rsp = new QueryInstanceOrderListRsp { OutParam = Ok(account) };
            rsp.TotalRecordNum = rows.Count;
            rsp.TotalPageNum = PageCount(rows.Count, req.PageSize);
            rsp.Items.AddRange(Page(rows, req.PageNum, req.PageSize));
            return rsp;
        }

        private QueryInstanceTradeListRsp Trades(Account account, QueryInstanceTradeListReq req)
        {
            var rows = account.Trades.Where(t => InScope(account, req.InParam, t.Secuid)).ToList();
            var rsp = new QueryInstanceTradeListRsp { OutParam = Ok(account) };
            rsp.TotalRecordNum = rows.Count;
            rsp.TotalPageNum = PageCount(rows.Count, req.PageSize);
            rsp.Items.AddRange(Page(rows, req.PageNum, req.PageSize));
            return rsp;
        }

        /// <summary>
        /// A request whose AccountId names one of the account's market accounts asks for that
        /// market only; any other AccountId (the fund id, or none) asks for all.
        /// </summary>
        private static bool InScope(Account account, InFixedParam inParam, string secuid)
        {
            string asked = inParam?.AccountId;
            return account.MarketOf(asked) == null || asked == secuid;
        }

        private GetJZJYAccountCashRsp BankCash(Account account, GetJZJYAccountCashReq req)
        {
            return new GetJZJYAccountCashRsp
            {
                OutParam = Ok(account),
                Item = new CashDetail
                {
                    AccountId = account.Data.FundId,
                    CashValue = account.BankCash,
                    Available = account.BankCash,
                    Balance = account.BankCash
                }
            };
        }

        private GetFundInAndOutHistoryRsp FundHistory(Account account, GetFundInAndOutHistoryReq req)
        {
            var rsp = new GetFundInAndOutHistoryRsp { OutParam = Ok(account) };
            rsp.Items.AddRange(account.FundHistory);
            return rsp;
        }

        private GetNewSecurityListRsp NewSecurities(Account account, GetNewSecurityListReq req)
        {
            var rsp = new GetNewSecurityListRsp { OutParam = Ok(account) };
            foreach (var ipo in _data.Ipos)
            {
                rsp.Items.Add(new NewSecurity
                {
                    ProductId = ipo.Code,
                    ProductName = ipo.Name,
                    Market = (MarketType)ipo.Market,
                    LowerLimitVolume = ipo.MinVolume,
                    UpperLimitVolume = ipo.MaxVolume,
                    LastPrice = Scale(ipo.Price)
                });
            }
            return rsp;
        }

        /// <summary>
        /// Quota per market: the market asked for, or all (placeholder). The WM gateway answers
        /// per shareholder account, so there a market account in AccountId narrows it to its market.
        /// </summary>
        private GetNewSecurityQuotaListRsp Quotas(Account account, GetNewSecurityQuotaListReq req)
        {
            var rsp = new GetNewSecurityQuotaListRsp { OutParam = Ok(account) };
            var only = _apex ? null : account.MarketOf(req.InParam?.AccountId);
            foreach (var market in new[] { MarketType.kMarketSSE, MarketType.kMarketSZSE })
            {
                if ((req.Market != MarketType.kMarketPlaceholder && req.Market != market) || (only != null && only != market))
                {
                    continue;
                }
                bool sh = market == MarketType.kMarketSSE;
                rsp.Items.Add(new NewSecurityQuota
                {
                    Market = market,
                    Maxqty = sh ? account.Data.ShQuota : account.Data.SzQuota,
                    StibMaxqty = sh ? account.Data.ShStibQuota : account.Data.SzStibQuota
                });
            }
            return rsp;
        }

        #endregion

        #region orders

        /// <summary>
        /// The WM gateway reports a batch only through its result block, so there the first
        /// rejected order fails the whole reply; the HT gateway answers per order.
        /// </summary>
        private BatchOrderRsp BatchOrder(Account account, BatchOrderReq req)
        {
            var rsp = new BatchOrderRsp { OutParam = Ok(account) };
            foreach (var detail in req.Orders)
            {
                var result = Place(account, detail);
                rsp.Orders.Add(result);
                if (!_apex && result.Code != 0 && rsp.OutParam.Code == 0)
                {
                    rsp.OutParam.Code = result.Code;
                    rsp.OutParam.Msg = result.Msg;
                }
            }
            return rsp;
        }

        private Order Place(Account account, OrderDetail detail)
        {
            var market = detail.Market;
            string secuid = string.IsNullOrEmpty(detail.StockholderId) ? account.Secuid(market) : detail.StockholderId;
            if (market != MarketType.kMarketSSE && market != MarketType.kMarketSZSE)
            {
                return Rejected(-201, "市场代码错误");
            }
            if (string.IsNullOrEmpty(secuid) || account.MarketOf(secuid) != market)
            {
                return Rejected(-202, "股东账号错误");
            }
            if (detail.Qty <= 0)
            {
                return Rejected(-203, "委托数量错误");
            }

            long? quote = PriceOf(market, detail.ProductId);
            var side = detail.OrderSide;
            var order = new Order
            {
                Secuid = secuid,
                AccountId = account.Data.FundId,
                ProductId = detail.ProductId,
                Market = market,
                Side = (int)side,
                CancelFlag = CancelFlag.kCancelFlagF,
                Status = 2,
                Price = detail.Price,
                Volume = detail.Qty,
                Code = 0,
                Msg = "委托成功",
                CreateTime = Now()
            };
            long amount = detail.Price * detail.Qty;
            Position position = account.Positions.FirstOrDefault(p => p.Secuid == secuid && p.Code == detail.ProductId);

            switch (side)
            {
                case OrderSide.kOrderSideBid:
                case OrderSide.kOrderSideAHFPTBid:
                    if (quote == null)
                    {
                        return Rejected(-204, "证券代码不存在");
                    }
                    if (detail.Price <= 0)
                    {
                        return Rejected(-205, "委托价格错误");
                    }
                    if (amount > account.Cash - account.Frozen)
                    {
                        return Rejected(-206, "可用资金不足");
                    }
                    Accept(account, order, amount);
                    account.Frozen += amount;
                    // A buy limit at or above the current price fills at its limit.
                    if (detail.Price >= quote.Value)
                    {
                        Fill(account, order, detail.Price);
                    }
                    break;
                case OrderSide.kOrderSideAsk:
                case OrderSide.kOrderSideAHFPTAsk:
                    if (quote == null)
                    {
                        return Rejected(-204, "证券代码不存在");
                    }
                    if (detail.Price <= 0)
                    {
                        return Rejected(-205, "委托价格错误");
                    }
                    if (position == null || position.Available < detail.Qty)
                    {
                        return Rejected(-207, "可用股份不足");
                    }
                    Accept(account, order, detail.Qty);
                    position.Available -= detail.Qty;
                    if (detail.Price <= quote.Value)
                    {
                        Fill(account, order, detail.Price);
                    }
                    break;
                case OrderSide.kOrderSideIPOBid:
                    var ipo = _data.Ipos.FirstOrDefault(p => p.Code == detail.ProductId && (MarketType)p.Market == market);
                    if (ipo == null)
                    {
                        return Rejected(-208, "非当日新股申购代码");
                    }
                    long quota = market == MarketType.kMarketSSE ? account.Data.ShQuota : account.Data.SzQuota;
                    if (detail.Qty < ipo.MinVolume || detail.Qty > ipo.MaxVolume || detail.Qty > quota)
                    {
                        return Rejected(-209, "申购数量超出可申购额度");
                    }
                    // A subscription stays reported until the draw, which is after today.
                    Accept(account, order, 0);
                    break;
                case OrderSide.kOrderSideReverseRepurchase:
                    if (detail.Price <= 0)
                    {
                        return Rejected(-205, "委托价格错误");
                    }
                    // Price is the annual rate; the amount lent is the face value, 1000 yuan a unit on
                    // SH and 100 yuan on SZ.
                    amount = Scale(detail.Qty * (market == MarketType.kMarketSSE ? 1000 : 100));
                    if (amount > account.Cash - account.Frozen)
                    {
                        return Rejected(-206, "可用资金不足");
                    }
                    Accept(account, order, amount);
                    account.Frozen += amount;
                    Fill(account, order, detail.Price, amount);
                    break;
                case OrderSide.kOrderSideETFCreate:
                case OrderSide.kOrderSideETFRedeem:
                    if (quote == null)
                    {
                        return Rejected(-204, "证券代码不存在");
                    }
                    // Creation and redemption are sent at price 0 and settle in cash at the current
                    // price of the fund.
                    amount = quote.Value * detail.Qty;
                    if (side == OrderSide.kOrderSideETFCreate)
                    {
                        if (amount > account.Cash - account.Frozen)
                        {
                            return Rejected(-206, "可用资金不足");
                        }
                        Accept(account, order, amount);
                        account.Frozen += amount;
                    }
                    else
                    {
                        if (position == null || position.Available < detail.Qty)
                        {
                            return Rejected(-207, "可用股份不足");
                        }
                        Accept(account, order, detail.Qty);
                        position.Available -= detail.Qty;
                    }
                    Fill(account, order, quote.Value);
                    break;
                default:
                    return Rejected(-210, "不支持的委托类别");
            }
            return new Order { OrderId = order.OrderId, Code = 0, Msg = order.Msg };
        }

        private static Order Rejected(int code, string text)
        {
            return new Order { Code = code, Msg = text, CancelFlag = CancelFlag.kCancelFlagF };
        }

        /// <summary>
        /// Records an accepted order with what it holds back, and pushes its reported status.
        /// </summary>
        private void Accept(Account account, Order order, long frozen)
        {
            order.OrderId = (++_nextOrderId).ToString();
            account.Orders.Add(order);
            account.FrozenByOrder[order.OrderId] = frozen;
            if (IsBuy(order))
            {
                // Reserve1 is the frozen trade value in whole yuan.
                order.Reserve1 = frozen / 10000;
            }
            PushStatus(account, order, 0, null);
        }

        private static bool IsBuy(Order order)
        {
            var side = (OrderSide)order.Side;
            return side == OrderSide.kOrderSideBid || side == OrderSide.kOrderSideAHFPTBid
                || side == OrderSide.kOrderSideReverseRepurchase || side == OrderSide.kOrderSideETFCreate;
        }

        /// <summary>
        /// Fills the whole order at price: cash and position move, a trade is recorded and the
        /// match and status pushes go out. Bought shares count in the balance at once and become
        /// available the next day (T+1). A reverse repo moves cash only.
        /// </summary>
        private void Fill(Account account, Order order, long price, long? turnover = null)
        {
            long amount = turnover ?? price * order.Volume;
            long frozen = account.FrozenByOrder[order.OrderId];
            account.FrozenByOrder.Remove(order.OrderId);
            var side = (OrderSide)order.Side;
            Position position = account.Positions.FirstOrDefault(p => p.Secuid == order.Secuid && p.Code == order.ProductId);
            if (IsBuy(order))
            {
                account.Frozen -= frozen;
                account.Cash -= amount;
                if (side != OrderSide.kOrderSideReverseRepurchase)
                {
                    if (position == null)
                    {
                        position = new Position { Market = order.Market, Secuid = order.Secuid, Code = order.ProductId };
                        account.Positions.Add(position);
                    }
                    position.Cost = (position.Cost * position.Balance + amount) / (position.Balance + order.Volume);
                    position.Balance += order.Volume;
                }
            }
            else
            {
                account.Cash += amount;
                position.Balance -= order.Volume;
            }
            order.Reserve1 = 0;
            order.FilledVolume = order.Volume;
            order.AvgFilledPrice = price;
            order.Status = 4;

            var trade = new Trade
            {
                MatchSeqno = (++_nextMatchId).ToString(),
                Secuid = order.Secuid,
                OrderId = order.OrderId,
                ProductId = order.ProductId,
                Side = side,
                ExecType = Meltatec.MatchType.kMatchTypeNormal,
                Market = order.Market,
                MatchPrice = price,
                MatchVolume = order.Volume,
                FilledTurnover = amount,
                TransactTime = Now()
            };
            account.Trades.Add(trade);
            PushMatch(account, order, trade, position?.Balance ?? 0);
            PushStatus(account, order, 0, null);
        }

        /// <summary>
        /// Cancels each open (reported, unfilled) order named in OrderIds. Filled, cancelled or
        /// unknown orders cannot be cancelled; the result block carries the first failure.
        /// </summary>
        private CancelOrderRsp Cancel(Account account, CancelOrderReq req)
        {
            var rsp = new CancelOrderRsp { OutParam = Ok(account) };
            foreach (var id in req.OrderIds)
            {
                var order = account.Orders.FirstOrDefault(o => o.OrderId == id);
                var item = new Order { OrderId = id, Code = 0, Msg = "撤单成功", CancelFlag = CancelFlag.kCancelFlagT };
                if (order == null)
                {
                    item.Code = -301;
                    item.Msg = "委托不存在";
                }
                else if (order.Status != 2 || order.CancelFlag != CancelFlag.kCancelFlagF)
                {
                    item.Code = -302;
                    item.Msg = "委托已成交或已撤单，不能撤单";
                    // The WM gateway also reports a failed cancel as a cancel status push.
                    if (!_apex)
                    {
                        PushStatus(account, order, item.Code, item.Msg, CancelFlag.kCancelFlagT);
                    }
                }
                else
                {
                    CancelOne(account, order);
                }
                rsp.Items.Add(item);
                if (item.Code != 0 && rsp.OutParam.Code == 0)
                {
                    rsp.OutParam.Code = item.Code;
                    rsp.OutParam.Msg = item.Msg;
                }
            }
            return rsp;
        }

        private void CancelOne(Account account, Order order)
        {
            long frozen = account.FrozenByOrder[order.OrderId];
            account.FrozenByOrder.Remove(order.OrderId);
            Position position = account.Positions.FirstOrDefault(p => p.Secuid == order.Secuid && p.Code == order.ProductId);
            if (IsBuy(order))
            {
                account.Frozen -= frozen;
            }
            else if ((OrderSide)order.Side != OrderSide.kOrderSideIPOBid)
            {
                position.Available += (int)frozen;
            }
            int volume = order.Volume - order.FilledVolume;
            order.CancelFlag = CancelFlag.kCancelFlagT;
            order.CancelVolume = volume;
            order.Status = 7;
            order.Reserve1 = 0;

            // The cancel is also reported as a cancel match; the trade list carries its volume
            // with a minus sign.
            var trade = new Trade
            {
                MatchSeqno = (++_nextMatchId).ToString(),
                Secuid = order.Secuid,
                OrderId = order.OrderId,
                ProductId = order.ProductId,
                Side = (OrderSide)order.Side,
                ExecType = Meltatec.MatchType.kMatchTypeCancel,
                Market = order.Market,
                MatchPrice = 0,
                MatchVolume = -volume,
                FilledTurnover = 0,
                TransactTime = Now()
            };
            account.Trades.Add(trade);
            PushMatch(account, order, trade, position?.Balance ?? 0);
            PushStatus(account, order, 0, null);
        }

        private void PushStatus(Account account, Order order, int code, string text, CancelFlag? flag = null)
        {
            var outParam = Ok(account);
            if (code != 0)
            {
                outParam.Code = code;
                outParam.Msg = text;
            }
            Push(account, 830108, new OMSOrderMsg
            {
                OutParam = outParam,
                OrderId = order.OrderId,
                ProductId = order.ProductId,
                Secuid = order.Secuid,
                CancelFlag = flag ?? order.CancelFlag,
                Market = order.Market,
                Status = order.Status,
                Price = order.Price,
                Volume = order.Volume,
                Side = (OrderSide)order.Side,
                OrderTime = order.CreateTime,
                FilledVolume = order.FilledVolume
            });
        }

        private void PushMatch(Account account, Order order, Trade trade, int balance)
        {
            Push(account, 830138, new StockMatchPush
            {
                OutParam = Ok(account),
                OrderId = order.OrderId,
                AccountId = account.Data.FundId,
                Bizdate = (int)(trade.TransactTime / 1000000),
                Secuid = order.Secuid,
                Side = trade.Side,
                Ordertype = OrderType.kOrderTypeLMT,
                Market = order.Market,
                Stkcode = order.ProductId,
                Stkname = NameOf(order.Market, order.ProductId),
                Matchtime = trade.TransactTime,
                Matchtype = trade.ExecType,
                Matchcode = trade.MatchSeqno,
                Matchprice = trade.MatchPrice,
                Matchqty = Math.Abs(trade.MatchVolume),
                Matchamt = trade.FilledTurnover,
                Orderqty = order.Volume,
                Orderprice = order.Price,
                Stkbal = balance
            });
        }

        #endregion

        #region fund transfer

        /// <summary>
        /// In moves cash from the centralized counter (bank side) into the account, out moves
        /// available cash back. Each transfer is kept in the history.
        /// </summary>
        private FundInAndOutRsp FundInAndOut(Account account, FundInAndOutReq req)
        {
            var rsp = new FundInAndOutRsp { OutParam = Ok(account) };
            long amount = req.FundAmount;
            bool fundIn = req.fund_side == FundInAndOutReq.FundSide.kFundIn;
            if (amount <= 0)
            {
                rsp.OutParam = Fail(-401, "转账金额错误");
                return rsp;
            }
            if (fundIn && amount > account.BankCash)
            {
                rsp.OutParam = Fail(-402, "集中交易可用资金不足");
                return rsp;
            }
            if (!fundIn && amount > account.Cash - account.Frozen)
            {
                rsp.OutParam = Fail(-403, "可用资金不足");
                return rsp;
            }
            account.BankCash += fundIn ? -amount : amount;
            account.Cash += fundIn ? amount : -amount;
            long now = Now();
            account.FundHistory.Add(new FundInAndOutRecord
            {
                Index = ++_nextFundIndex,
                Date = (int)(now / 1000000),
                TransactTime = (int)(now % 1000000),
                AccountId = account.Data.FundId,
                fund_side = fundIn ? FundInAndOutRecord.FundSide.kFundIn : FundInAndOutRecord.FundSide.kFundOut,
                FundAmount = amount,
                Remark = fundIn ? "转入成功" : "转出成功"
            });
            return rsp;
        }

        #endregion

        #region helpers

        private long? PriceOf(MarketType market, string code)
        {
            var quote = _data.Quotes.FirstOrDefault(q => q.Code == code && (MarketType)q.Market == market);
            return quote == null ? (long?)null : Scale(quote.Price);
        }

        private string NameOf(MarketType market, string code)
        {
            return _data.Quotes.FirstOrDefault(q => q.Code == code && (MarketType)q.Market == market)?.Name
                ?? _data.Ipos.FirstOrDefault(q => q.Code == code && (MarketType)q.Market == market)?.Name
                ?? string.Empty;
        }

        private static long Scale(decimal value)
        {
            return (long)Math.Round(value * 10000);
        }

        /// <summary>
        /// Local time as the digits yyyyMMddHHmmss.
        /// </summary>
        private static long Now()
        {
            return long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
        }

        private static int PageCount(int rows, int pageSize)
        {
            return pageSize <= 0 ? (rows > 0 ? 1 : 0) : (rows + pageSize - 1) / pageSize;
        }

        /// <summary>
        /// Page numbers start at 1; a page size of 0 or less means everything.
        /// </summary>
        private static IEnumerable<T> Page<T>(List<T> rows, int pageNum, int pageSize)
        {
            if (pageSize <= 0)
            {
                return rows;
            }
            return rows.Skip((Math.Max(pageNum, 1) - 1) * pageSize).Take(pageSize);
        }

        #endregion
    }
}
