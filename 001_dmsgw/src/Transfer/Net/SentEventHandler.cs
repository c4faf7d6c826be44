namespace dmsgw.Transfer.Net
{
    /// <summary>
    /// 送信後 コールバックメソッド
    /// </summary>
    /// <param name="sender">呼出しクライアント</param>
    /// <param name="key">呼出しクライアントにて設定された任意のキー情報</param>
    public delegate void SentEventHandler(IHttpClient sender, string key);

    /// <summary>
    /// 応答受信後 コールバックメソッド
    /// </summary>
    /// <param name="sender">呼出しクライアント</param>
    /// <param name="key">呼出しクライアントにて設定された任意のキー情報</param>
    /// <param name="receivedata">サーバからの返却内容</param>
    public delegate void ReceivedEventHandler(IHttpClient sender, string key, ComParameter receivedata);

    /// <summary>
    /// ネットワークError コールバックメソッド(不整合,不接続,応答待ち時間超過)
    /// </summary>
    /// <param name="sender">呼出しクライアント</param>
    /// <param name="key">呼出しクライアントにて設定された任意のキー情報</param>
    /// <param name="ex">例外情報</param>
    public delegate void NetworkErrorEventHandler(IHttpClient sender, string key, HttpExceptionEx ex);
}
