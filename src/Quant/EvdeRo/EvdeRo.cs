/*
 * Wraps the native trading API behind static request and reply methods. A request method stores
 * the caller's DataCallback in _dataCallbackDict under a new request ID, puts that ID into the
 * outgoing message (Login and MarketAccountQuery pass it as an argument), and sends through
 * _nortavelApi. Replies come back through the handlers wired in CreateInstance. Each handler
 * converts the reply with the current _messageTransfer translator and hands it to
 * GenerateCallback, which runs and removes the callback whose ID equals the reply's seqNo. Order
 * and trade pushes are published as Prism events instead, and a reconnect starts a background
 * re-login.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using Quant.Common;
using Quant.Common.Events;
using Quant.Common.Models;
using Quant.Core;
using Quant.Framework;
using Quant.Services;
using Meltatec;

namespace Quant.EvdeRo
{
    /// <summary>
    /// All members are static, so the translator, the native API, the pending callbacks and the
    /// request counter are shared by every caller in the process.
    /// </summary>
    public class EvdeRo
    {
        /// <summary>
        /// 事件回调
        /// </summary>
        private static ConcurrentDictionary<int, object> _dataCallbackDict = new ConcurrentDictionary<int, object>();

        /// <summary>
        /// Guards only the increment-and-read in GetRequestID; the callback dictionary relies on
        /// its own concurrency instead.
        /// </summary>
        private static object _lockObj = new object();

        /// <summary>
        /// IDs start at 11, because GetRequestID increments before it returns. An int wraps after
        /// int.MaxValue requests.
        /// </summary>
        private static int _requestID = 10;
        /// <summary>
        /// Every response handler converts through this object, so handlers depend on
        /// CreateInstance having run first.
        /// </summary>
        private static NORTAVELTransferMessageBase _messageTransfer;

        /// <summary>
        /// Null until CreateInstance runs and again after Disconnect; IsConnected treats null as
        /// not connected.
        /// </summary>
        private static NORTAVELApi _nortavelApi;

        public static string _password;

        /// <summary>
        /// The translator is chosen again on every call, from the login type in effect at that
        /// moment. The native API and its callback wiring are created only once, until Disconnect
        /// clears _nortavelApi.
        /// </summary>
        public static void CreateInstance()
        {
            // HZComProcess logins use the APEX translator; every other login type, HZCom included,
            // gets the AGW translator.
            if (GlobalCache.CurrentLoginType == LoginTypeEnum.HZComProcess)
            {
                _messageTransfer = new APEXMessageTransfer();
            }
            else
            {
                _messageTransfer = new AGWMessageTransfer();
            }

            if (_nortavelApi == null)
            {
                _nortavelApi = new NORTAVELApi();

                // Each delegate sends one kind of server reply to its static handler below; the
                // order status, trade return and reconnect handlers take no seqNo, so they cannot
                // be matched to a stored callback.
                _nortavelApi.LoginHandle = new NORTAVELApi.LoginCallback(LoginCallback);
                _nortavelApi.MarketAccountQueryHandle = new NORTAVELApi.MarketAccountQueryCallback(MarketAccountQueryCallback);
                _nortavelApi.FundQueryHandle = new NORTAVELApi.FundQueryCallback(FundQueryCallback);
                _nortavelApi.StockPositionQueryHandle = new NORTAVELApi.StockPositionQueryCallback(StockPositionQueryCallback);
                _nortavelApi.OrderQueryHandle = new NORTAVELApi.OrderQueryCallback(OrderQueryCallback);
                _nortavelApi.TradeQueryHandle = new NORTAVELApi.TradeQueryCallback(TradeQueryCallback);
                _nortavelApi.CancelOrderHandle = new NORTAVELApi.CancelOrderCallback(CancelOrderCallback);
                _nortavelApi.OrderStockHandle = new NORTAVELApi.OrderStockCallback(OrderStockCallback);
                _nortavelApi.OrderStatusHandle = new NORTAVELApi.OrderStatusCallback(OrderStatusCallback);
                _nortavelApi.OrderStockReturnHandle = new NORTAVELApi.OrderStockReturnCallback(OrderStockReturnCallback);
                _nortavelApi.BankFundQueryHandle = new NORTAVELApi.BankFundQueryCallback(BankFundQueryCallback);
                _nortavelApi.FundTransferHandle = new NORTAVELApi.FundTransferCallback(FundTransferCallback);
                _nortavelApi.FundTransferHistoryQueryHandle = new NORTAVELApi.FundTransferHistoryQueryCallback(FundTransferHistoryQueryCallback);
                _nortavelApi.NewStockListQueryHandle = new NORTAVELApi.NewStockListQueryCallback(NewStockListQueryCallback);
                _nortavelApi.NewStockQuotaQueryHandle = new NORTAVELApi.NewStockQuotaQueryCallback(NewStockQuotaQueryCallback);
                _nortavelApi.ReconnectedHandle = new NORTAVELApi.ReconnectedCallback(ReconnectedCallback);
            }
        }

        /// <summary>
        /// 连接服务器
        /// </summary>
        public static int Connect(string ip, int port)
        {
            if (_nortavelApi == null)
            {
                // Lazily builds the API so Connect can be the first call. Login and the query
                // methods use _nortavelApi without this check, so they need Connect first.
                CreateInstance();
            }
            // Returns the native API's result unchanged.
            return _nortavelApi.Connect(ip, port);
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        public static void Disconnect()
        {
            if (_nortavelApi != null)
            {
                // Stop runs before the reference is dropped; the next Connect then builds a fresh
                // API and wires every handler again. Pending entries in _dataCallbackDict stay
                // registered.
                _nortavelApi.Stop();
                _nortavelApi = null;
            }
        }

        public static bool IsConnected()
        {
            if (_nortavelApi == null)
            {
                return false;
            }
            return _nortavelApi.IsConnected();
        }

        /// <summary>
        /// 登录请求
        /// </summary>
        public static void Login(DataCallback callback, string fundID, string password, string orgID, string branchID)
        {
            // GenerateCallback later matches the reply's seqNo against this ID to find the
            // callback.
            var requestID = AddCallback(callback);
            _nortavelApi.Login(fundID, password, orgID, branchID, requestID);
        }

        /// <summary>
        /// 响应登录
        /// </summary>
        public static void LoginCallback(Meltatec.LoginRsp msg, int seqNo)
        {
            // The explicit cast throws InvalidCastException if the translator returns a type other
            // than LoginParameter; a null result passes the cast and is then dropped by
            // GenerateCallback.
            var parameter = _messageTransfer.TransferLoginResponse(msg);
            GenerateCallback((LoginParameter)parameter, seqNo);
        }

        /// <summary>
        /// 响应市场账户查询
        /// </summary>
        public static void MarketAccountQueryCallback(Meltatec.GetMarketAccountRsp msg, int seqNo)
        {
            var parameter = _messageTransfer.TransferMarketAccountResponse(msg);
            // The market account reply is also cast to LoginParameter, so the translator must
            // return that type here too.
            GenerateCallback((LoginParameter)parameter, seqNo);
        }

        /// <summary>
        /// 市场账户查询
        /// </summary>
        public static void MarketAccountQuery(DataCallback callback, string fundID, string custID, string password, string orgID, string branchID)
        {
            var requestID = AddCallback(callback);
            _nortavelApi.MarketAccountQuery(fundID, custID, password, orgID, branchID, requestID);
        }

        #region 查资产 

        public static void FundQuery(FundMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            // The message carries the ID to the API, and GenerateCallback matches it against the
            // reply's seqNo. The same three steps (register, stamp, send) repeat in every
            // message-based request below.
            msg.RequestID = requestID;
            _nortavelApi.FundQuery(msg);
        }

        public static void FundQueryCallback(GetAccountCashRsp msg, int seqNo)
        {
            var parameter = _messageTransfer.TransferFundResponse(msg);
            GenerateCallback((FundParameter)parameter, seqNo);
        }

        #endregion

        #region 查持仓

        public static void StockPositionQuery(StockPositionQueryMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.StockPositionQuery(msg);
        }

        public static void StockPositionQueryCallback(GetAccountPositionRsp msg, int seqNo)
        {
            var parameter = _messageTransfer.TransferStockPositionResponse(msg);
            GenerateCallback((StockPositionParameter)parameter, seqNo);
        }

        #endregion

        #region 查委托

        public static void OrderQuery(OrderQueryMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.OrderQuery(msg);
        }

        public static void OrderQueryCallback(QueryInstanceOrderListRsp msg, int seqNo)
        {
            var parameter = _messageTransfer.TransferQueryOrderResponse(msg);
            GenerateCallback((StockOrderParameter)parameter, seqNo);
        }

        #endregion

        #region 查成交
        public static void TradeQuery(TradeQueryMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.TradeQuery(msg);
        }

        public static void TradeQueryCallback(QueryInstanceTradeListRsp msg, int seqNo)
        {
            var parameter = _messageTransfer.TransferQueryTradeResponse(msg);
            GenerateCallback((StockTradeParameter)parameter, seqNo);
        }

        #endregion
        #region 可申购新股数量查询

        /// <summary>
        /// 可申购新股数量查询
        /// </summary>
        public static void NewStockQuotaQuery(NewStockQuotaQueryMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.NewStockQuotaQuery(msg);
        }

        /// <summary>
        /// 处理可申购新股响应
        /// </summary>
        public static void NewStockQuotaQueryCallback(GetNewSecurityQuotaListRsp msg, int seqNo)
        {
            var parameter = _messageTransfer.TransferQueryNewStockQuotaResponse(msg);
            GenerateCallback((NewStockQuotaParameter)parameter, seqNo);
        }

        #endregion

        #region 委托申购

        /// <summary>
        /// 委托申购
        /// </summary>
        public static void SubscribeNewStock(BatchOrderStockMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.DoSubscribeNewStock(msg);
        }

        #endregion  

        #region 场内逆回购

        /// <summary>
        /// 场内逆回购
        /// </summary>
        public static void ReverseRepurchase(BatchOrderStockMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.DoReverseRepurchase(msg);
        }

        #endregion

        #region 可申购新股列表
        /// <summary>
        /// 查询可申购新股列表
        /// </summary>
        public static void NewStockListQuery(NewStockListMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.NewStockListQuery(msg);
        }

        /// <summary>
        /// 处理可申购新股列表响应
        /// </summary>
        public static void NewStockListQueryCallback(GetNewSecurityListRsp msg, int seqNo)
        {
            var parameter = _messageTransfer.TransferNewStockListQueryResponse(msg);
            GenerateCallback((NewStockListParameter)parameter, seqNo);
        }


        /// <summary>
        /// 断线重连
        /// </summary>
        public static void ReconnectedCallback()
        {
            // The work goes to TaskHelper.Run, and the body below blocks for up to the timeout
            // while it waits for the login reply.
            TaskHelper.Run(() =>
            {
                AccountInfo account = AccountManager.Account;
                // With no cached account there are no credentials to send again, so the reconnect
                // is ignored.
                if (account == null)
                {
                    return;
                }
                var login = new DataResult();
                // Seconds: 100 becomes 100 * 1000 = 100000 ms in the Wait call below.
                int timeOut = 100;
                try
                {
                    // If the link is not up yet, no login is tried and no notice is shown.
                    if (IsConnected())
                    {
                        TaskCompletionSource<DataResult> loginTcs = new TaskCompletionSource<DataResult>();
                        // The lambda passes Login's result into the TaskCompletionSource;
                        // TrySetResult ignores a second completion instead of throwing. The stored
                        // encoded secret goes in as the password argument.
                        Login(arg => { loginTcs.TrySetResult(arg); }, account.Account, account.EncodedSecret, account.OrgID, account.BranchID);

                        // Wait returns false on timeout. The callback stays registered, and a late
                        // reply only completes loginTcs, which nothing reads any more.
                        if (!loginTcs.Task.Wait(timeOut * 1000))
                        {
                            LogHelper.Error("断线重连用户登录响应超时");
                            PublishNotes("断线重连用户登录响应超时,请重新启动客户端");
                        }
                        else
                        {
                            // Result is available without blocking because Wait has already
                            // returned true.
                            login = loginTcs.Task.Result;
                            if (!login.IsSuccess)
                            {
                                LogHelper.Error("断线重连用户登录失败" + login.Error);
                                PublishNotes("断线重连用户登录失败,请重新登录");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the connection check, the login call or the wait is
                    // logged and shown as a notice, so it does not escape the background task.
                    LogHelper.Error("断线重连用户登录异常", ex);
                    PublishNotes("断线重连用户登录异常,请重新启动客户端");
                }
            });
        }
        #endregion

        #region 科创板盘后固定价业务 

        /// <summary>
        /// 科创板盘后固定价业务
        /// </summary>
        public static void KCAfterHoursPricing(BatchOrderStockMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.KCAfterHoursPricing(msg);
        }
        #endregion

        #region ETF申赎业务

        /// <summary>
        /// ETF申赎业务
        /// </summary>
        public static void DoETFRedemption(BatchOrderStockMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.DoETFRedemption(msg);
        }
        #endregion

        #region 下单

        /// <summary>
        /// A batch order goes out through DoTrade, and its reply reaches OrderStockCallback rather
        /// than GenerateCallback.
        /// </summary>
        public static void OrderStock(BatchOrderStockMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.DoTrade(msg);
        }

        public static void OrderStockCallback(BatchOrderRsp msg, int seqNo)
        {
            // Order replies take their own path because the translator returns a
            // BatchOrderStockParameter. A null result returns here without a callback, so the
            // caller's entry stays in _dataCallbackDict.
            var parameter = _messageTransfer.TransferDoTradeResponse(msg);
            if (parameter == null)
            {
                return;
            }
            var dataResult = new DataResult();
            // seqNo replaces the parameter's RequestID and is the key used to find the callback.
            parameter.RequestID = seqNo;
            if (parameter == null)
            {
                dataResult.IsSuccess = false;
            }
            else
            {
                // Code 0 means success. Any other code, for example 1, gives IsSuccess false,
                // ErrorCode "1" and the server Msg as Error.
                if (parameter.Code == 0)
                {
                    dataResult.IsSuccess = true;
                }
                else
                {
                    dataResult.IsSuccess = false;
                }
                dataResult.ErrorCode = parameter.Code.ToString();
                dataResult.Error = parameter.Msg;
                dataResult.Result = parameter;
            }
            ExecuteCallback(parameter.RequestID, dataResult);
        }
        #endregion

        #region...订单推送

        /// <summary>
        /// 处理订单推送响应
        /// 委托，成交
        /// </summary>
        public static void OrderStatusCallback(OMSOrderMsg msg)
        {
            // Pushes carry no request ID, so the result goes to event subscribers instead of a
            // stored callback. The direct cast throws if the translator returns another message
            // type.
            var parameter = (OrderStatusParameter)_messageTransfer.TransferOrderStatusResponse(msg);

            if (parameter == null)
            {
                return;
            }
            // Under HZCom, a non-zero code with CancelFlag set is a failed cancel. It is only
            // written to the stock log and is not published as an order update. Other login types
            // publish it like any other status.
            if (GlobalCache.CurrentLoginType == LoginTypeEnum.HZCom && parameter.Code != 0 && parameter.CancelFlag)
            {
                PublishLog(parameter);
                return;
            }
            ServiceProvider.GetEvent<NORTAVELOrderEvent>().Publish(parameter);
        }

        #endregion

        #region 成交推送
        /// <summary>
        /// 处理成交推送响应
        /// 委托，成交
        /// </summary>
        public static void OrderStockReturnCallback(StockMatchPush msg)
        {
            // A null translation drops the push without a trace; otherwise the trade is published
            // first and then logged.
            var parameter = (TradeReturnParameter)_messageTransfer.TransferTradeReturnResponse(msg);

            if (parameter == null)
            {
                return;
            }
            ServiceProvider.GetEvent<NORTAVELTradeReturnEvent>().Publish(parameter);
            PublishLog(parameter);
        }

        #endregion

        #region 撤单

        public static void OrderCancel(CancelMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.DoCancel(msg);
        }

        public static void CancelOrderCallback(CancelOrderRsp msg, int seqNo)
        {
            var parameter = _messageTransfer.TransferDoCancelResponse(msg);
            // Cancel replies go through GenerateCallback, so the caller sees Code 0 as success.
            GenerateCallback((StockCancelParameter)parameter, seqNo);
        }

        #endregion

        #region 银行资金查询

        /// <summary>
        /// The bank balance reply arrives at BankFundQueryCallback and is cast to FundParameter
        /// there.
        /// </summary>
        public static void BankFundQuery(FundMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.BankFundQuery(msg);
        }

        #endregion

        #region 银行出入金

        /// <summary>
        /// 资金划拨
        /// </summary>
        public static void FundTransfer(FundMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.FundTransfer(msg);
        }

        public static void BankFundQueryCallback(Meltatec.GetJZJYAccountCashRsp msg, int seqNo)
        {
            var parameter = _messageTransfer.TransferBankFundQueryResponse(msg);
            GenerateCallback((FundParameter)parameter, seqNo);
        }

        /// <summary>
        /// After the caller's callback, a fund refresh event with a null payload is published
        /// whether the transfer succeeded or not, and also when the translation is null.
        /// </summary>
        public static void FundTransferCallback(FundInAndOutRsp msg, int seqNo)
        {
            var parameter = _messageTransfer.TransferFundCutInAndOutResponse(msg);
            GenerateCallback((FundParameter)parameter, seqNo);
            //刷新资金
            ServiceProvider.GetEvent<NORTAVELFundRefreshEvent>().Publish(null);
        }

        #endregion

        #region 银行出入金流水

        /// <summary>
        /// 资金划拨历史查询
        /// </summary>
        public static void FundTransferHistoryQuery(FundMessage msg, DataCallback callback)
        {
            var requestID = AddCallback(callback);
            msg.RequestID = requestID;
            _nortavelApi.FundTransferHistoryQuery(msg);
        }

        public static void FundTransferHistoryQueryCallback(Meltatec.GetFundInAndOutHistoryRsp msg, int seqNo)
        {
            var parameter = _messageTransfer.TransferFundCutInAndOutHistoryResponse(msg);
            GenerateCallback((FundParameter)parameter, seqNo);
        }

        #endregion

        #region 事件调用


        /// <summary>
        /// 获取请求ID
        /// </summary>
        public static int GetRequestID()
        {
            // The lock makes the increment and the read a single step, so concurrent requests
            // never share an ID and never overwrite each other's callback.
            lock (_lockObj)
            {
                _requestID++;
                return _requestID;
            }
        }

        /// <summary>
        /// 添加回调方法
        /// </summary>
        private static int AddCallback(object callback, int requestID = 0)
        {
            // Zero means a new ID is allocated. Every caller in this class passes no ID, so each
            // request gets a fresh one; a non-zero argument would reuse that ID.
            if (requestID == 0)
            {
                requestID = GetRequestID();
            }
            // A null callback is not stored, but the ID is still returned and the request still
            // goes out; its reply then finds no entry and is dropped.
            if (callback != null)
            {
                // Any existing entry for the same ID is removed first, because TryAdd does not
                // overwrite; the newer callback wins.
                if (_dataCallbackDict.ContainsKey(requestID))
                {
                    object replacedCallback;
                    _dataCallbackDict.TryRemove(requestID, out replacedCallback);
                }
                _dataCallbackDict.TryAdd(requestID, callback);
            }
            return requestID;
        }

        /// <summary>
        /// 执行回调方法
        /// DataResult 回调方法
        /// </summary>
        private static void ExecuteCallback(int requestID, DataResult dataResult)
        {
            object callback;
            // A reply with an unknown seqNo, or a second reply for an ID already served, finds no
            // entry and is ignored. TryRemove makes each callback run at most once.
            if (_dataCallbackDict.ContainsKey(requestID))
            {
                // The stored object is cast to DataCallback, so an entry registered as a different
                // delegate type would throw here.
                if (_dataCallbackDict.TryRemove(requestID, out callback) && callback != null)
                {
                    ((DataCallback)callback).Invoke(dataResult);
                }
            }
        }

        /// <summary>
        /// 执行回调方法
        /// DataListResult 回调方法
        /// </summary>
        private static void ExecuteCallback<T>(int requestID, DataListResult<T> dataListResult)
        {
            // The lookup is the same as in the DataResult overload, but the stored delegate must
            // be a DataListCallback of the same T.
            object callback;
            if (_dataCallbackDict.ContainsKey(requestID))
            {
                if (_dataCallbackDict.TryRemove(requestID, out callback) && callback != null)
                {
                    ((DataListCallback<T>)callback).Invoke(dataListResult);
                }
            }
        }

        /// <summary>
        /// 组合服务端响应
        /// </summary>
        public static void GenerateCallback(BaseNortavelMessage parameter, int seqNo)
        {
            // A null translation returns before any callback runs and leaves the entry in
            // _dataCallbackDict.
            if (parameter == null)
            {
                return;
            }
            DataResult dataResult = new DataResult();
            // seqNo overwrites the parameter's own RequestID, so the callback key always comes
            // from the reply.
            parameter.RequestID = seqNo;
            if (parameter == null)
            {
                dataResult.IsSuccess = false;
            }
            else
            {
                // The result starts as failure and changes only for Code 0. For example, Code -1
                // gives IsSuccess false, ErrorCode "-1" and Error set to Msg, and the parameter is
                // still passed as Result.
                dataResult.IsSuccess = false;
                if (parameter.Code == 0)
                {
                    dataResult.IsSuccess = true;
                }
                dataResult.ErrorCode = parameter.Code.ToString();
                dataResult.Error = parameter.Msg;
                dataResult.Result = parameter;
            }
            ExecuteCallback(parameter.RequestID, dataResult);
        }

        #endregion

        #region 日志记录
        /// <summary>
        /// 打印日志
        /// </summary>
        private static void PublishLog(TradeReturnParameter parameter)
        {
            StockLog msg = new StockLog();
            msg.LogDate = DateTime.Now;
            // The content lists the stock name, the match type text, then quantity and price; for
            // example, 100 shares at 10.5 end in "成交股数：100，成交价格：10.5".
            if (GlobalCache.CurrentLoginType == LoginTypeEnum.HZComProcess)
            {
                msg.Content = string.Format("{0}{1}，成交股数：{2}，成交价格：{3}", parameter.StockName, parameter.MatchTypeText, parameter.LastQuantity, parameter.LastPrice);
            }
            else
            {
                msg.Content = string.Format("{0}{1}，成交股数：{2}，成交价格：{3}", parameter.StockName, parameter.MatchTypeText, parameter.LastQuantity, parameter.LastPrice);
            }
            ServiceProvider.GetEvent<StockLogEvent>().Publish(msg);
        }

        /// <summary>
        /// 打印日志
        /// </summary>
        private static void PublishLog(OrderStatusParameter parameter)
        {
            // The HZCom and CancelFlag test is repeated here, so any other status writes nothing.
            // The log line holds the order number and the server message.
            if (GlobalCache.CurrentLoginType == LoginTypeEnum.HZCom && parameter.CancelFlag)
            {
                StockLog msg = new StockLog();
                msg.LogDate = DateTime.Now;
                msg.Content = string.Format("委托号{0}撤单失败，错误原因：{1}", parameter.OrderNo, parameter.Msg);
                ServiceProvider.GetEvent<StockLogEvent>().Publish(msg);
            }
        }

        /// <summary>
        /// 推送消息
        /// </summary>
        private static void PublishNotes(string str)
        {
            // Notices are published as a one-item list. The title puts the current time in front
            // of the text, for example "[09:30:05]断线重连用户登录失败,请重新登录".
            List<Notice> notices = new List<Notice>();
            Notice notice = new Notice();
            notice.CreatedOn = DateTime.Now;
            notice.Title = string.Format("[{0}]{1}", notice.CreatedOn.ToString("HH:mm:ss"), str);
            notices.Add(notice);
            ServiceProvider.GetEvent<NoticesAddedEvent>().Publish(notices);
        }
        #endregion

        /// <summary>
        /// 登录状态
        /// </summary>
        public static bool IsLogin = false;
    }
}
