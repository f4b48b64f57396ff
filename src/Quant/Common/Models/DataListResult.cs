using System.Collections.ObjectModel;

namespace Quant.Common.Models
{
    /// <summary>
    /// A list returned by a query, with its success flag.
    /// </summary>
    public class DataListResult<T>
    {
        public bool IsSuccess { get; set; }
        public ObservableCollection<T> Result { get; set; }
    }
}
