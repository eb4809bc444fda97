/*
 * Defines exception types that attach an HTTP status code to an error, so a handler that catches
 * HttpException can read the code it should report. Every subclass passes its message to
 * HttpException, whose constructor first sets 500 Internal Server Error; the subclass constructor
 * body then overwrites StatusCode with its own value. The subclasses cover the informational,
 * success, redirect, client-error and server-error ranges and differ only in that value.
 * StatusNumber reads whatever StatusCode currently holds as an integer, and because StatusCode has
 * a public setter, any instance can be changed after it is built.
 */
using System;
using System.Net;

namespace VelteRia.Rest {
    /// <summary>
    /// Root of the hierarchy; thrown directly, it reports 500 unless StatusCode is reassigned.
    /// </summary>
    public class HttpException : Exception {
        /// <summary>
        /// Anyone holding the exception can set this, so the code seen in a catch block may differ
        /// from the one the constructor set.
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// Computed on every read by casting the enum, so NotFound gives 404, and a later change to
        /// StatusCode shows up here as well.
        /// </summary>
        public int StatusNumber => (int)StatusCode;

        /// <summary>
        /// This runs before any subclass constructor body, so 500 is the default that each subclass
        /// then replaces; the message goes to Exception unchanged.
        /// </summary>
        public HttpException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.InternalServerError;
        }
    }

    /// <summary>
    /// Reports 100 Continue; StatusNumber reads 100.
    /// </summary>
    public class ContinueException : HttpException {
        public ContinueException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Continue;
        }
    }

    /// <summary>
    /// Reports 101 Switching Protocols.
    /// </summary>
    public class SwitchingProtocolsException : HttpException {
        public SwitchingProtocolsException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.SwitchingProtocols;
        }
    }

    /// <summary>
    /// Reports 102 Processing.
    /// </summary>
    public class ProcessingException : HttpException {
        public ProcessingException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Processing;
        }
    }

    /// <summary>
    /// Reports 103 Early Hints, the last of the informational codes here.
    /// </summary>
    public class EarlyHintsException : HttpException {
        public EarlyHintsException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.EarlyHints;
        }
    }

    /// <summary>
    /// Reports 200 OK; it is still thrown and caught like any other HttpException.
    /// </summary>
    public class OKException : HttpException {
        public OKException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.OK;
        }
    }

    /// <summary>
    /// Reports 201 Created.
    /// </summary>
    public class CreatedException : HttpException {
        public CreatedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Created;
        }
    }

    /// <summary>
    /// Reports 202 Accepted.
    /// </summary>
    public class AcceptedException : HttpException {
        public AcceptedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Accepted;
        }
    }

    /// <summary>
    /// Reports 203 Non-Authoritative Information.
    /// </summary>
    public class NonAuthoritativeInformationException : HttpException {
        public NonAuthoritativeInformationException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.NonAuthoritativeInformation;
        }
    }

    /// <summary>
    /// Reports 204 No Content.
    /// </summary>
    public class NoContentException : HttpException {
        public NoContentException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.NoContent;
        }
    }

    /// <summary>
    /// Reports 205 Reset Content.
    /// </summary>
    public class ResetContentException : HttpException {
        public ResetContentException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.ResetContent;
        }
    }

    /// <summary>
    /// Reports 206 Partial Content.
    /// </summary>
    public class PartialContentException : HttpException {
        public PartialContentException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.PartialContent;
        }
    }

    /// <summary>
    /// Reports 207 Multi-Status.
    /// </summary>
    public class MultiStatusException : HttpException {
        public MultiStatusException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.MultiStatus;
        }
    }

    /// <summary>
    /// Reports 208 Already Reported.
    /// </summary>
    public class AlreadyReportedException : HttpException {
        public AlreadyReportedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.AlreadyReported;
        }
    }

    /// <summary>
    /// Reports 226 IM Used, so StatusNumber reads 226.
    /// </summary>
    public class IMUsedException : HttpException {
        public IMUsedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.IMUsed;
        }
    }

    /// <summary>
    /// Reports 300; Ambiguous shares its enum value with MultipleChoices.
    /// </summary>
    public class AmbiguousException : HttpException {
        public AmbiguousException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Ambiguous;
        }
    }

    /// <summary>
    /// Reports 301; Moved shares its enum value with MovedPermanently.
    /// </summary>
    public class MovedException : HttpException {
        public MovedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Moved;
        }
    }

    /// <summary>
    /// Reports 302; Redirect shares its enum value with Found.
    /// </summary>
    public class RedirectException : HttpException {
        public RedirectException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Redirect;
        }
    }

    /// <summary>
    /// Reports 303; RedirectMethod shares its enum value with SeeOther.
    /// </summary>
    public class RedirectMethodException : HttpException {
        public RedirectMethodException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.RedirectMethod;
        }
    }

    /// <summary>
    /// Reports 304 Not Modified.
    /// </summary>
    public class NotModifiedException : HttpException {
        public NotModifiedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.NotModified;
        }
    }

    /// <summary>
    /// Reports 305 Use Proxy.
    /// </summary>
    public class UseProxyException : HttpException {
        public UseProxyException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.UseProxy;
        }
    }

    /// <summary>
    /// Reports 306, the enum member named Unused.
    /// </summary>
    public class UnusedException : HttpException {
        public UnusedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Unused;
        }
    }

    /// <summary>
    /// Reports 307 Temporary Redirect.
    /// </summary>
    public class TemporaryRedirectException : HttpException {
        public TemporaryRedirectException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.TemporaryRedirect;
        }
    }

    /// <summary>
    /// Reports 308 Permanent Redirect, the last redirect code here.
    /// </summary>
    public class PermanentRedirectException : HttpException {
        public PermanentRedirectException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.PermanentRedirect;
        }
    }

    /// <summary>
    /// Reports 400 Bad Request, the first client-error code.
    /// </summary>
    public class BadRequestException : HttpException {
        public BadRequestException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.BadRequest;
        }
    }

    /// <summary>
    /// Reports 401 Unauthorized.
    /// </summary>
    public class UnauthorizedException : HttpException {
        public UnauthorizedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Unauthorized;
        }
    }

    /// <summary>
    /// Reports 402 Payment Required.
    /// </summary>
    public class PaymentRequiredException : HttpException {
        public PaymentRequiredException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.PaymentRequired;
        }
    }

    /// <summary>
    /// Reports 403 Forbidden.
    /// </summary>
    public class ForbiddenException : HttpException {
        public ForbiddenException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Forbidden;
        }
    }

    /// <summary>
    /// Reports 404 Not Found; StatusNumber reads 404.
    /// </summary>
    public class NotFoundException : HttpException {
        public NotFoundException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.NotFound;
        }
    }

    /// <summary>
    /// Reports 405 Method Not Allowed.
    /// </summary>
    public class MethodNotAllowedException : HttpException {
        public MethodNotAllowedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.MethodNotAllowed;
        }
    }

    /// <summary>
    /// Reports 406 Not Acceptable.
    /// </summary>
    public class NotAcceptableException : HttpException {
        public NotAcceptableException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.NotAcceptable;
        }
    }

    /// <summary>
    /// Reports 407 Proxy Authentication Required.
    /// </summary>
    public class ProxyAuthenticationRequiredException : HttpException {
        public ProxyAuthenticationRequiredException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.ProxyAuthenticationRequired;
        }
    }

    /// <summary>
    /// Reports 408 Request Timeout.
    /// </summary>
    public class RequestTimeoutException : HttpException {
        public RequestTimeoutException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.RequestTimeout;
        }
    }

    /// <summary>
    /// Reports 409 Conflict.
    /// </summary>
    public class ConflictException : HttpException {
        public ConflictException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Conflict;
        }
    }

    /// <summary>
    /// Reports 410 Gone.
    /// </summary>
    public class GoneException : HttpException {
        public GoneException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Gone;
        }
    }

    /// <summary>
    /// Reports 411 Length Required.
    /// </summary>
    public class LengthRequiredException : HttpException {
        public LengthRequiredException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.LengthRequired;
        }
    }

    /// <summary>
    /// Reports 412 Precondition Failed.
    /// </summary>
    public class PreconditionFailedException : HttpException {
        public PreconditionFailedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.PreconditionFailed;
        }
    }

    /// <summary>
    /// Reports 413; the enum name RequestEntityTooLarge keeps the older wording.
    /// </summary>
    public class RequestEntityTooLargeException : HttpException {
        public RequestEntityTooLargeException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.RequestEntityTooLarge;
        }
    }

    /// <summary>
    /// Reports 414; the enum name RequestUriTooLong keeps the older wording.
    /// </summary>
    public class RequestUriTooLongException : HttpException {
        public RequestUriTooLongException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.RequestUriTooLong;
        }
    }

    /// <summary>
    /// Reports 415 Unsupported Media Type.
    /// </summary>
    public class UnsupportedMediaTypeException : HttpException {
        public UnsupportedMediaTypeException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.UnsupportedMediaType;
        }
    }

    /// <summary>
    /// Reports 416 Requested Range Not Satisfiable.
    /// </summary>
    public class RequestedRangeNotSatisfiableException : HttpException {
        public RequestedRangeNotSatisfiableException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.RequestedRangeNotSatisfiable;
        }
    }

    /// <summary>
    /// Reports 417 Expectation Failed.
    /// </summary>
    public class ExpectationFailedException : HttpException {
        public ExpectationFailedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.ExpectationFailed;
        }
    }

    /// <summary>
    /// Reports 421 Misdirected Request; the numbering skips from 417 here.
    /// </summary>
    public class MisdirectedRequestException : HttpException {
        public MisdirectedRequestException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.MisdirectedRequest;
        }
    }

    /// <summary>
    /// Reports 422 Unprocessable Entity.
    /// </summary>
    public class UnprocessableEntityException : HttpException {
        public UnprocessableEntityException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.UnprocessableEntity;
        }
    }

    /// <summary>
    /// Reports 423 Locked.
    /// </summary>
    public class LockedException : HttpException {
        public LockedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.Locked;
        }
    }

    /// <summary>
    /// Reports 424 Failed Dependency.
    /// </summary>
    public class FailedDependencyException : HttpException {
        public FailedDependencyException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.FailedDependency;
        }
    }

    /// <summary>
    /// Reports 426 Upgrade Required.
    /// </summary>
    public class UpgradeRequiredException : HttpException {
        public UpgradeRequiredException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.UpgradeRequired;
        }
    }

    /// <summary>
    /// Reports 428 Precondition Required.
    /// </summary>
    public class PreconditionRequiredException : HttpException {
        public PreconditionRequiredException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.PreconditionRequired;
        }
    }

    /// <summary>
    /// Reports 429 Too Many Requests.
    /// </summary>
    public class TooManyRequestsException : HttpException {
        public TooManyRequestsException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.TooManyRequests;
        }
    }

    /// <summary>
    /// Reports 431 Request Header Fields Too Large.
    /// </summary>
    public class RequestHeaderFieldsTooLargeException : HttpException {
        public RequestHeaderFieldsTooLargeException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.RequestHeaderFieldsTooLarge;
        }
    }

    /// <summary>
    /// Reports 451 Unavailable For Legal Reasons, the highest client-error code here.
    /// </summary>
    public class UnavailableForLegalReasonsException : HttpException {
        public UnavailableForLegalReasonsException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.UnavailableForLegalReasons;
        }
    }

    /// <summary>
    /// Assigns 500, the same value the base constructor already set, so it behaves like a plain
    /// HttpException with a more specific type.
    /// </summary>
    public class InternalServerErrorException : HttpException {
        public InternalServerErrorException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.InternalServerError;
        }
    }

    /// <summary>
    /// Inside VelteRia.Rest this name hides System.NotImplementedException, so unqualified uses
    /// there resolve to this class and the system type must be written in full.
    /// </summary>
    public class NotImplementedException : HttpException {
        /// <summary>
        /// Reports 501 Not Implemented.
        /// </summary>
        public NotImplementedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.NotImplemented;
        }
    }

    /// <summary>
    /// Reports 502 Bad Gateway.
    /// </summary>
    public class BadGatewayException : HttpException {
        public BadGatewayException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.BadGateway;
        }
    }

    /// <summary>
    /// Reports 503 Service Unavailable.
    /// </summary>
    public class ServiceUnavailableException : HttpException {
        public ServiceUnavailableException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.ServiceUnavailable;
        }
    }

    /// <summary>
    /// Reports 504 Gateway Timeout.
    /// </summary>
    public class GatewayTimeoutException : HttpException {
        public GatewayTimeoutException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.GatewayTimeout;
        }
    }

    /// <summary>
    /// Reports 505 HTTP Version Not Supported.
    /// </summary>
    public class HttpVersionNotSupportedException : HttpException {
        public HttpVersionNotSupportedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.HttpVersionNotSupported;
        }
    }

    /// <summary>
    /// Reports 506 Variant Also Negotiates.
    /// </summary>
    public class VariantAlsoNegotiatesException : HttpException {
        public VariantAlsoNegotiatesException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.VariantAlsoNegotiates;
        }
    }

    /// <summary>
    /// Reports 507 Insufficient Storage.
    /// </summary>
    public class InsufficientStorageException : HttpException {
        public InsufficientStorageException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.InsufficientStorage;
        }
    }

    /// <summary>
    /// Reports 508 Loop Detected.
    /// </summary>
    public class LoopDetectedException : HttpException {
        public LoopDetectedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.LoopDetected;
        }
    }

    /// <summary>
    /// Reports 510 Not Extended; 509 has no class here.
    /// </summary>
    public class NotExtendedException : HttpException {
        public NotExtendedException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.NotExtended;
        }
    }

    /// <summary>
    /// Reports 511 Network Authentication Required, the highest code in this hierarchy.
    /// </summary>
    public class NetworkAuthenticationRequiredException : HttpException {
        public NetworkAuthenticationRequiredException(string message = "") : base(message) {
            StatusCode = HttpStatusCode.NetworkAuthenticationRequired;
        }
    }
}
