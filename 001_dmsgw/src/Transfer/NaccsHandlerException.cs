/*
 * Exception that carries either a system-side cause or an error from the external server, and
 * StatusName turns whichever applies into an enum member name for reporting.
 */
using System;
using System.Net;
using dmsgw.Properties;
using dmsgw.Transfer.Net;

namespace dmsgw.Transfer
{
    public class NaccsHandlerException : Exception
    {
        /// <summary>
        /// システムから返却されたエラー
        /// </summary>
        public HttpCause RequestError { get; set; }

        /// <summary>
        /// 外部サーバー(NACCS)から返却されたエラー
        /// </summary>
        public HttpExceptionEx HttpException { get; set; }
        public NaccsHandlerException(string message) : base(message) { }
        public NaccsHandlerException(string message, Exception innerException) : base(message, innerException) { }

        public string StatusName
        {
            get
            {
                var result = string.Empty;
                // Only a WebException cause reads HttpException, so HttpException matters only
                // when RequestError is WebException.
                if (RequestError == HttpCause.WebException)
                {
                    // With no HTTP response, the transport-level status is named; with a response,
                    // its HTTP status code is named instead.
                    if (HttpException.HttpErrorResponse == null)
                    {
                        result = Enum.GetName(typeof(WebExceptionStatus), HttpException.WebStatus);
                    }
                    else
                    {
                        result = Enum.GetName(typeof(HttpStatusCode), HttpException.HttpErrorStatusCode);
                    }
                }
                else
                {
                    // Any other cause is reported by its own HttpCause member name.
                    result = Enum.GetName(typeof(HttpCause), RequestError);
                }
                return result;
            }
        }
    }
}
