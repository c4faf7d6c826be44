namespace dmsgw.Transfer.Net
{
    /// <summary>
    /// Httpクライアントのオブジェクト要素です。
    /// </summary>
    public interface IHttpClient
    {
        /// <summary>
        /// 送信待ちイベント
        /// </summary>
        event SentEventHandler OnSent;

        /// <summary>
        /// 受信待ちイベント
        /// </summary>
        event ReceivedEventHandler OnReceived;        

        /// <summary>
        /// 例外待ちイベント
        /// </summary>
        event NetworkErrorEventHandler OnNetworkError;

        /// <summary>
        /// SOAPの内容を送信する。
        /// </summary>
        /// <param name="sender">コール元(プログラムを識別して、更にインスタンスを識別できる事が必要)</param>
        /// <param name="key">商談Key,識別号,ログ識別子等</param>
        /// <param name="senddata">送信するコンテンツ</param>
        /// <returns>送信結果 1:success 0:false</returns>
        int Send(object sender, string key, ComParameter senddata);

        /// <summary>
        /// http接続を中止する。
        /// </summary>
        void Abort();

        /// <summary>
        /// クローン生成
        /// </summary>
        /// <returns>ハンドラーのクローン</returns>
        object Clone();
    }
}
