using System;
using System.IO;

namespace Quant.Common.Utils
{
    /// <summary>
    /// Identity of this machine, sent to the gateway with every request.
    /// </summary>
    public static class PhysicalInfo
    {
        private static readonly Lazy<string> _diskID = new Lazy<string>(ReadDiskID);

        /// <summary>
        /// The machine id (/etc/machine-id), else the machine name. Never throws.
        /// </summary>
        public static string GetDiskID()
        {
            return _diskID.Value;
        }

        private static string ReadDiskID()
        {
            try
            {
                string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : string.Empty;
                return id.Length > 0 ? id : Environment.MachineName;
            }
            catch (Exception)
            {
                return Environment.MachineName;
            }
        }
    }
}
