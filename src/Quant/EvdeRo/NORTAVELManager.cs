/*
 * Wraps the callback-based EvdeRo trading session in synchronous static calls for connecting,
 * logging in, sending batch orders, cancelling, moving funds, and querying funds, positions,
 * orders, trades and new-stock data. Most calls follow one pattern: check that the session is
 * connected, look the account up through AccountManager by fund ID, build a message, and hand the
 * session a callback that completes a TaskCompletionSource, which is then waited on for a number
 * of seconds. GlobalCache.CurrentLoginType chooses the path in many methods. WM usually pages
 * through each market account and merges the pages, while HT usually sends one request.
 * TryNORTAVELServer has to succeed first, because it connects the session and registers with
 * AccountManager the account that the other calls look up. Some order calls also publish StockLog
 * events through ServiceProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Quant.EvdeRo
{
    using Common;
    using Common.Events;
    using Common.Models;
    using Core;
    using Framework;
    using Services;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Static entry point that sits between the view layer and the EvdeRo session. Every call
    /// blocks the calling thread until the server callback arrives or the timeout passes, so
    /// callers should not run it on the UI thread if they need the UI to stay responsive.
    /// </summary>
    public class NORTAVELManager
    {
        /// <summary>
        /// 连接HTPP服务器
        /// </summary>
        /// <param name="account"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static DataResult TryNORTAVELServer(AccountInfo account, int timeout)
        {
            // Starts unsuccessful with no error, so every path that neither succeeds nor sets its
            // own message picks up the generic connect error near the end of the try block.
            DataResult result = new DataResult();
            try
            {
                // 根据当前登录类型选择交易服务器
                if (GlobalCache.CurrentLoginType == LoginTypeEnum.WM && GlobalSetting.AgwServer != null && ServerManager.IsServerAlive(GlobalSetting.AgwServer.Host, GlobalSetting.AgwServer.Port, 1000))
                {
                    // Taken only when the login type is WM and the configured AgwServer exists and
                    // answered a 1000 ms liveness probe. The HT branch below does the same with
                    // ApexServer.
                    ServerManager.CurrentNORTAVELServer = GlobalSetting.AgwServer;
                }
                else if (GlobalCache.CurrentLoginType == LoginTypeEnum.HT && GlobalSetting.ApexServer != null && ServerManager.IsServerAlive(GlobalSetting.ApexServer.Host, GlobalSetting.ApexServer.Port, 1000))
                {
                    ServerManager.CurrentNORTAVELServer = GlobalSetting.ApexServer;
                }
                else
                {
                    // Fallback when the configured server is missing or silent. SelectBestServer
                    // picks from AgwServers for WM and from ApexServers for every other login
                    // type, not only HT. A null result skips the whole connect block and leads to
                    // the generic error.
                    ServerManager.CurrentNORTAVELServer = ServerManager.SelectBestServer(GlobalCache.CurrentLoginType == LoginTypeEnum.WM ? ServerManager.AgwServers : ServerManager.ApexServers, true, 1000);
                }

                if (ServerManager.CurrentNORTAVELServer != null)
                {
                    // Snapshot of the chosen server, so the host and port used for the probe, the
                    // log and Connect are the same values.
                    var server = ServerManager.CurrentNORTAVELServer;
                    var host = server.Host;
                    var port = server.Port;

                    // test NORTAVEL host connect time
                    if (ServerManager.IsServerAlive(host, port, 3000))
                    {
                        // A second, longer probe with a 3000 ms limit runs before connecting. If
                        // the host does not answer, nothing is connected and the generic error is
                        // set.
                        LogHelper.Info(string.Format("连接交易服务器{0}:{1}", host, port));
                        if (EvdeRo.IsConnected())
                        {
                            // An open connection is dropped first, so the session always ends up
                            // on the host just chosen, even when that host is the one already in
                            // use.
                            EvdeRo.Disconnect();
                        }

                        // Connect returns 0 on success. Any other value skips the login and leaves
                        // the generic connect error.
                        var nRet = EvdeRo.Connect(host, port);
                        if (nRet == 0)
                        {
                            // A fixed two-second pause after a successful connect and before the
                            // login request, during which the calling thread is held.
                            Thread.Sleep(2000);

                            // login to nortavel user account
                            if (GlobalCache.CurrentLoginType == LoginTypeEnum.HT)
                            {
                                // For HT the secret is sent unchanged. Every other login type
                                // sends it through StockApi.StockEncode. EncodedSecret is what
                                // Login sends, and it stays on the account that is registered
                                // below.
                                account.EncodedSecret = account.Secret;
                            }
                            else
                            {
                                account.EncodedSecret = StockApi.StockEncode(account.Secret);
                            }

                            // Login waits up to timeout seconds for the callback. Its Result is
                            // cast to LoginParameter only after IsSuccess is true.
                            var loginResult = NORTAVELManager.Login(account.Account, account.EncodedSecret, account.OrgID, account.BranchID, timeout);
                            if (loginResult.IsSuccess)
                            {
                                var loginReply = (LoginParameter)loginResult.Result;
                                // CustID comes from the login reply. FundID is set to the same
                                // string as Account.
                                account.CustID = loginReply.CustID;
                                account.FundID = account.Account;
                                if (GlobalCache.CurrentLoginType == LoginTypeEnum.HT)
                                {
                                    // HT fetches market accounts with a separate request that
                                    // passes the raw Secret. If that request fails or returns no
                                    // list, the account keeps its existing market and default
                                    // accounts, and the login still counts as a success.
                                    var response = QueryMarketAccounts(account.Account, loginReply.CustID, account.Secret, account.OrgID, account.BranchID);
                                    if (response.IsSuccess && response.Result != null)
                                    {
                                        account.MarketAccounts = response.Result;
                                        // Default accounts are chosen by the market code "SH" or
                                        // "SZ". If several entries share a market, the last one in
                                        // the list wins, and entries with other codes are ignored.
                                        foreach (var item in account.MarketAccounts)
                                        {
                                            if (item.Market == "SH")
                                            {
                                                account.DefaultSHAccount = item.SecuID;
                                            }
                                            else if (item.Market == "SZ")
                                            {
                                                account.DefaultSZAccount = item.SecuID;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-HT logins take market and default accounts from the
                                    // first entry of the login reply. With an empty Accounts list,
                                    // these fields are left as they were.
                                    if (loginReply.Accounts.Count > 0)
                                    {
                                        account.MarketAccounts = loginReply.Accounts[0].MarketAccounts;
                                        account.DefaultSHAccount = loginReply.Accounts[0].DefaultSHAccount;
                                        account.DefaultSZAccount = loginReply.Accounts[0].DefaultSZAccount;
                                    }
                                }

                                // This is the only path that reports success. The trade-server
                                // flag is set, and the account becomes AccountManager's current
                                // account before AccountManager.Login runs with it.
                                result.IsSuccess = true;
                                ServerManager.IsTradeServerConnected = true;
                                AccountManager.Account = account;
                                AccountManager.Login(account);
                            }
                            else
                            {
                                // The login error passes through unchanged. The generic message
                                // below replaces only an empty error.
                                result.Error = loginResult.Error;
                            }
                        }
                    }
                }

                // Covers every silent failure: no server chosen, the 3000 ms probe failed, or
                // Connect returned non-zero.
                if (!result.IsSuccess && string.IsNullOrEmpty(result.Error))
                {
                    result.Error = LocaleHelper.GetString("LErrorConnectTradeServer");
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and the caller still receives a result
                // with IsSuccess false. If the exception came before the generic-message check,
                // Error may still be empty.
                LogHelper.Error("连接交易服务器异常", ex);
            }

            if (!result.IsSuccess)
            {
                // Failures are logged again, this time with their message, after any exception
                // log.
                LogHelper.Error(result.Error);
            }

            return result;
        }

        /// <summary>
        /// 登录至交易服务器
        /// </summary>
        /// <param name="fundID"></param>
        /// <param name="password"></param>
        /// <param name="orgID"></param>
        /// <param name="branchID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        static DataResult Login(string fundID, string password, string orgID, string branchID, int timeout)
        {
            // Returned as is when the session is not connected, when the wait times out, or when
            // an exception occurs.
            var result = new DataResult();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    // Without a connection no request is sent, and the method returns with this
                    // message.
                    result.Error = "交易服务器未连接";
                }
                else
                {
                    // The session reports through a callback. The TaskCompletionSource turns that
                    // callback into a task that can be waited on with a limit. TrySetResult means
                    // a second callback, or one that arrives after the wait, does not throw.
                    var loginTcs = new TaskCompletionSource<DataResult>();
                    EvdeRo.Login(arg =>
                    {
                        loginTcs.TrySetResult(arg);
                    }, fundID, password, orgID, branchID);

                    // timeout is in seconds, so 10 gives a 10000 ms wait. A callback that arrives
                    // after this only completes a task that nothing reads any more.
                    if (!loginTcs.Task.Wait(timeout * 1000))
                    {
                        result.Error = "远程服务器响应超时";
                    }
                    else
                    {
                        // The session's own DataResult replaces the local one, so IsSuccess, Error
                        // and the LoginParameter payload all come from the server.
                        result = loginTcs.Task.Result;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and the unsuccessful local result is returned.
                LogHelper.Error("用户登录异常", ex);
            }

            if (!result.IsSuccess)
            {
                LogHelper.Error(result.Error);
            }

            return result;
        }

        /// <summary>
        /// 查询股东账户
        /// </summary>
        /// <param name="fundID"></param>
        /// <param name="custID"></param>
        /// <param name="password"></param>
        /// <param name="orgID"></param>
        /// <param name="branchID"></param>
        /// <returns></returns>
        public static GenericResult<List<MarketAccount>> QueryMarketAccounts(string fundID, string custID, string password, string orgID, string branchID)
        {
            // Starts unsuccessful, and Result stays null unless the server reports Code 0 and
            // lists accounts.
            var result = new GenericResult<List<MarketAccount>>();
            if (!EvdeRo.IsConnected())
            {
                // Not connected: returns at once without sending a request.
                result.Error = "交易服务器未连接";
                return result;
            }

            // The wait below is fixed at 5 seconds, because this method has no timeout parameter.
            var accountTcs = new TaskCompletionSource<DataResult>();
            EvdeRo.MarketAccountQuery(arg =>
            {
                accountTcs.TrySetResult(arg);
            }, fundID, custID, password, orgID, branchID);

            // 5 * 1000 ms. A reply that arrives later is dropped, and the caller sees a timeout
            // error.
            if (!accountTcs.Task.Wait(5 * 1000))
            {
                result.Error = "远程服务器响应超时";
            }
            else
            {
                // The reply payload is read as a LoginParameter, the same type the login reply
                // uses. Its Code decides the outcome regardless of the outer DataResult's
                // IsSuccess.
                var response = (LoginParameter)accountTcs.Task.Result.Result;
                if (response.Code != 0)
                {
                    // A non-zero Code is passed back as text in ErrorCode, together with the
                    // server's Msg.
                    result.ErrorCode = response.Code.ToString();
                    result.Error = response.Msg;
                }
                else
                {
                    // Code 0 counts as success even with no accounts, and Result is then left
                    // null. TryNORTAVELServer checks for null before it uses Result.
                    result.IsSuccess = true;
                    if (response.Accounts != null && response.Accounts.Count > 0)
                    {
                        // Only the first account entry's market accounts are returned.
                        result.Result = response.Accounts.FirstOrDefault().MarketAccounts;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 客户端委托下单
        /// </summary>
        /// <param name="list"></param>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static DataResult OrderStock(ObservableCollection<OrderStockMessage> list, string fundID = "", int timeout = 10)
        {
            // Collects either the session's reply or a local error, and is logged at the end if it
            // is unsuccessful.
            var result = new DataResult();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    result.Error = "交易服务器未连接";
                    return result;
                }

                // fundID defaults to an empty string. Which account that resolves to is up to
                // AccountManager.GetAccount.
                var account = AccountManager.GetAccount(fundID);
                if (account == null)
                {
                    result.Error = "账号未登录，委托失败";
                    return result;
                }

                // 设置沪/深账号ID
                foreach (var item in list)
                {
                    // Every item first gets the default SH account and is switched to the default
                    // SZ account only when MarketID is 2. Any other MarketID stays on SH. This
                    // overwrites AccountIDs set by the caller and changes the caller's collection
                    // in place.
                    item.AccountID = account.DefaultSHAccount;
                    if (item.MarketID == 2)
                    {
                        item.AccountID = account.DefaultSZAccount;
                    }
                }

                // The whole list travels in one batch message, so all items share one request, one
                // callback and one timeout.
                var message = new BatchOrderStockMessage(account);
                message.List = list;
                var orderTcs = new TaskCompletionSource<DataResult>();
                var callback = new DataCallback(arg =>
                {
                    orderTcs.TrySetResult(arg);
                });

                // 下委托到交易服务器
                EvdeRo.OrderStock(message, callback);
                // timeout is in seconds. A timeout leaves the request's outcome unknown to the
                // caller, who only gets the timeout message.
                if (!orderTcs.Task.Wait(timeout * 1000))
                {
                    result.Error = "委托响应超时";
                }
                else
                {
                    // The session's DataResult replaces the local one. Its IsSuccess and Error
                    // reach the caller unless one of the branches below rewrites them.
                    result = orderTcs.Task.Result;
                    // The payload is cast to BatchOrderStockParameter. Under HT it holds one entry
                    // per request item, and its top-level Code is what PublishLog reads under WM.
                    var parameter = (BatchOrderStockParameter)orderTcs.Task.Result.Result;
                    // HT: a batch the server accepted can still be marked failed. For example,
                    // with three items where only the second has a non-zero Code, IsSuccess
                    // becomes false and Error holds a single line for the second item.
                    if (GlobalCache.CurrentLoginType == LoginTypeEnum.HT)
                    {
                        if (parameter != null)
                        {
                            string failDescription = string.Empty;
                            if (result.IsSuccess)
                            {
                                // Per-item codes are matched to the request list by position, so
                                // the server must return results in request order. The list
                                // lengths must match as well, or list[i] goes out of range. Each
                                // failed line carries that item's own message, e.g.
                                // "<name><reason>，委托股数：100，委托价格：10.5".
                                for (int i = 0; i < parameter.List.Count; i++)
                                {
                                    if (parameter.List[i].Code != 0)
                                    {
                                        failDescription += string.Format("{0}{1}，委托股数：{2}，委托价格：{3}", list[i].StockName, parameter.List[i].Msg, list[i].OrderQuantity, list[i].Price) + "\n";
                                        result.IsSuccess = false;
                                    }
                                }

                                // The joined lines replace the server's error only when at least
                                // one item failed. Each line ends with a newline, so the text ends
                                // with one too.
                                if (!result.IsSuccess)
                                {
                                    result.Error = failDescription;
                                }
                            }
                        }
                        // HT publishes a log entry per item whether the batch succeeded or not,
                        // and even when the payload is missing.
                        PublishLog(list, parameter);
                    }
                    else if (GlobalCache.CurrentLoginType == LoginTypeEnum.WM)
                    {
                        // 手机
                        if (parameter != null && !result.IsSuccess && list.Count > 0)
                        {
                            // WM: only the first item is named, however many items were sent, and
                            // only when the server reported failure with a payload. Without a
                            // payload, the server's own Error is kept.
                            result.Error = string.Format("{0}委托发送失败，委托股数：{1}，委托价格：{2}", list[0].StockName, list[0].OrderQuantity, list[0].Price);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is logged, and whatever result was built up to that point is
                // returned.
                LogHelper.Error("用户委托下单异常", ex);
            }

            if (!result.IsSuccess)
            {
                // Logs every unsuccessful outcome, including the rewritten per-item or WM error
                // text.
                LogHelper.Error(result.Error);
            }

            return result;
        }

        /// <summary>
        /// 查询客户端资金账户(股票账户)
        /// </summary>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static FundParameter FundQuery(string fundID = "", int timeout = 10)
        {
            // Starts as an empty FundParameter. That empty object is what comes back for a missing
            // account, a timeout or a null reply, while disconnection returns null.
            FundParameter data = new FundParameter();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    // Null is returned only when the session is not connected, which sets this
                    // case apart from the others.
                    return null;
                }

                var account = AccountManager.GetAccount(fundID);
                if (account == null)
                {
                    return data;
                }

                // The fund request is built from the account alone, and nothing else is set on it.
                var message = new FundMessage(account);
                var orderTcs = new TaskCompletionSource<DataResult>();
                var callback = new DataCallback(arg =>
                {
                    orderTcs.TrySetResult(arg);
                });

                EvdeRo.FundQuery(message, callback);
                // On timeout the empty FundParameter from the start is returned, the same as for
                // an empty reply.
                if (orderTcs.Task.Wait(timeout * 1000))
                {
                    var result = orderTcs.Task.Result;
                    if (result != null)
                    {
                        // The payload replaces the default object. If the payload itself is null,
                        // the method returns null.
                        data = (FundParameter)result.Result;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, and the last value of data is returned.
                LogHelper.Error("查询资金账户信息异常", ex);
            }

            return data;
        }

        /// <summary>
        /// 查询客户端证券持仓
        /// </summary>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static ObservableCollection<StockPositionItem> StockPositionQuery(string fundID = "", int timeout = 10)
        {
            // The default result for a missing account, for an HT reply with no items, or after an
            // exception.
            ObservableCollection<StockPositionItem> items = new ObservableCollection<StockPositionItem>();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    // Not connected returns null, while a missing account returns the empty
                    // collection, so callers can tell the two apart.
                    return null;
                }

                var account = AccountManager.GetAccount(fundID);
                if (account == null)
                {
                    return items;
                }

                // WM pages through positions 100 rows at a time and merges the pages.
                if (GlobalCache.CurrentLoginType == LoginTypeEnum.WM)
                {
                    int pageSize = 100;
                    int pageNum = 1;
                    List<StockPositionItem> itemList = new List<StockPositionItem>();
                    while (true)
                    {
                        // A fresh message for each page. AccountIDs starts empty and is filled
                        // with every market account's SecuID when the account has any, so a single
                        // request covers all markets.
                        var message = new StockPositionQueryMessage(account)
                        {
                            AccountIDs = new ObservableCollection<string>(),
                            PageNum = pageNum,
                            PageSize = pageSize
                        };
                        if (account.MarketAccounts != null && account.MarketAccounts.Count > 0)
                        {
                            message.AccountIDs = new ObservableCollection<string>(account.MarketAccounts.Select(p => p.SecuID));
                        }

                        // A timeout or a missing payload yields an empty page, which ends the loop
                        // below, so a timeout partway through returns what was gathered so far.
                        var list = StockPositionQueryProcess(message, timeout);
                        if (list != null)
                        {
                            // Union removes items that are equal under StockPositionItem's default
                            // equality, both across pages and within a page.
                            itemList = itemList.Union(list).ToList();
                        }

                        // A short page ends paging. For example, 250 positions arrive as 100, 100
                        // and 50, and the third page stops the loop. With exactly 200, a third,
                        // empty page is fetched before the loop stops. The merged rows are sorted
                        // by StockCode.
                        if (list == null || list.Count < pageSize)
                        {
                            itemList = itemList.OrderBy(p => p.StockCode).ToList();
                            return new ObservableCollection<StockPositionItem>(itemList);
                        }

                        // Only a page of exactly 100 rows advances to the next page.
                        pageNum++;
                    }
                }
                else if (GlobalCache.CurrentLoginType == LoginTypeEnum.HT)
                {
                    // HT sends a single request with page 1 and a page size of 10000, without
                    // paging. The reply is kept in server order and not sorted.
                    var message = new StockPositionQueryMessage(account)
                    {
                        AccountIDs = new ObservableCollection<string>(),
                        PageNum = 1,
                        PageSize = 10000
                    };
                    if (account.MarketAccounts != null && account.MarketAccounts.Count > 0)
                    {
                        message.AccountIDs = new ObservableCollection<string>(account.MarketAccounts.Select(p => p.SecuID));
                    }
                    // The collection returned here may be null if the reply's Items is null, and
                    // in that case items stays empty.
                    var list = StockPositionQueryProcess(message, timeout);
                    if (list != null)
                    {
                        items = list;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("查询证券持仓信息异常", ex);
            }

            return items;
        }

        /// <summary>
        /// Sends one position request and waits up to timeout seconds. Returns the reply's Items,
        /// which may itself be null, or a new empty collection on timeout, on a null DataResult or
        /// on a null payload.
        /// </summary>
        static ObservableCollection<StockPositionItem> StockPositionQueryProcess(StockPositionQueryMessage message, int timeout)
        {
            var orderTcs = new TaskCompletionSource<DataResult>();
            var callback = new DataCallback(arg =>
            {
                orderTcs.TrySetResult(arg);
            });

            EvdeRo.StockPositionQuery(message, callback);
            if (orderTcs.Task.Wait(timeout * 1000))
            {
                var result = orderTcs.Task.Result;
                if (result != null)
                {
                    var data = (StockPositionParameter)result.Result;
                    if (data != null)
                    {
                        return data.Items;
                    }
                }
            }

            return new ObservableCollection<StockPositionItem>();
        }

        /// <summary>
        /// 查询客户端委托
        /// </summary>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static ObservableCollection<StockOrderItem> OrderQuery(string fundID = "", int timeout = 10)
        {
            // The default result for a missing account, for an HT reply with no items, or after an
            // exception.
            ObservableCollection<StockOrderItem> items = new ObservableCollection<StockOrderItem>();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    // Not connected returns null, while a missing account returns the empty
                    // collection.
                    return null;
                }

                var account = AccountManager.GetAccount(fundID);
                if (account == null)
                {
                    return items;
                }

                // WM queries the default SH and SZ accounts one after the other, each paged 100
                // rows at a time, and returns the merged rows newest first. An account whose
                // default ID is empty is skipped.
                if (GlobalCache.CurrentLoginType == LoginTypeEnum.WM)
                {
                    List<StockOrderItem> itemList = new List<StockOrderItem>();
                    if (!string.IsNullOrEmpty(account.DefaultSHAccount))
                    {
                        int pageSize = 100;
                        int pageNum = 1;
                        while (true)
                        {
                            // A fresh message for each page, bound to the default SH account.
                            var message = new OrderQueryMessage(account);
                            message.AccountID = account.DefaultSHAccount;
                            message.PageNum = pageNum;
                            message.PageSize = pageSize;
                            var list = OrderQueryProcess(message, timeout);
                            if (list != null)
                            {
                                // Union drops rows that compare equal under StockOrderItem's
                                // default equality.
                                itemList = itemList.Union(list).ToList();
                            }

                            // A page under 100 rows, or a null one, ends this account's loop. A
                            // timed-out page comes back empty and also ends it.
                            if (list == null || list.Count() < pageSize)
                            {
                                break;
                            }

                            pageNum++;
                        }
                    }

                    if (!string.IsNullOrEmpty(account.DefaultSZAccount))
                    {
                        int pageSize = 100;
                        int pageNum = 1;
                        while (true)
                        {
                            // The same paging for the default SZ account, adding to the same
                            // merged list.
                            var message = new OrderQueryMessage(account);
                            message.AccountID = account.DefaultSZAccount;
                            message.PageNum = pageNum;
                            message.PageSize = pageSize;
                            var list = OrderQueryProcess(message, timeout);
                            if (list != null)
                            {
                                itemList = itemList.Union(list).ToList();
                            }

                            if (list == null || list.Count() < pageSize)
                            {
                                break;
                            }

                            pageNum++;
                        }
                    }

                    // Sorting runs after both accounts are merged, so SH and SZ orders are
                    // interleaved by TransactTime.
                    itemList = itemList.OrderByDescending(p => p.TransactTime).ToList();
                    return new ObservableCollection<StockOrderItem>(itemList);
                }
                else if (GlobalCache.CurrentLoginType == LoginTypeEnum.HT)
                {
                    // HT sends one request with the message as the constructor built it. No
                    // account ID or paging is set here.
                    var message = new OrderQueryMessage(account);
                    var list = OrderQueryProcess(message, timeout);
                    if (list != null)
                    {
                        // Kept only when the reply's Items is non-null.
                        items = list;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("查询委托信息异常", ex);
            }

            return items;
        }

        /// <summary>
        /// Sends one order request and waits up to timeout seconds. Returns the reply's Items,
        /// which may be null, or a new empty collection on timeout, on a null DataResult or on a
        /// null payload.
        /// </summary>
        static ObservableCollection<StockOrderItem> OrderQueryProcess(OrderQueryMessage message, int timeout)
        {
            var orderTcs = new TaskCompletionSource<DataResult>();
            var callback = new DataCallback(arg =>
            {
                orderTcs.TrySetResult(arg);
            });

            EvdeRo.OrderQuery(message, callback);
            if (orderTcs.Task.Wait(timeout * 1000))
            {
                var result = orderTcs.Task.Result;
                if (result != null)
                {
                    var data = (StockOrderParameter)result.Result;
                    if (data != null)
                    {
                        return data.Items;
                    }
                }
            }

            return new ObservableCollection<StockOrderItem>();
        }

        /// <summary>
        /// 查询客户端成交
        /// </summary>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static ObservableCollection<StockTradeItem> TradeQuery(string fundID = "", int timeout = 10)
        {
            // The default result for a missing account, for an HT reply with no items, or after an
            // exception.
            ObservableCollection<StockTradeItem> items = new ObservableCollection<StockTradeItem>();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    // Not connected returns null, while a missing account returns the empty
                    // collection.
                    return null;
                }

                var account = AccountManager.GetAccount(fundID);
                if (account == null)
                {
                    return items;
                }

                // WM fetches trades for the default SH and then the default SZ account, 100 rows
                // per page, merges them with Union and sorts newest first. An empty default ID
                // skips that account.
                if (GlobalCache.CurrentLoginType == LoginTypeEnum.WM)
                {
                    List<StockTradeItem> itemList = new List<StockTradeItem>();
                    if (!string.IsNullOrEmpty(account.DefaultSHAccount))
                    {
                        int pageSize = 100;
                        int pageNum = 1;
                        while (true)
                        {
                            // A fresh message for each SH page.
                            var message = new TradeQueryMessage(account);
                            message.AccountID = account.DefaultSHAccount;
                            message.PageNum = pageNum;
                            message.PageSize = pageSize;
                            var list = TradeQueryProcess(message, timeout);
                            if (list != null)
                            {
                                itemList = itemList.Union(list).ToList();
                            }

                            // A short, null or timed-out page ends the SH loop. Only a page of
                            // exactly 100 rows asks for the next one.
                            if (list == null || list.Count() < pageSize)
                            {
                                break;
                            }

                            pageNum++;
                        }
                    }

                    if (!string.IsNullOrEmpty(account.DefaultSZAccount))
                    {
                        int pageSize = 100;
                        int pageNum = 1;
                        while (true)
                        {
                            // The same paging for the SZ account, adding to the same list.
                            var message = new TradeQueryMessage(account);
                            message.AccountID = account.DefaultSZAccount;
                            message.PageNum = pageNum;
                            message.PageSize = pageSize;
                            var list = TradeQueryProcess(message, timeout);
                            if (list != null)
                            {
                                itemList = itemList.Union(list).ToList();
                            }

                            if (list == null || list.Count() < pageSize)
                            {
                                break;
                            }

                            pageNum++;
                        }
                    }

                    // Sorted by TransactTime in descending order after both accounts are merged.
                    itemList = itemList.OrderByDescending(p => p.TransactTime).ToList();
                    return new ObservableCollection<StockTradeItem>(itemList);
                }
                else if (GlobalCache.CurrentLoginType == LoginTypeEnum.HT)
                {
                    // HT sends a single request with the constructor's defaults, and the reply is
                    // kept in server order.
                    var message = new TradeQueryMessage(account);
                    var list = TradeQueryProcess(message, timeout);
                    if (list != null)
                    {
                        items = list;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("查询成交信息异常", ex);
            }

            return items;
        }

        /// <summary>
        /// Sends one trade request and waits up to timeout seconds. Returns the reply's Items,
        /// which may be null, or a new empty collection on timeout, on a null DataResult or on a
        /// null payload.
        /// </summary>
        static ObservableCollection<StockTradeItem> TradeQueryProcess(TradeQueryMessage message, int timeout)
        {
            var orderTcs = new TaskCompletionSource<DataResult>();
            var callback = new DataCallback(arg =>
            {
                orderTcs.TrySetResult(arg);
            });

            EvdeRo.TradeQuery(message, callback);
            if (orderTcs.Task.Wait(timeout * 1000))
            {
                var result = orderTcs.Task.Result;
                if (result != null)
                {
                    var data = (StockTradeParameter)result.Result;
                    if (data != null)
                    {
                        return data.Items;
                    }
                }
            }

            return new ObservableCollection<StockTradeItem>();
        }

        /// <summary>
        /// 查询今日可申购新股
        /// </summary>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static ObservableCollection<IPOInfo> NewStockListQuery(string fundID = "", int timeout = 10)
        {
            // The result for WM, and the default for a missing account or a failed session query.
            ObservableCollection<IPOInfo> items = new ObservableCollection<IPOInfo>();
            // WM builds the list from downloaded files rather than from the session, so it checks
            // neither the connection nor the account, and fundID and timeout go unused.
            if (GlobalCache.CurrentLoginType == LoginTypeEnum.WM)
            {
                // Downloads first. The file names below are built from today's local date in
                // yyyyMMdd form, with a different prefix and format for SH and SZ.
                NORTAVELHelper.DownloadNewStockFile();
                var today = DateTime.Now.ToString("yyyyMMdd");
                // SH and SZ files have different formats, so each has its own decoder.
                var shItems = NORTAVELHelper.DecodeSHNewStockFile("fjy" + today + ".txt");
                var szItems = NORTAVELHelper.DecodeSZNewStockFile("issueparams_" + today + ".xml");

                // Keeps SH items whose subscription window includes today, with both ends
                // inclusive. Because DateTime.Now.Date is midnight, a StartDate with a time later
                // today fails the first test.
                foreach (var item in shItems)
                {
                    if (item.StartDate <= DateTime.Now.Date && item.EndDate >= DateTime.Now.Date)
                    {
                        items.Add(item);
                    }
                }

                // The same date filter for SZ items, added after all the SH items, so the result
                // is ordered SH first.
                foreach (var item in szItems)
                {
                    if (item.StartDate <= DateTime.Now.Date && item.EndDate >= DateTime.Now.Date)
                    {
                        items.Add(item);
                    }
                }
            }
            else
            {
                // Every other login type asks the session instead of reading files.
                try
                {
                    if (!EvdeRo.IsConnected())
                    {
                        // Not connected returns null, as the other query methods do.
                        return null;
                    }

                    var account = AccountManager.GetAccount(fundID);
                    if (account == null)
                    {
                        return items;
                    }

                    var message = new NewStockListMessage(account);
                    var orderTcs = new TaskCompletionSource<DataResult>();
                    var callback = new DataCallback(arg =>
                    {
                        orderTcs.TrySetResult(arg);
                    });

                    // Sends the request and waits up to timeout seconds. On timeout the empty
                    // collection is returned.
                    EvdeRo.NewStockListQuery(message, callback);
                    if (orderTcs.Task.Wait(timeout * 1000))
                    {
                        var result = orderTcs.Task.Result;
                        if (result != null)
                        {
                            var data = (NewStockListParameter)result.Result;
                            if (data != null)
                            {
                                // The reply's Items replaces the default and may itself be null.
                                items = data.Items;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged, and the empty collection is returned.
                    LogHelper.Error("查询新股信息异常", ex);
                }
            }

            return items;
        }

        /// <summary>
        /// 申购新股
        /// </summary>
        /// <param name="list"></param>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static DataResult SubscribeNewStock(ObservableCollection<OrderStockMessage> list, string fundID = "", int timeout = 10)
        {
            // Follows the OrderStock flow, sent through SubscribeNewStock, but with no per-item
            // check and no log publishing under HT.
            var result = new DataResult();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    result.Error = "交易服务器未连接";
                    return result;
                }

                var account = AccountManager.GetAccount(fundID);
                if (account == null)
                {
                    result.Error = "账号未登录，委托失败";
                    return result;
                }
 
                // The same market mapping as OrderStock: MarketID 2 goes to the default SZ account
                // and every other value to SH. It overwrites the caller's AccountIDs.
                foreach (var item in list)
                {
                    item.AccountID = account.DefaultSHAccount;
                    if (item.MarketID == 2)
                    {
                        item.AccountID = account.DefaultSZAccount;
                    }
                }

                var message = new BatchOrderStockMessage(account);
                message.List = list;
                var orderTcs = new TaskCompletionSource<DataResult>();
                var callback = new DataCallback(arg =>
                {
                    orderTcs.TrySetResult(arg);
                });

                // 下委托到交易服务器
                EvdeRo.SubscribeNewStock(message, callback);
                // timeout is in seconds. A late reply is not seen by the caller.
                if (!orderTcs.Task.Wait(timeout * 1000))
                {
                    result.Error = "委托响应超时";
                }
                else
                {
                    // The session's result is returned unchanged for HT and for any login type
                    // other than WM.
                    result = orderTcs.Task.Result;
                    var parameter = (BatchOrderStockParameter)orderTcs.Task.Result.Result;
                    if (GlobalCache.CurrentLoginType == LoginTypeEnum.WM)
                    {
                        // 手机
                        if (parameter != null && !result.IsSuccess && list.Count > 0)
                        {
                            // WM: only the first item is named in the error, and only when the
                            // server reported failure with a payload.
                            result.Error = string.Format("{0}新股申购委托发送失败，委托股数：{1}，委托价格：{2}", list[0].StockName, list[0].OrderQuantity, list[0].Price);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, and the result built so far is returned.
                LogHelper.Error("用户委托下单异常", ex);
            }

            if (!result.IsSuccess)
            {
                LogHelper.Error(result.Error);
            }

            return result;
        }

        /// <summary>
        /// 查询新股申购额度
        /// </summary>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static ObservableCollection<NewStockQuotaItem> NewStockQuotaQuery(string fundID = "", int timeout = 10)
        {
            // Returned for a missing account or after an exception.
            ObservableCollection<NewStockQuotaItem> items = new ObservableCollection<NewStockQuotaItem>();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    // Not connected returns null.
                    return null;
                }

                var account = AccountManager.GetAccount(fundID);
                if (account == null)
                {
                    return items;
                }

                // HT sends one request with MarketID 0 and returns the reply's Items directly.
                // That collection may be null if the reply has none.
                if (GlobalCache.CurrentLoginType == LoginTypeEnum.HT)
                {
                    var message = new NewStockQuotaQueryMessage(account);
                    // MarketID 0 is set on the request before it is sent.
                    message.MarketID = 0;
                    var list = NewStockQuotaQueryProcess(message, timeout);
                    items = list;
                    return list;
                }
                else if (GlobalCache.CurrentLoginType == LoginTypeEnum.WM)
                {
                    // WM sends two requests with the same message object and merges the replies
                    // with Union.
                    List<NewStockQuotaItem> itemList = new List<NewStockQuotaItem>();
                    var message = new NewStockQuotaQueryMessage(account);
                    message.MarketID = 0;

                    // The first request uses whatever AccountID the message constructor set, with
                    // MarketID 0.
                    var list = NewStockQuotaQueryProcess(message, timeout);
                    itemList = itemList.Union(list).ToList();

                    //查深
                    message.AccountID = account.DefaultSZAccount;
                    // The same message is sent again, now carrying the default SZ account, with
                    // MarketID still 0.
                    var szlist = NewStockQuotaQueryProcess(message, timeout);
                    itemList = itemList.Union(szlist).ToList();
                    // Union drops quota rows that compare equal across the two replies.
                    return new ObservableCollection<NewStockQuotaItem>(itemList);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, and the empty collection is returned.
                LogHelper.Error("查询委托信息异常", ex);
            }

            return items;
        }

        /// <summary>
        /// Sends one quota request and waits up to timeout seconds. Returns the reply's Items,
        /// which may be null, or a new empty collection on timeout, on a null DataResult or on a
        /// null payload.
        /// </summary>
        static ObservableCollection<NewStockQuotaItem> NewStockQuotaQueryProcess(NewStockQuotaQueryMessage message, int timeout)
        {
            var orderTcs = new TaskCompletionSource<DataResult>();
            var callback = new DataCallback(arg =>
            {
                orderTcs.TrySetResult(arg);
            });

            EvdeRo.NewStockQuotaQuery(message, callback);
            if (orderTcs.Task.Wait(timeout * 1000))
            {
                var result = orderTcs.Task.Result;
                if (result != null)
                {
                    var data = (NewStockQuotaParameter)result.Result;
                    if (data != null)
                    {
                        return data.Items;
                    }
                }
            }

            return new ObservableCollection<NewStockQuotaItem>();
        }

        /// <summary>
        /// 客户端ETF赎回
        /// </summary>
        /// <param name="list"></param>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static DataResult DoETFRedemption(ObservableCollection<OrderStockMessage> list, string fundID = "", int timeout = 10)
        {
            // The same send-and-wait flow as OrderStock, sent through DoETFRedemption. HT results
            // are returned as the server gave them, and no log is published.
            var result = new DataResult();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    result.Error = "交易服务器未连接";
                    return result;
                }

                var account = AccountManager.GetAccount(fundID);
                if (account == null)
                {
                    result.Error = "账号未登录，委托失败";
                    return result;
                }
  
                foreach (var item in list)
                {

                    // MarketID 2 goes to the default SZ account and every other value to the
                    // default SH account, overwriting the caller's AccountIDs.
                    item.AccountID = account.DefaultSHAccount;
                    if (item.MarketID == 2)
                    {
                        item.AccountID = account.DefaultSZAccount;
                    }
                }
 
                var message = new BatchOrderStockMessage(account);
                message.List = list;
                var orderTcs = new TaskCompletionSource<DataResult>();
                var callback = new DataCallback(arg =>
                {
                    orderTcs.TrySetResult(arg);
                });

                // 下委托到交易服务器
                EvdeRo.DoETFRedemption(message, callback);
                // timeout is in seconds. A timeout only reports this message.
                if (!orderTcs.Task.Wait(timeout * 1000))
                {
                    result.Error = "委托响应超时";
                }
                else
                {
                    result = orderTcs.Task.Result;
                    var parameter = (BatchOrderStockParameter)orderTcs.Task.Result.Result;
                    // Only WM rewrites the error. HT and any other login type keep the session's
                    // result unchanged.
                    if (GlobalCache.CurrentLoginType != LoginTypeEnum.HT)
                    {
                        if (GlobalCache.CurrentLoginType == LoginTypeEnum.WM)
                        {
                            // 手机
                            if (parameter != null && !result.IsSuccess && list.Count > 0)
                            {
                                // Names the first item only, and only when the server reported
                                // failure with a payload.
                                result.Error = string.Format("{0}委托发送失败，委托股数：{1}，委托价格：{2}", list[0].StockName, list[0].OrderQuantity, list[0].Price);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("用户委托下单异常", ex);
            }

            if (!result.IsSuccess)
            {
                LogHelper.Error(result.Error);
            }

            return result;
        }

        /// <summary>
        /// 客户端逆回购
        /// </summary>
        /// <param name="list"></param>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static DataResult ReverseRepurchase(ObservableCollection<OrderStockMessage> list, string fundID = "", int timeout = 10)
        {
            // The same send-and-wait flow as DoETFRedemption, sent through ReverseRepurchase, with
            // the same handling for each login type.
            var result = new DataResult();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    result.Error = "交易服务器未连接";
                    return result;
                }

                var account = AccountManager.GetAccount(fundID);
                if (account == null)
                {
                    result.Error = "账号未登录，委托失败";
                    return result;
                }

                foreach (var item in list)
                {

                    // MarketID 2 goes to the default SZ account and every other value to the
                    // default SH account, overwriting the caller's AccountIDs.
                    item.AccountID = account.DefaultSHAccount;
                    if (item.MarketID == 2)
                    {
                        item.AccountID = account.DefaultSZAccount;
                    }
                }

                var message = new BatchOrderStockMessage(account);
                message.List = list;
                var orderTcs = new TaskCompletionSource<DataResult>();
                var callback = new DataCallback(arg =>
                {
                    orderTcs.TrySetResult(arg);
                });

                // 下委托到交易服务器
                EvdeRo.ReverseRepurchase(message, callback);
                // timeout is in seconds. A timeout only reports this message.
                if (!orderTcs.Task.Wait(timeout * 1000))
                {
                    result.Error = "委托响应超时";
                }
                else
                {
                    result = orderTcs.Task.Result;
                    var parameter = (BatchOrderStockParameter)orderTcs.Task.Result.Result;
                    // Only WM rewrites the error. For every other login type the session's result
                    // is passed back unchanged.
                    if (GlobalCache.CurrentLoginType != LoginTypeEnum.HT)
                    {
                        if (GlobalCache.CurrentLoginType == LoginTypeEnum.WM)
                        {
                            // 手机
                            if (parameter != null && !result.IsSuccess && list.Count > 0)
                            {
                                // The error names only the first item's stock, quantity and price.
                                result.Error = string.Format("{0}委托发送失败，委托股数：{1}，委托价格：{2}", list[0].StockName, list[0].OrderQuantity, list[0].Price);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("用户委托下单异常", ex);
            }

            if (!result.IsSuccess)
            {
                LogHelper.Error(result.Error);
            }

            return result;
        }

        /// <summary>
        /// 客户端撤单委托
        /// </summary>
        /// <param name="order"></param>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static DataResult DoCancel(StockOrderItem order, string fundID = "", int timeout = 10)
        {
            // Returned only for local failures: not connected, no account, timeout or an
            // exception.
            var result = new DataResult();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    result.Error = "交易服务器未连接";
                    return result;
                }

                var account = AccountManager.GetAccount(fundID);

                if (account == null)
                {
                    result.Error = "账号未登录,委托失败";
                    return result;
                }

                // The cancel request copies the identifying fields from the order row. The row's
                // ID is sent as the original order number.
                var message = new CancelMessage(account);
                message.AccountID = order.AccountID;
                message.StockCode = order.StockCode;
                message.MarketID = order.MarketID;
                message.TradeSide = order.TradeSide;
                message.OrderQuantity = order.OrderQuantity;
                message.OrigOrderNo = order.ID;

                var orderTcs = new TaskCompletionSource<DataResult>();
                var callback = new DataCallback(arg =>
                {
                    orderTcs.TrySetResult(arg);
                });

                // 下委托到交易服务器
                EvdeRo.OrderCancel(message, callback);
                // timeout is in seconds. A timeout skips the cancel log and falls through to the
                // failure log below.
                if (!orderTcs.Task.Wait(timeout * 1000))
                {
                    result.Error = "委托响应超时";
                }
                else
                {
                    // On a reply, the outcome is logged as a StockLog event and the session's
                    // result is returned directly, which bypasses the failure log at the end.
                    PublishLog(order, orderTcs.Task.Result.IsSuccess);
                    return orderTcs.Task.Result;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, and the unsuccessful local result is returned.
                LogHelper.Error("用户撤单委托异常", ex);
            }

            if (!result.IsSuccess)
            {
                LogHelper.Error(result.Error);
            }

            return result;
        }

        /// <summary>
        /// 查询客户端银行资金账户
        /// </summary>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static FundParameter BankFundQuery(string fundID = "", int timeout = 10)
        {
            // Null is the result for every failure here: not connected, no account, timeout, a
            // null reply or an exception.
            FundParameter data = null;
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    return null;
                }

                var account = AccountManager.GetAccount(fundID);
                if (account == null)
                {
                    return null;
                }

                var message = new FundMessage(account);
                var orderTcs = new TaskCompletionSource<DataResult>();
                var callback = new DataCallback(arg =>
                {
                    orderTcs.TrySetResult(arg);
                });

                // Uses the same FundMessage shape as FundQuery but the session's BankFundQuery
                // call.
                EvdeRo.BankFundQuery(message, callback);
                if (orderTcs.Task.Wait(timeout * 1000))
                {
                    var result = orderTcs.Task.Result;
                    if (result != null)
                    {
                        // If the reply's payload is null, data stays null.
                        data = (FundParameter)result.Result;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("查询银行资金信息异常", ex);
            }

            return data;
        }

        /// <summary>
        /// Sends a transfer of amount with the given transfer type and currency codes. The reply's
        /// Code decides the outcome: 0 is success, and any other value fails with the server's Msg.
        /// </summary>
        public static DataResult DoFundTransfer(decimal amount, int transferType, int currency, string fundID = "", int timeout = 10)
        {
            var result = new DataResult();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    result.Error = "交易服务器未连接";
                    return result;
                }

                var account = AccountManager.GetAccount(fundID);

                if (account == null)
                {
                    result.Error = "账号未登录,委托失败";
                    return result;
                }

                // Transfer details are set on a FundMessage, the same message type the fund
                // queries use.
                var message = new FundMessage(account);
                message.FundTransferType = transferType;
                message.FundAmount = amount;
                message.Currency = currency;
                var orderTcs = new TaskCompletionSource<DataResult>();
                var callback = new DataCallback(arg =>
                {
                    orderTcs.TrySetResult(arg);
                });

                EvdeRo.FundTransfer(message, callback);
                // timeout is in seconds. On timeout the transfer's outcome is not known to the
                // caller.
                if (!orderTcs.Task.Wait(timeout * 1000))
                {
                    result.Error = "委托响应超时";
                }
                else
                {
                    var transfer = orderTcs.Task.Result;
                    if (transfer != null)
                    {
                        var param = (FundParameter)transfer.Result;
                        if (param != null)
                        {
                            // Only the payload's Code is checked. The outer DataResult's IsSuccess
                            // is not consulted.
                            if (param.Code == 0)
                            {
                                result.IsSuccess = true;
                            }
                            else
                            {
                                result.IsSuccess = false;
                                result.Error = param.Msg;
                            }
                        }
                        else
                        {
                            // A reply without a FundParameter payload gets a generic
                            // transfer-failed message.
                            result.Error = "资金划转失败";
                        }
                    }
                    else
                    {
                        // A null DataResult gets the same generic message.
                        result.Error = "资金划转失败";
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, and the result is returned with whatever it held.
                LogHelper.Error("用户资金划转异常", ex);
            }

            if (!result.IsSuccess)
            {
                LogHelper.Error(result.Error);
            }

            return result;
        }

        /// <summary>
        /// 查询客户端资金转账流水
        /// </summary>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static ObservableCollection<FundParameter> FundTransferHistoryQuery(string fundID = "", int timeout = 10)
        {
            // Returned unchanged on timeout or on a null reply. A reply with a null payload throws
            // when it is read, the catch logs it, and this empty collection comes back.
            ObservableCollection<FundParameter> data = new ObservableCollection<FundParameter>();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    // Not connected or no account returns null, unlike a timeout, which returns
                    // the empty collection.
                    return null;
                }

                var account = AccountManager.GetAccount(fundID);
                if (account == null)
                {
                    return null;
                }

                var message = new FundMessage(account);
                var orderTcs = new TaskCompletionSource<DataResult>();
                var callback = new DataCallback(arg =>
                {
                    orderTcs.TrySetResult(arg);
                });

                EvdeRo.FundTransferHistoryQuery(message, callback);
                if (orderTcs.Task.Wait(timeout * 1000))
                {
                    var result = orderTcs.Task.Result;
                    if (result != null)
                    {
                        // The history rows are the Parameters collection nested in the reply's
                        // FundParameter.
                        data = ((FundParameter)result.Result).Parameters;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("查询资金转账流水异常", ex);
            }

            return data;
        }

        /// <summary>
        /// 科创定价申购
        /// </summary>
        /// <param name="list"></param>
        /// <param name="fundID"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static DataResult KCAfterHoursPricing(ObservableCollection<OrderStockMessage> list, string fundID = "", int timeout = 10)
        {
            // Follows the same flow and result handling as OrderStock, sent through
            // KCAfterHoursPricing.
            var result = new DataResult();
            try
            {
                if (!EvdeRo.IsConnected())
                {
                    result.Error = "交易服务器未连接";
                    return result;
                }

                var account = AccountManager.GetAccount(fundID);
                if (account == null)
                {
                    result.Error = "账号未登录，委托失败";
                    return result;
                }

                foreach (var item in list)
                {
                    // MarketID 2 goes to the default SZ account and every other value to the
                    // default SH account, overwriting the caller's AccountIDs.
                    item.AccountID = account.DefaultSHAccount;
                    if (item.MarketID == 2)
                    {
                        item.AccountID = account.DefaultSZAccount;
                    }
                }

                var message = new BatchOrderStockMessage(account);
                message.List = list;
                var orderTcs = new TaskCompletionSource<DataResult>();
                var callback = new DataCallback(arg =>
                {
                    orderTcs.TrySetResult(arg);
                });

                // 下委托到交易服务器
                EvdeRo.KCAfterHoursPricing(message, callback);
                // timeout is in seconds. A timeout only reports this message.
                if (!orderTcs.Task.Wait(timeout * 1000))
                {
                    result.Error = "委托响应超时";
                }
                else
                {
                    result = orderTcs.Task.Result;
                    var parameter = (BatchOrderStockParameter)orderTcs.Task.Result.Result;
                    // HT checks each item's Code as OrderStock does, so one failed item marks the
                    // whole batch failed.
                    if (GlobalCache.CurrentLoginType == LoginTypeEnum.HT)
                    {
                        if (parameter != null)
                        {
                            string failDescription = string.Empty;
                            if (result.IsSuccess)
                            {
                                // HT results are matched to request items by position, as in
                                // OrderStock. One failed item marks the whole batch as failed, and
                                // each failed line carries that item's own message.
                                for (int i = 0; i < parameter.List.Count; i++)
                                {
                                    if (parameter.List[i].Code != 0)
                                    {
                                        failDescription += string.Format("{0}{1}，委托股数：{2}，委托价格：{3}", list[i].StockName, parameter.List[i].Msg, list[i].OrderQuantity, list[i].Price) + "\n";
                                        result.IsSuccess = false;
                                    }
                                }

                                if (!result.IsSuccess)
                                {
                                    result.Error = failDescription;
                                }
                            }
                        }
                        // Under HT one log entry per item is published, even when the payload is
                        // missing or the batch failed.
                        PublishLog(list, parameter);
                    }
                    else if (GlobalCache.CurrentLoginType == LoginTypeEnum.WM)
                    {
                        // 手机
                        if (parameter != null && !result.IsSuccess && list.Count > 0)
                        {
                            // WM names only the first item in the error, and only when the server
                            // reported failure with a payload.
                            result.Error = string.Format("{0}委托发送失败，委托股数：{1}，委托价格：{2}", list[0].StockName, list[0].OrderQuantity, list[0].Price);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Error("用户委托下单异常", ex);
            }

            if (!result.IsSuccess)
            {
                LogHelper.Error(result.Error);
            }

            return result;
        }

        /// <summary>
        /// 客户端转换下单消息
        /// </summary>
        /// <param name="orders"></param>
        /// <param name="parameter"></param>
        static void PublishLog(ObservableCollection<OrderStockMessage> orders, BatchOrderStockParameter parameter)
        {
            // Publishes one StockLog event per request item, marked as success or failure. Entries
            // are published in request order.
            try
            {
                for (int i = 0; i < orders.Count; i++)
                {
                    StockLog logDetail = new StockLog();
                    logDetail.LogDate = DateTime.Now;
                    // Stays false for any login type other than HT or WM, so every item is then
                    // logged as failed.
                    bool isSuccess = false;
                    if (GlobalCache.CurrentLoginType == LoginTypeEnum.HT)
                    {
                        // HT pairs request item i with reply entry i. Request items beyond the end
                        // of the reply list stop the loop, so those items get no log entry.
                        if (i >= parameter.List.Count)
                        {
                            break;
                        }
                        // A null reply entry, or a non-zero Code, logs that item as failed.
                        if (parameter.List[i] != null && parameter.List[i].Code == 0)
                        {
                            isSuccess = true;
                        }
                    }
                    else if (GlobalCache.CurrentLoginType == LoginTypeEnum.WM)
                    {

                        // WM has no per-item results, so every item shares the batch's top-level
                        // Code.
                        if (parameter.Code == 0)
                        {
                            isSuccess = true;
                        }
                    }

                    // The trade side text comes from NORTAVELHelper.GetTradeSideText, called with
                    // Meltatec.CancelFlag.kCancelFlagF.
                    logDetail.Content = string.Format("{0}{1}委托发送{2}，委托股数：{3}，委托价格：{4}", orders[i].StockName, NORTAVELHelper.GetTradeSideText(orders[i].TradeSide, Meltatec.CancelFlag.kCancelFlagF), isSuccess ? "成功" : "失败", orders[i].OrderQuantity, orders[i].Price);
                    // Each entry is a separate StockLogEvent published through ServiceProvider.
                    ServiceProvider.GetEvent<StockLogEvent>().Publish(logDetail);
                }
            }
            catch (Exception ex)
            {
                // An exception, such as one from reading a null parameter, is logged here and
                // stops the remaining entries. The order result the caller gets is not affected.
                LogHelper.Error("转换委托下单消息失败", ex);
            }
        }

        /// <summary>
        /// Publishes a single cancel log entry with the stock name, the outcome and the order ID.
        /// Unlike the batch overload it has no try/catch, so an exception here reaches DoCancel's
        /// handler.
        /// </summary>
        static void PublishLog(StockOrderItem order, bool isSuccess)
        {
            StockLog logDetail = new StockLog();
            logDetail.LogDate = DateTime.Now;
            logDetail.Content = string.Format("{0}委托撤单发送{1}，委托号：{2}", order.StockName, isSuccess ? "成功" : "失败", order.ID);
            ServiceProvider.GetEvent<StockLogEvent>().Publish(logDetail);
        }
    }
}
