using System.Net;

namespace Quant.Common.Net
{
    /// <summary>
    /// The web client that downloads files through the update server, which is also its proxy.
    /// </summary>
    public class SocksWebClient : WebClient
    {
        /// <summary>
        /// The client's name.
        /// </summary>
        public string Name { get; set; }
    }
}
