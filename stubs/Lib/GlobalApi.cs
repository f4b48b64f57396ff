// Placeholder for the stand-in of the native trade SDK behind GlobalApi (TradeService), which
// another part of the work writes in this same file; SipMessager only imports it (using static).
namespace Quant.UnifiedApi
{
    public static class GlobalApi
    {
    }
}
