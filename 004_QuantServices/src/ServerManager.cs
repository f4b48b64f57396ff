namespace Quant.Services
{
    /// <summary>
    /// The servers the client uses and their connection state.
    /// </summary>
    public static class ServerManager
    {
        public static bool IsMarketServerConnected { get; set; }
    }
}
