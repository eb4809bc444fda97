/*
 * Holds a base URL fixed at construction and builds extended URLs from it without changing that
 * base.
 */
namespace VelteRia.Rest {
    public class RequestBuilderBase<T> {
        public string RequestUrl { get; private set; }

        public RequestBuilderBase(string requestUrl) {
            RequestUrl = requestUrl;
        }

        /// <summary>
        /// This returns a new string and leaves RequestUrl as it is, so with base "api/v1" and
        /// segment "users" it gives "api/v1/users".
        /// </summary>
        public string AppendSegmentToRequestUrl(string urlSegment){
            return RequestUrl + "/" + urlSegment;
        }
    }

    class RequestBuilderSample : RequestBuilderBase<string> {
        public RequestBuilderSample(string requestUrl) : base(requestUrl) {
        }
    }
}
