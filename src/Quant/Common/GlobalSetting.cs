using Quant.Common.Models;
using Quant.Core;
using Quant.Services;
using System.Linq;

namespace Quant.Common
{
    /// <summary>
    /// Servers fixed by the settings file (data/settings.txt).
    /// </summary>
    public static class GlobalSetting
    {
        /// <summary>
        /// The WM (AGW) trade gateway, setting AgwServer; null when not set.
        /// </summary>
        public static ServerInfo AgwServer { get; set; } = ServerManager.ReadServers("AgwServer").FirstOrDefault();

        /// <summary>
        /// The HT (APEX) trade gateway, setting ApexServer; null when not set.
        /// </summary>
        public static ServerInfo ApexServer { get; set; } = ServerManager.ReadServers("ApexServer").FirstOrDefault();
    }
}
