using System.Collections.Generic;

namespace Quant.Common.Models
{
    /// <summary>
    /// A trading account and the credentials it logs in with.
    /// </summary>
    public class AccountInfo
    {
        public string Account { get; set; }
        public string Secret { get; set; }
        public string EncodedSecret { get; set; }
        public string OrgID { get; set; }
        public string BranchID { get; set; }
        public string FundID { get; set; }
        public string CustID { get; set; }
        public string DefaultSHAccount { get; set; }
        public string DefaultSZAccount { get; set; }
        public bool IsLoginEnabled { get; set; }
        public List<MarketAccount> MarketAccounts { get; set; }
    }

    /// <summary>
    /// A shareholder account on one market ("SH" or "SZ").
    /// </summary>
    public class MarketAccount
    {
        public string SecuID { get; set; }
        public string Market { get; set; }
    }
}
