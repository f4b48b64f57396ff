namespace Quant.Common.Models
{
    /// <summary>
    /// Login type, which picks the trade gateway. Names of one gateway share one value.
    /// </summary>
    public enum LoginTypeEnum
    {
        /// <summary>AGW gateway (mobile login)</summary>
        WM = 0,
        AGW_Login = WM,
        HZCom = WM,
        /// <summary>APEX gateway</summary>
        HT = 1,
        APEX_Login = HT,
        HZComProcess = HT,
        Nortavel = 2
    }
}
