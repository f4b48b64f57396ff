using System.ComponentModel;

namespace Quant.UnifiedApi
{
    /// <summary>
    /// K线周期
    /// </summary>
    public enum KlineCycle
    {
        /// <summary>
        /// 分钟数据
        /// </summary>
        [Description("分钟数据")]
        Minute = 0,
        /// <summary>
        /// 小时数据
        /// </summary>
        [Description("小时数据")]
        Hour,
        /// <summary>
        /// 日数据
        /// </summary>
        [Description("日数据")]
        Day,
        /// <summary>
        /// 周数据
        /// </summary>
        [Description("周数据")]
        Week,
        /// <summary>
        /// 月数据
        /// </summary>
        [Description("月数据")]
        Month,
        /// <summary>
        /// 季度数据
        /// </summary>
        [Description("季度数据")]
        Quarter,
        /// <summary>
        /// 年数据
        /// </summary>
        [Description("年数据")]
        Year,

        /// <summary>
        /// 自定义周期
        /// </summary>
        [Description("自定义周期")]
        Self = 255
    }
}
