// Stand-in for the market-data SDK (MdApi) and its history server: serves day bars from CSV
// files in a folder named by a setting.
namespace Quant.UnifiedApi
{
    public class MdApi
    {
        public bool IsConnected { get; set; }
    }
}
