using Quant.Common.Models;

namespace Quant.Framework
{
    /// <summary>
    /// Receives the result of an asynchronous gateway request.
    /// </summary>
    public delegate void DataCallback(DataResult result);

    /// <summary>
    /// Receives a list result of an asynchronous request.
    /// </summary>
    public delegate void DataListCallback<T>(DataListResult<T> result);
}
