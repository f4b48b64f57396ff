using System.Net;

namespace Quant.Common.Net
{
    /// <summary>
    /// The web client that downloads files through the update server, which is also its proxy.
    /// </summary>
    public class SocksWebClient : WebClient
    {
        /// <summary>
        /// The client's name; when not empty it is sent as the User-Agent.
        /// </summary>
        public string Name { get; set; }

        protected override WebRequest GetWebRequest(System.Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            HttpWebRequest http = request as HttpWebRequest;
            if (http != null && !string.IsNullOrEmpty(Name))
            {
                http.UserAgent = Name;
            }
            return request;
        }
    }
}
