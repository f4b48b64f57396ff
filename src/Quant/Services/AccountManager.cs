using Quant.Common.Models;
using System.Collections.Generic;
using System.Linq;

namespace Quant.Services
{
    /// <summary>
    /// The logged-in trading accounts and the current one.
    /// </summary>
    public static class AccountManager
    {
        private static readonly List<AccountInfo> _accounts = new List<AccountInfo>();

        /// <summary>
        /// The current account.
        /// </summary>
        public static AccountInfo Account { get; set; }

        /// <summary>
        /// Registers a logged-in account.
        /// </summary>
        public static void Login(AccountInfo account)
        {
            lock (_accounts)
            {
                _accounts.RemoveAll(p => p.FundID == account.FundID);
                _accounts.Add(account);
            }
        }

        /// <summary>
        /// A logged-in account by fund id; an empty id means the current account.
        /// </summary>
        public static AccountInfo GetAccount(string fundID)
        {
            if (string.IsNullOrEmpty(fundID))
            {
                return Account;
            }
            lock (_accounts)
            {
                return _accounts.FirstOrDefault(p => p.FundID == fundID);
            }
        }
    }
}
