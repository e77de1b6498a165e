/*
 * Envelope for every API response; ResolveResponse fills ResponseString and Get fills EndPoint.
 */
namespace Seldatro
{
    public class APIResult<T>
    {
        public string Message { get; set; }
        public int Count { get; set; }
        public T Data { get; set; }
        public string EndPoint { get; set; }
        public string ResponseString { get; set; }
    }
}
