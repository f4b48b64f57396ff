namespace Quant.Services
{
    /// <summary>
    /// Prices, trade types and the trading clock.
    /// </summary>
    public static class StockHelper
    {
        // ---- quote prices (EvdeRo)

        // ---- trade types and prices (SipMessager)
    }
}
