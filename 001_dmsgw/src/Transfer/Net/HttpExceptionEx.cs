/*
 * Wraps the exception that ended an HTTP exchange together with its cause. When that exception is
 * a WebException, it also keeps the exception's status and any HTTP error response with its status
 * code.
 */
using System;
using System.Net;

namespace dmsgw.Transfer.Net
{
    /// <summary>
    /// HTTP通信の例外情報
    /// </summary>
    public class HttpExceptionEx : Exception
    {
        /// <summary>エラー原因</summary>
        public HttpCause Cause { get; private set; }

        /// <summary>WebExceptionのステータス</summary>
        public WebExceptionStatus WebStatus { get; private set; }

        /// <summary>サーバーからのエラー応答（応答がない場合はnull）</summary>
        public HttpWebResponse HttpErrorResponse { get; private set; }

        /// <summary>エラー応答のHTTPステータスコード</summary>
        public HttpStatusCode HttpErrorStatusCode { get; private set; }

        /// <summary>
        /// The message comes from innerException, so innerException must not be null.
        /// </summary>
        public HttpExceptionEx(HttpCause cause, Exception innerException)
            : base(innerException.Message, innerException)
        {
            Cause = cause;
            WebException web = innerException as WebException;
            if (web != null)
            {
                WebStatus = web.Status;
                HttpErrorResponse = web.Response as HttpWebResponse;
                // Without a WebException or an HTTP response, WebStatus stays
                // WebExceptionStatus.Success and HttpErrorStatusCode stays 0.
                if (HttpErrorResponse != null)
                {
                    HttpErrorStatusCode = HttpErrorResponse.StatusCode;
                }
            }
        }
    }
}
