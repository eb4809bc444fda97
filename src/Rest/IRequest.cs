/*
 * Declares a request contract whose single method has an empty default body.
 */
using System.Net.Http;

namespace VelteRia.Rest {
    public interface IRequest{
        /// <summary>
        /// Because of the default body, implementers need not provide this method, and calling it
        /// through the interface does nothing.
        /// </summary>
        public void Request(){}
    }
}
