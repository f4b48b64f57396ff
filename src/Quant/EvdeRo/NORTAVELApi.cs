/*
 * Wraps a NortavelClient connection as a trading and account API. Each public request method has a
 * login-type-specific transfer object turn its arguments into a NortavelMsg, and a private SendMsg
 * stamps the shared session id and the caller's request id on it before sending. Replies come back
 * through OnMsg, which picks a protobuf response class by the message's numeric type code,
 * deserializes the payload and passes it to the matching public delegate field along with the
 * sequence number. Login has to come first: sending it clears the shared session id, and the login
 * reply stores the new one that every later request carries.
 */
using System.IO;
using ProtoBuf;
using Quant.Common.Models;
using Quant.Services;
using Meltatec;


namespace Quant.EvdeRo
{
    /// <summary>
    /// Callers assign the Handle fields, call Connect, then Login, then the other requests, and
    /// match replies to requests by the requestID they passed in.
    /// </summary>
    public class NORTAVELApi : NortavelClient
    {
        /// <summary>
        /// The session id is static, so every NORTAVELApi instance in the process shares one session. A
        /// login on any instance resets it for all of them.
        /// </summary>
        private static string _cid = string.Empty;

        #region Deletegate define

        /// <summary>
        /// The int on these callbacks is the reply's sequence number cast to int, and requests set
        /// that number from their requestID, so one handler can tell several outstanding requests
        /// apart.
        /// </summary>
        public delegate void LoginCallback(LoginRsp msg, int seqNo);
        public delegate void MarketAccountQueryCallback(GetMarketAccountRsp msg, int seqno);
        public delegate void FundQueryCallback(GetAccountCashRsp msg, int seqNo);
        public delegate void StockPositionQueryCallback(GetAccountPositionRsp msg, int seqNo);
        public delegate void OrderQueryCallback(QueryInstanceOrderListRsp msg, int requestID);
        public delegate void TradeQueryCallback(QueryInstanceTradeListRsp msg, int requestID);
        public delegate void CancelOrderCallback(CancelOrderRsp msg, int requestID);
        public delegate void OrderStockCallback(BatchOrderRsp msg, int requestID);
        public delegate void CancelOrderStatusCallback(CancelOrderRsp msg);

        /// <summary>
        /// These two callbacks take only the message, because OnMsg reads no sequence number for
        /// the two push types that reach them.
        /// </summary>
        public delegate void OrderStatusCallback(OMSOrderMsg msg);
        public delegate void OrderStockReturnCallback(StockMatchPush msg);
        public delegate void BankFundQueryCallback(GetJZJYAccountCashRsp msg, int requestID);
        public delegate void FundTransferCallback(FundInAndOutRsp msg, int requestID);
        public delegate void FundTransferHistoryQueryCallback(GetFundInAndOutHistoryRsp msg, int requestID);
        public delegate void NewStockListQueryCallback(GetNewSecurityListRsp msg, int requestID);
        public delegate void NewStockQuotaQueryCallback(GetNewSecurityQuotaListRsp msg, int requestID);

        /// <summary>
        /// Raised from OnReconnect with no arguments. Only a login reply sets the session id, and
        /// OnReconnect leaves it unchanged.
        /// </summary>
        public delegate void ReconnectedCallback();
        #endregion

        #region Event Handle

        /// <summary>
        /// These are public delegate fields rather than events, so assigning one replaces an
        /// earlier handler. Each is invoked directly by its On* method, so it has to be set before
        /// a reply of that type can arrive.
        /// </summary>
        public LoginCallback LoginHandle;
        public MarketAccountQueryCallback MarketAccountQueryHandle;
        public FundQueryCallback FundQueryHandle;
        public StockPositionQueryCallback StockPositionQueryHandle;
        public OrderQueryCallback OrderQueryHandle;
        public TradeQueryCallback TradeQueryHandle;
        public CancelOrderCallback CancelOrderHandle;
        public OrderStockCallback OrderStockHandle;
        public OrderStatusCallback OrderStatusHandle;
        public OrderStockReturnCallback OrderStockReturnHandle;

        public BankFundQueryCallback BankFundQueryHandle;
        public FundTransferCallback FundTransferHandle;
        public FundTransferHistoryQueryCallback FundTransferHistoryQueryHandle;
        public NewStockListQueryCallback NewStockListQueryHandle;
        public NewStockQuotaQueryCallback NewStockQuotaQueryHandle;
        public ReconnectedCallback ReconnectedHandle;
        #endregion

        #region 不同类型账户查询使用不同的msg转换类

        /// <summary>
        /// Chosen once in the constructor and never replaced, so an instance keeps the message
        /// format of the login type that was current when it was built.
        /// </summary>
        private NORTAVELTransferMessageBase _messageTransfer;

        /// <summary>
        /// GlobalCache.CurrentLoginType is read only here, so it must be set before the instance is
        /// created; changing it later does not affect existing instances.
        /// </summary>
        public NORTAVELApi()
        {
            //根据登陆的账户类型创建不同的Transfer类
            switch (GlobalCache.CurrentLoginType)
            {
                case LoginTypeEnum.AGW_Login:
                    _messageTransfer = new AGWMessageTransfer();
                    break;
                case LoginTypeEnum.APEX_Login:
                    _messageTransfer = new APEXMessageTransfer();
                    break;
                // Any login type other than the two listed falls back to the AGW format.
                default:
                    _messageTransfer = new AGWMessageTransfer();
                    break;
            }
        }

        #endregion

        #region [external invorked function]

        /// <summary>
        /// Passes straight through to the base Init and returns its result unchanged.
        /// </summary>
        public int Connect(string ip, int port)
        {
            return Init(ip, port);
        }

        public bool IsConnected()
        {
            return Connected();
        }

        /// <summary>
        /// Every request method below follows the same two steps: the transfer object builds the
        /// protocol message from the arguments, then SendMsg stamps and sends it. This class does
        /// no checking of the strings passed in.
        /// </summary>
        public void Login(string fundID, string password, string orgID, string branchID, int requestID)
        {
            //发送请求
            NortavelMsg req = _messageTransfer.TransferLoginMessage(fundID, password, orgID, branchID);

            // The true argument clears the shared session id before sending, so the login request
            // carries an empty cid whichever session was active.
            SendMsg(req, (uint)requestID, true);
        }

        /// <summary>
        /// Unlike the message-object queries, the request id here is a separate parameter rather
        /// than a field of the message.
        /// </summary>
        public void MarketAccountQuery(string fundID, string custID, string password, string orgID, string branchID, int requestID)
        {
            //msg转换成协议
            NortavelMsg req = _messageTransfer.TransferQueryMarketAccountMessage(fundID, custID, password, orgID, branchID);

            SendMsg(req, (uint)requestID);
        }

        public void FundQuery(FundMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = this._messageTransfer.TransferQueryFundMessage(msg);

            // RequestID is cast to uint for the wire. In an unchecked context a negative id such
            // as -1 is sent as 4294967295, and OnMsg casts the sequence number back to int for the
            // callback.
            SendMsg(req, (uint)msg.RequestID);
        }

        public void StockPositionQuery(StockPositionQueryMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = this._messageTransfer.TransferQueryPositionMessage(msg);

            SendMsg(req, (uint)msg.RequestID);
        }

        public void OrderQuery(OrderQueryMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = this._messageTransfer.TransferQueryOrderMessage(msg);

            SendMsg(req, (uint)msg.RequestID);
        }

        public void TradeQuery(TradeQueryMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = this._messageTransfer.TransferQueryTradeMessage(msg);

            SendMsg(req, (uint)msg.RequestID);
        }

        /// <summary>
        /// 新股列表查询
        /// </summary>
        public void NewStockListQuery(NewStockListMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = _messageTransfer.TransferNewStockListQueryMessage(msg);

            // Replies of type 830179 are read as GetNewSecurityListRsp and reach
            // NewStockListQueryHandle with this request id.
            SendMsg(req, (uint)msg.RequestID);
        }

        /// <summary>
        /// 新股额度查询
        /// </summary>
        public void NewStockQuotaQuery(NewStockQuotaQueryMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = _messageTransfer.TransferQueryNewStockQuotaMessage(msg);

            // Replies of type 830185 are read as GetNewSecurityQuotaListRsp and go to
            // NewStockQuotaQueryHandle.
            SendMsg(req, (uint)msg.RequestID);
        }

        /// <summary>
        /// 1.1 新股订阅
        /// </summary>
        public void DoSubscribeNewStock(BatchOrderStockMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = _messageTransfer.TransferSubscribeNewStockMessage(msg);

            SendMsg(req, (uint)msg.RequestID);
        }

        /// <summary>
        /// 1.2 逆回购
        /// </summary>
        public void DoReverseRepurchase(BatchOrderStockMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = _messageTransfer.TransferReverseRepurchaseMessage(msg);

            SendMsg(req, (uint)msg.RequestID);
        }

        /// <summary>
        /// 买卖(可批量)
        /// </summary>
        public void DoTrade(BatchOrderStockMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = _messageTransfer.TransferDoTradeMessage(msg);

            // DoSubscribeNewStock, DoReverseRepurchase, DoTrade, DoETFRedemption and
            // KCAfterHoursPricing all take the same BatchOrderStockMessage, and only the transfer
            // method differs. OnMsg has no reply case per method, so their replies reach whichever
            // handler matches the reply's type code, such as OrderStockHandle for BatchOrderRsp.
            SendMsg(req, (uint)msg.RequestID);
        }

        /// <summary>
        /// 1.3 1.3-撤单(可批量)
        /// </summary>
        public void DoCancel(CancelMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = _messageTransfer.TransferDoCancelMessage(msg);

            // Cancel replies are read as CancelOrderRsp and go to CancelOrderHandle with the
            // sequence number.
            SendMsg(req, (uint)msg.RequestID);
        }

        /// <summary>
        /// 1.4 1.4-ETF赎回
        /// </summary>
        public void DoETFRedemption(BatchOrderStockMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = this._messageTransfer.TransferDoETFRedemptionMessage(msg);

            SendMsg(req, (uint)msg.RequestID);
        }

        /// <summary>
        /// 银行余额查询
        /// </summary>
        public void BankFundQuery(FundMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = _messageTransfer.TransferBankFundQueryMessage(msg);

            // BankFundQuery, FundTransfer and FundTransferHistoryQuery all take a FundMessage.
            // Each reply type has its own handler, so equal RequestID values can still be told
            // apart by which handler fires.
            SendMsg(req, (uint)msg.RequestID);
        }

        /// <summary>
        /// 银证转账
        /// </summary>
        public void FundTransfer(FundMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = _messageTransfer.TransferFundCutInAndOutMessage(msg);

            SendMsg(req, (uint)msg.RequestID);
        }

        /// <summary>
        /// 银证转账查询
        /// </summary>
        public void FundTransferHistoryQuery(FundMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = _messageTransfer.TransferFundCutInAndOutHistoryMessage(msg);

            SendMsg(req, (uint)msg.RequestID);
        }

        /// <summary>
        /// 科创板盘后定价减持
        /// </summary>
        public void KCAfterHoursPricing(BatchOrderStockMessage msg)
        {
            //msg转换成协议
            NortavelMsg req = _messageTransfer.TransferKCAfterHoursPricingMessage(msg);

            // Same message shape as the other batch orders; only the transfer method differs.
            SendMsg(req, (uint)msg.RequestID);
        }

        #endregion

        /// <summary>
        /// Every outgoing request passes through here in a fixed order: clear the session on login,
        /// set cid and sequence number, then hand off to the inherited single-argument SendMsg.
        /// </summary>
        private void SendMsg(NortavelMsg req, uint requestID, bool isLogin = false)
        {
            if (isLogin)
            {
                // Because _cid is static, clearing it here also makes other instances send an
                // empty cid until the login reply arrives.
                _cid = string.Empty;
            }

            // The cid is read from the shared field at send time, so requests sent before any
            // login reply carry an empty session id.
            req.SetCid(_cid);
            req.SetSeqNo(requestID);

            // This call resolves to the base overload that takes only the message; this method has
            // no one-argument form.
            SendMsg(req);
        }

        #region virtual func
        /// <summary>
        /// The payload bytes are wrapped in one MemoryStream, and protobuf-net deserializes it as
        /// the response class tied to the type code.
        /// </summary>
        public override void OnMsg(NortavelMsg msg)
        {
            byte[] data = msg.Data();
            int msgType = msg.MsgType();
            MemoryStream ms = new MemoryStream(data);

            switch (msgType)
            {
                // The cid is taken from the login reply's header before the body is parsed. It is
                // stored whatever result the body reports.
                case 830021:
                    _cid = msg.Cid();

                    LoginRsp logRsp = ProtoBuf.Serializer.Deserialize<LoginRsp>(ms);
                    OnLogin(logRsp, (int)msg.SeqNo());
                    break;
                case 830173:
                    GetMarketAccountRsp marketAccountRsp = ProtoBuf.Serializer.Deserialize<GetMarketAccountRsp>(ms);

                    OnMarketAccountQuery(marketAccountRsp, (int)msg.SeqNo());
                    break;
                case 830095:
                    GetAccountCashRsp gacr = ProtoBuf.Serializer.Deserialize<GetAccountCashRsp>(ms);

                    OnFundQuery(gacr, (int)msg.SeqNo());
                    break;
                case 830097:
                    GetAccountPositionRsp gapr = ProtoBuf.Serializer.Deserialize<GetAccountPositionRsp>(ms);

                    OnStockPositionQuery(gapr, (int)msg.SeqNo());
                    break;
                case 830041:////查询委托反馈
                    QueryInstanceOrderListRsp qiolr = ProtoBuf.Serializer.Deserialize<QueryInstanceOrderListRsp>(ms);

                    OnOrderQuery(qiolr, (int)msg.SeqNo());
                    break;
                case 830043:////查询成交反馈
                    QueryInstanceTradeListRsp qitlr = ProtoBuf.Serializer.Deserialize<QueryInstanceTradeListRsp>(ms);

                    OnTradeQuery(qitlr, (int)msg.SeqNo());
                    break;
                case 830071:
                    CancelOrderRsp cancelOrderRsp = ProtoBuf.Serializer.Deserialize<CancelOrderRsp>(ms);

                    OnCancelOrder(cancelOrderRsp, (int)msg.SeqNo());
                    break;
                case 830069:
                    BatchOrderRsp batchOrderRsp = ProtoBuf.Serializer.Deserialize<BatchOrderRsp>(ms);

                    OnOrderStock(batchOrderRsp, (int)msg.SeqNo());
                    break;
                // Types 830108 and 830138 are pushes: their handlers get only the message, and the
                // sequence number is not read.
                case 830108:
                    OMSOrderMsg omsOrderMsg = ProtoBuf.Serializer.Deserialize<OMSOrderMsg>(ms);

                    OnOrderStatus(omsOrderMsg);
                    break;
                case 830138:
                    StockMatchPush omsMatchMsg = ProtoBuf.Serializer.Deserialize<StockMatchPush>(ms);

                    OnOrderStockReturn(omsMatchMsg);
                    break;
                case 830175:
                    GetJZJYAccountCashRsp moneyRsp = ProtoBuf.Serializer.Deserialize<GetJZJYAccountCashRsp>(ms);

                    OnBankFundQuery(moneyRsp, (int)msg.SeqNo());
                    break;
                case 830033:
                    FundInAndOutRsp inOut = ProtoBuf.Serializer.Deserialize<FundInAndOutRsp>(ms);

                    OnFundTransfer(inOut, (int)msg.SeqNo());
                    break;
                case 830177:
                    GetFundInAndOutHistoryRsp inOutHis = ProtoBuf.Serializer.Deserialize<GetFundInAndOutHistoryRsp>(ms);

                    OnFundTransferHistoryQuery(inOutHis, (int)msg.SeqNo());
                    break;
                case 830179:
                    GetNewSecurityListRsp newStockRsp = ProtoBuf.Serializer.Deserialize<GetNewSecurityListRsp>(ms);

                    OnNewStockListQuery(newStockRsp, (int)msg.SeqNo());
                    break;
                case 830185:
                    GetNewSecurityQuotaListRsp newStockQuotaRsp = ProtoBuf.Serializer.Deserialize<GetNewSecurityQuotaListRsp>(ms);

                    OnNewStockQuotaQuery(newStockQuotaRsp, (int)msg.SeqNo());
                    break;
                // Types with no case are dropped without notice, and their payloads are never
                // parsed.
                default:
                    break;
            }
        }

        /// <summary>
        /// ReconnectedHandle must be assigned before a reconnect can happen, because Invoke is
        /// called on it directly.
        /// </summary>
        public override void OnReconnect()
        {
            ReconnectedHandle.Invoke();
        }

        #endregion

        #region 对外调用回调
        /// <summary>
        /// Each On* method forwards to its delegate unchanged, so handlers run synchronously inside
        /// the OnMsg call that received the reply.
        /// </summary>
        private void OnLogin(LoginRsp msg, int requestID)
        {
            LoginHandle(msg, requestID);
        }

        private void OnMarketAccountQuery(GetMarketAccountRsp msg, int requestID)
        {
            MarketAccountQueryHandle(msg, requestID);
        }

        private void OnFundQuery(GetAccountCashRsp msg, int requestID)
        {
            FundQueryHandle(msg, requestID);
        }

        private void OnStockPositionQuery(GetAccountPositionRsp msg, int requestID)
        {
            StockPositionQueryHandle(msg, requestID);
        }

        private void OnOrderQuery(QueryInstanceOrderListRsp msg, int requestID)
        {
            OrderQueryHandle(msg, requestID);
        }

        private void OnCancelOrder(CancelOrderRsp msg, int requestID)
        {
            CancelOrderHandle(msg, requestID);
        }

        private void OnTradeQuery(QueryInstanceTradeListRsp msg, int requestID)
        {
            TradeQueryHandle(msg, requestID);
        }

        private void OnOrderStock(BatchOrderRsp msg, int requestID)
        {
            OrderStockHandle(msg, requestID);
        }

        /// <summary>
        /// Order status pushes are not tied to any request, so handlers get every one that arrives
        /// on this connection.
        /// </summary>
        private void OnOrderStatus(OMSOrderMsg msg)
        {
            OrderStatusHandle(msg);
        }

        private void OnOrderStockReturn(StockMatchPush msg)
        {
            OrderStockReturnHandle(msg);
        }

        private void OnBankFundQuery(GetJZJYAccountCashRsp msg, int requestID)
        {
            BankFundQueryHandle(msg, requestID);
        }

        private void OnFundTransfer(FundInAndOutRsp msg, int requestID)
        {
            FundTransferHandle(msg, requestID);
        }

        private void OnFundTransferHistoryQuery(GetFundInAndOutHistoryRsp msg, int requestID)
        {
            FundTransferHistoryQueryHandle(msg, requestID);
        }

        private void OnNewStockListQuery(GetNewSecurityListRsp msg, int requestID)
        {
            NewStockListQueryHandle(msg, requestID);
        }

        private void OnNewStockQuotaQuery(GetNewSecurityQuotaListRsp msg, int requestID)
        {
            // Like the other forwarders, this adds no filtering, so every quota reply reaches the
            // handler whatever its request id.
            NewStockQuotaQueryHandle(msg, requestID);
        }

        #endregion
    }
}
