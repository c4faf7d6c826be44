namespace dmsgw.Transfer.Net
{
    /// <summary>
    /// 送受信データ
    /// </summary>
    public class ComParameter
    {
        /// <summary>NACCS電文</summary>
        public string DataString { get; set; } = string.Empty;

        /// <summary>電文と共に送信するファイルのフォルダ（空は添付なし）</summary>
        public string AttachFolder { get; set; } = string.Empty;
    }
}
