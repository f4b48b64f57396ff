namespace Quant.Framework
{
    /// <summary>
    /// The user's own client settings.
    /// </summary>
    public static class CustomSetting
    {
        /// <summary>
        /// Sound a tone when deals arrive.
        /// </summary>
        public static bool DealAlertTone { get; set; }
    }
}
