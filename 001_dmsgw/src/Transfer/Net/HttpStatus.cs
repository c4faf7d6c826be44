namespace dmsgw.Transfer.Net
{
    /// <summary>
    /// 接続ステータス
    /// </summary>
    public enum HttpStatus
    {
        /// <summary>
        /// アイドル（送受信待機状態）
        /// </summary>
        Idle = 0,

        /// <summary>
        /// 送信要求待ちイベント実行中
        /// </summary>
        RequestWait = 1,

        /// <summary>
        /// 送信中
        /// </summary>
        Request = 2,

        /// <summary>
        /// 受信待ちイベント実行中
        /// </summary>
        ResponseWait = 3,

        /// <summary>
        /// 受信中
        /// </summary>
        Response = 4
    }
}
