namespace Quant.Common.Models
{
    /// <summary>
    /// A request to or a reply from the trade gateway: the request id, the result code and text,
    /// and the login identity that every gateway request carries.
    /// </summary>
    public class BaseNortavelMessage
    {
        public BaseNortavelMessage()
        {
        }

        /// <summary>
        /// A request for a logged-in account. It carries the secret the account logged in with
        /// (EncodedSecret), which is what the gateway checks on every request.
        /// </summary>
        public BaseNortavelMessage(AccountInfo account)
        {
            FundID = account.FundID;
            CustID = account.CustID;
            Secret = account.EncodedSecret;
            OrgID = account.OrgID;
            BranchID = account.BranchID;
        }

        public int RequestID { get; set; }

        /// <summary>
        /// 0 is success.
        /// </summary>
        public int Code { get; set; }

        public string Msg { get; set; }

        public string FundID { get; set; }

        public string CustID { get; set; }

        public string Secret { get; set; }

        /// <summary>
        /// The shareholder (market) account.
        /// </summary>
        public string AccountID { get; set; }

        public string OrgID { get; set; }

        public string BranchID { get; set; }
    }
}
