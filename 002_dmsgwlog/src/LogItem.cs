namespace dmsgwlog
{
    /// <summary>
    /// ログ情報保持クラス
    /// </summary>
    public class LogItem
    {
        /// <summary>
        /// ログID
        /// </summary>
        private string _id;

        /// <summary>
        /// ログID
        /// </summary>
        public string ID
        {
            // ID is matched case-insensitively by LogMessage.GetLogInfo, so catalogue IDs that
            // differ only in case shadow each other.
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// ログレベル
        /// </summary>
        private LogUtil.LogLevel _level;

        /// <summary>
        /// ログレベル
        /// </summary>
        public LogUtil.LogLevel Level
        {
            // Level is the default severity for this entry; the Write overload that takes an
            // explicit level ignores it.
            get { return this._level; }
            set { this._level = value; }
        }

        /// <summary>
        /// ログメッセージ
        /// </summary>
        private string _message;

        /// <summary>
        /// ログメッセージ
        /// </summary>
        public string Message
        {
            // Message is a composite format string; its placeholders must match the args passed to
            // Write or FormatMessage falls back to its L9999 text.
            get { return this._message; }
            set { this._message = value; }
        }
    }
}
