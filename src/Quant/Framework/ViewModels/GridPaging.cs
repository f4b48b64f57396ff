namespace Quant.Framework.ViewModels
{
    /// <summary>
    /// A grid's filter: only rows of this order number (all rows when null).
    /// </summary>
    public class FilterOption
    {
        public int? TradeNo { get; set; }
    }

    /// <summary>
    /// A grid's paging: the page shown (0 is the first), rows per page and the row count.
    /// </summary>
    public class PageInfo
    {
        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        public int TotalCount { get; set; }
    }
}
