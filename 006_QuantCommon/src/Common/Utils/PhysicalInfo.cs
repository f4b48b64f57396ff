using System;
using System.IO;
using System.Linq;

namespace Quant.Common.Utils
{
    /// <summary>
    /// Identity of this machine, sent to the gateway with every request.
    /// </summary>
    public static class PhysicalInfo
    {
        private static readonly Lazy<string> _diskID = new Lazy<string>(ReadDiskID);

        /// <summary>
        /// The serial number of the first disk that reports one (Linux: /sys/block/*/device/serial),
        /// else the machine id (/etc/machine-id), else the machine name. Never throws.
        /// </summary>
        public static string GetDiskID()
        {
            return _diskID.Value;
        }

        private static string ReadDiskID()
        {
            try
            {
                if (Directory.Exists("/sys/block"))
                {
                    foreach (string dir in Directory.GetDirectories("/sys/block").OrderBy(p => p, StringComparer.Ordinal))
                    {
                        string name = Path.GetFileName(dir);
                        if (name.StartsWith("loop") || name.StartsWith("ram"))
                        {
                            continue;
                        }
                        string serial = ReadFirstLine(Path.Combine(dir, "device", "serial"));
                        if (!string.IsNullOrEmpty(serial))
                        {
                            return serial;
                        }
                    }
                }
                foreach (string file in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
                {
                    string id = ReadFirstLine(file);
                    if (!string.IsNullOrEmpty(id))
                    {
                        return id;
                    }
                }
                return Environment.MachineName;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static string ReadFirstLine(string file)
        {
            try
            {
                return File.Exists(file) ? (File.ReadLines(file).FirstOrDefault() ?? string.Empty).Trim() : string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
