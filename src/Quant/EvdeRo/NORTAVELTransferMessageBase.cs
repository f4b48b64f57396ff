using Quant.Common.Models;

namespace Quant.EvdeRo
{
    /// <summary>
    /// HTPP业务基类
    /// </summary>
    public abstract class NORTAVELTransferMessageBase
    {
        /// <summary>
        /// 二次登录请求
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferLoginMessage(string fundID, string password, string orgID, string branchID);

        /// <summary>
        /// 处理登录回执
        /// </summary>
        public abstract BaseNortavelMessage TransferLoginResponse(object obj);

        /// <summary>
        /// 市场账户查询
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferQueryMarketAccountMessage(string fundID, string custID, string password, string orgID, string branchID);

        /// <summary>
        /// 处理市场账户响应
        /// </summary>
        public abstract BaseNortavelMessage TransferMarketAccountResponse(object obj);

        /// <summary>
        /// 持仓查询
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferQueryPositionMessage(BaseNortavelMessage msg);

        /// <summary>
        /// 处理持仓响应
        /// </summary>
        public abstract BaseNortavelMessage TransferStockPositionResponse(object obj);

        /// <summary>
        /// 资产查询
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferQueryFundMessage(BaseNortavelMessage msg);

        /// <summary>
        /// 处理资产响应
        /// </summary>
        public abstract BaseNortavelMessage TransferFundResponse(object obj);

        /// <summary>
        /// 委托查询
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferQueryOrderMessage(BaseNortavelMessage msg);

        /// <summary>
        /// 处理委托查询响应
        /// </summary>
        public abstract BaseNortavelMessage TransferQueryOrderResponse(object obj);

        /// <summary>
        /// 成交查询
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferQueryTradeMessage(BaseNortavelMessage msg);

        /// <summary>
        /// 处理成交查询响应
        /// </summary>
        public abstract BaseNortavelMessage TransferQueryTradeResponse(object obj);

        /// <summary>
        /// 下单
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferDoTradeMessage(BatchOrderStockMessage msg);

        /// <summary>
        /// 处理下单响应
        /// 批量返回
        /// </summary>
        public abstract BatchOrderStockParameter TransferDoTradeResponse(object obj);

        /// <summary>
        /// 订单推送(委托、成交)
        /// </summary>
        public abstract BaseNortavelMessage TransferOrderStatusResponse(object obj);

        /// <summary>
        /// 银行资金查询
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferBankFundQueryMessage(BaseNortavelMessage msg);

        /// <summary>
        /// 处理银行资金响应
        /// </summary>
        public abstract BaseNortavelMessage TransferBankFundQueryResponse(object obj);

        /// <summary>
        /// 资金划拨
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferFundCutInAndOutMessage(BaseNortavelMessage msg);

        /// <summary>
        /// 处理资金划拨响应
        /// </summary>
        public abstract BaseNortavelMessage TransferFundCutInAndOutResponse(object obj);

        /// <summary>
        /// 资金划拨历史查询
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferFundCutInAndOutHistoryMessage(BaseNortavelMessage msg);

        /// <summary>
        /// 处理资金划拨历史响应
        /// </summary>
        public abstract BaseNortavelMessage TransferFundCutInAndOutHistoryResponse(object obj);

        /// <summary>
        /// 查询可申购新股
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferQueryNewStockQuotaMessage(BaseNortavelMessage msg);

        /// <summary>
        ///  处理可申购新股响应
        /// </summary>
        public abstract BaseNortavelMessage TransferQueryNewStockQuotaResponse(object obj);

        /// <summary>
        /// 委托申购
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferSubscribeNewStockMessage(BatchOrderStockMessage msg);

        /// <summary>
        /// 场内逆回购
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferReverseRepurchaseMessage(BatchOrderStockMessage msg);

        /// <summary>
        /// 撤单
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferDoCancelMessage(BaseNortavelMessage msg);

        /// <summary>
        /// 处理撤单响应
        /// </summary>
        public abstract BaseNortavelMessage TransferDoCancelResponse(object obj);

        /// <summary>
        /// 处理撤单回报(委托状态推送)
        /// </summary>
        public abstract BaseNortavelMessage TransferCancelOrderStatus(object obj);

        /// <summary>
        ///  处理成交推送
        /// </summary>
        public abstract BaseNortavelMessage TransferTradeReturnResponse(object obj);

        /// <summary>
        /// 查询可申购新股列表
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferNewStockListQueryMessage(BaseNortavelMessage msg);

        /// <summary>
        /// 处理可申购新股列表响应
        /// </summary>
        public abstract BaseNortavelMessage TransferNewStockListQueryResponse(object obj);

        /// <summary>
        /// 科创板盘后固定价业务
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferKCAfterHoursPricingMessage(Quant.Common.Models.BatchOrderStockMessage msg);

        /// <summary>
        /// ETF申赎业务
        /// </summary>
        public abstract Meltatec.NortavelMsg TransferDoETFRedemptionMessage(Quant.Common.Models.BatchOrderStockMessage msg);
    }
}
