using System.Windows.Forms;
using dmsgw.Utils;
using dmsgw.Config;
using dmsgw.Resource;

namespace dmsgw.Curator
{
    // 通知エラーハンドラー
    public class NoticeHandler
    {
        //「通知エラー発生」フラグ
        public bool IsError { get; set; } = false;

        //通知エラー日付時刻
        public string ErrorDateTime { get; set; }

        //住居表示番号
        public string HouseNo { get; set; }

        //通知エラーコード
        public string ErrorCode { get; set; }

        //通知エラーメッセージ
        public string ErrorMessage { get; set; }

        //申出書ファイル名
        public string ErrorFile { get; set; }

        //通知結果
        public DmsgwResultItem Result { get; set; }
    }
}
