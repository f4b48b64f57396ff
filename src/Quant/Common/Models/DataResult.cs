namespace Quant.Common.Models
{
    /// <summary>
    /// The outcome of a gateway call: success, the error text and code, and the reply.
    /// </summary>
    public class DataResult
    {
        public bool IsSuccess { get; set; }
        public string Error { get; set; }
        public string ErrorCode { get; set; }
        public object Result { get; set; }
    }

    /// <summary>
    /// The outcome of a call with a typed result.
    /// </summary>
    public class GenericResult<T>
    {
        public bool IsSuccess { get; set; }
        public string Error { get; set; }
        public string ErrorCode { get; set; }
        public T Result { get; set; }
    }
}
