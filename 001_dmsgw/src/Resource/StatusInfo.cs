/*
 * Stores the last known state of the sender — connection name, time zone, status text, last upload
 * time and pending upload count. All of these are plain strings, and the state is saved to and
 * restored from XML through XmlUtil. No field is parsed or converted here, so the formatting of
 * each value is up to whoever writes it.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using dmsgw.Utils;

namespace dmsgw.Resource
{
    /// <summary>
    /// 最終処理状態情報クラス
    /// </summary>
    [XmlRootAttribute("StatusInfo")]
    public class StatusInfo
    {
        /// <summary>
        /// 接続先名称
        /// </summary>
        public string ConnectName { get; set; }

        /// <summary>
        /// Kept as free text, like the other fields, and serialized under its property name.
        /// </summary>
        public string TimeZone { get; set; }

        /// <summary>
        /// 送信アプリの状態
        /// </summary>
        public string Status { get; set; }

        /// <summary>
        /// 最終アップロード情報
        /// </summary>
        public string UploadLastTime { get; set; }

        /// <summary>
        /// アップロード待ち件数
        /// </summary>
        public string UploadWaitCount { get; set; }

        /// <summary>
        /// xmlファイルの内容を復元し、オブジェクトにして返す。
        /// ファイルが無い場合はnullを返す。
        /// </summary>
        /// <returns></returns>
        public static StatusInfo Load(string xmlFileName)
        {
            // Returns null when the file is absent, for example before any state has been saved,
            // so callers need a null check.
            StatusInfo o = null;

            if (File.Exists(xmlFileName))
            {
                o = XmlUtil.LoadFromFile<StatusInfo>(xmlFileName);
            }

            return o;
        }

        /// <summary>
        /// XMLファイルに保存する
        /// </summary>
        public static void Save(string xmlFileName, StatusInfo obj)
        {
            //==========================================================================
            // XMLデータファイルをテキストファイルとして出力
            //--------------------------------------------------------------------------
            XmlUtil.SaveAsFile(xmlFileName, obj);
            //------------------------------------------------------------------------**
        }
    }
}
