/*
 * Turns the event-driven base HTTP client into a blocking call that returns the reply or throws.
 * HttpRequest runs HttpSend on a thread-pool task and waits on it. HttpSend starts the request
 * through base.Send, then polls the ThreadBusy flag until EventReceived or EventNetworkError
 * clears it. The two handlers pass the outcome back through the shared fields ResultData and
 * ResultException, which HttpSend resets before each send. Failures thrown inside the task are
 * unwrapped from AggregateException, so callers receive NaccsHandlerException or
 * ApplicationException directly.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
// HTTP関連
using dmsgw.Transfer.Net;

namespace dmsgw.Transfer
{
    /// <summary>
    ///  NACCSハンドラー クラスの定義
    /// </summary>
    public class NaccsHandler : HttpClient, INaccsHandler
    {
        /// <summary>
        /// ログ出力種別
        /// </summary>
        private NetTrace.Tracekind ComLogKind = NetTrace.Tracekind.HTTP;

        /// <summary> Owner</summary>
        private Control OwnerControl;
        /// <summary> Thread Busy Flag</summary>
        private bool ThreadBusy;

        /// <summary> Computer Parameter (Result)</summary>
        private ComParameter ResultData;
        /// <summary> HTTP-Exception (Result)</summary>
        private HttpExceptionEx ResultException;

        /// <summary>
        /// コンストラクター
        /// DMSGWのNACCS通信ハンドルを生成する
        /// </summary>
        /// <param name="settings">実行環境の設定</param>
        /// <param name="owner">オーナー制御情報</param>
        public NaccsHandler(Control owner, HttpSettings settings) : base(settings)
        {
            // Owner制御情報を保存
            OwnerControl = owner;

            // HTTPイベントを設定
            OnReceived += new ReceivedEventHandler(EventReceived);
            // Each of these handlers clears ThreadBusy, and clearing it is the only way the
            // polling loop in HttpSend ends.
            OnNetworkError += new NetworkErrorEventHandler(EventNetworkError);
        }
        /// <summary>
        /// HTTP通信要求
        /// 要求送信後、別スレッドにて回答受信を行いバックグラウンド終了を待機する
        /// (HTTPの送受信をコントロール用スレッドの影響を受けないように別スレッドで通信)
        /// </summary>
        /// <param name="key">処理キー</param>
        /// <param name="senddata">送信データ</param>
        /// <returns>受信データ</returns>
        public ComParameter HttpRequest(string key, ComParameter senddata)
        {
            // 応答の受信データ
            ComParameter ReceiveData = null;

            // ダミーを生成して要求を行う
            using (Control InvokeDummy = new Control())
            {
                // A new Control is created for every request and passed to base.Send as its owner;
                // it is disposed only after the task has finished.
                try
                {
                    Trace.WriteString(MethodBase.GetCurrentMethod(), ComLogKind, String.Format("バックグラウンド終了待ち"));

                    // HTTP通信送受信をスレッドで実行する
                    // NACCSハンドルの応答があったタイミングでロング・ポーリング処理待ちから戻る
                    using (Task<ComParameter> SendTask = Task<ComParameter>.Factory.StartNew(() => HttpSend(InvokeDummy, key, senddata)))
                    {
                        SendTask.ConfigureAwait(false);
                        // Wait blocks the calling thread until HttpSend returns or throws;
                        // anything thrown inside the task arrives here wrapped in an
                        // AggregateException, which is handled below.
                        SendTask.Wait();
                        ReceiveData = SendTask.Result;
                    }
                }
                catch (AggregateException ex)
                {
                    // 通信要求で電文作成エラー及び、通信エラーを検出した場合
                    if (ex.InnerException is NaccsHandlerException)
                        // NaccsHandlerException
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    else if (ex.InnerException is ApplicationException)
                        // ApplicationException
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    else
                        throw;
                }
                catch
                {
                    // Exceptions that are not AggregateException are rethrown unchanged.
                    throw;
                }
            }
            // This is reached only when nothing was thrown, so ReceiveData is whatever
            // EventReceived stored, which may itself be null.
            Trace.WriteString(MethodBase.GetCurrentMethod(), ComLogKind, "バックグラウンド終了");

            // エラーの発生がなかった場合、取得した受信データを返す
            return ReceiveData;
        }
        /// <summary>
        /// HTTP通信送信処理
        /// </summary>
        /// <param name="owner">Owner制御情報</param>
        /// <param name="key">処理キー</param>
        /// <param name="senddata">送信データ</param>
        /// <returns>受信データ</returns>
        private ComParameter HttpSend(Control owner ,string key, ComParameter senddata)
        {
            // スレッドビジーを設定する
            this.ResultData = null;
            // Both results are cleared first so that data or an error left over from an earlier
            // request cannot be returned for this one.
            this.ResultException = null;
            // The flag is set before Send rather than after it, so a reply event that fires during
            // Send clears it for good instead of being overwritten with true.
            this.ThreadBusy = true;

            // HTTP通信を要求する
            int Result = base.Send(owner, key, senddata);

            // 要求結果
            if (Result == (int)HttpResult.RequestAccept)
                // 要求OKの場合 回答受信までロング・ポーリングを行い待機する
                while (ThreadBusy)
                {
                    Func<Task> GetResult = async () =>
                    {
                        // 回答までロング・ポーリング処理を行い、待ち状態を継続する
                        await Task.Delay(100).ConfigureAwait(false);
                    };
                    // Each pass waits on a 100 ms delay before checking the flag again; for
                    // example, a reply arriving 350 ms after Send ends the loop on the fourth
                    // check, at about 400 ms.
                    GetResult().Wait();
                }
            else
            {
                // 要求に失敗した場合
                NaccsHandlerException nhex = new NaccsHandlerException(
                                                    String.Format("HTTP通信要求でエラーを検出しました。(result={0})",
                                                                    Enum.GetName(typeof(HttpResult), Result)));
                // The four client-certificate results map to ClientCertException, and any other
                // result that is not RequestAccept maps to ProgramError.
                if (Result == (int)HttpResult.ClientCertNotFound
                    || Result == (int)HttpResult.ClientCretBuild
                    || Result == (int)HttpResult.ClientCretAckError
                    || Result == (int)HttpResult.ClientCretDenied)
                    nhex.RequestError = HttpCause.ClientCertException;      // クライアント証明書の登録エラー
                else
                    nhex.RequestError = HttpCause.ProgramError;             // それ以外のアプリケーションエラー
                // No HTTP exception exists at this point, because the request was never accepted.
                nhex.HttpException = null;
                // Thrown inside the task, this reaches HttpRequest as the inner exception and is
                // rethrown there with its original stack trace.
                throw nhex;
            }

            // 例外を検出した場合に、アプリケーションの例外処理を実行する
            if (this.ResultException != null)
                // アプリケーションException
                throw new NaccsHandlerException(
                    String.Format("{0}", this.ResultException.Message),
                    this.ResultException.GetBaseException())
                {
                    RequestError = this.ResultException.Cause,          // HTTP例外の種別
                    HttpException = this.ResultException                // HTTP例外情報
                };

            // 受信データを返す
            return ResultData;
        }
        /// <summary>
        /// 通信要求からの結果通知
        /// 正常な回答受信を検出すると、回答受信データを保存する
        /// </summary>
        /// <param name="sender">IHttpClientインターフェース</param>
        /// <param name="key">処理キー</param>
        /// <param name="data">受信データ</param>
        private void EventReceived(IHttpClient sender, string key, ComParameter data)
        {
            // 受信データを保存する
            this.ResultData = data;
            // Clearing the error means the last event to fire before the loop checks the flag
            // decides whether HttpSend returns or throws.
            this.ResultException = null;

            // スレッドの処理完了を設定する
            this.ThreadBusy = false;
        }
        /// <summary>
        /// エラー検出通知
        /// エラー検出を検知すると、エラー情報を受信領域に保存する
        /// </summary>
        /// <param name="sender">IHttpClientインターフェース</param>
        /// <param name="key">処理キー</param>
        /// <param name="ex">エラー・Exception内容</param>
        private void EventNetworkError(IHttpClient sender, string key, HttpExceptionEx ex)
        {
            // 受信データを保存する
            this.ResultData = null;
            // A non-null ResultException makes HttpSend throw a NaccsHandlerException that carries
            // this exception's Cause and the exception itself.
            this.ResultException = ex;

            // スレッドの処理完了を設定する
            this.ThreadBusy = false;
        }
    }
}
