// Stand-in for the vendor password encoder (StockApi.StockEncode), which cannot be had.
// It encodes a password the same way every time: the lower-case hex of the SHA-256 of its UTF-8
// text. The gateway stand-in (stubs/GatewayServer) checks WM passwords through the same call.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Quant.Common
{
    public static class StockApi
    {
        /// <summary>
        /// Encodes a trading password before it is sent to the gateway. Null counts as empty.
        /// </summary>
        public static string StockEncode(string text)
        {
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }
    }
}
