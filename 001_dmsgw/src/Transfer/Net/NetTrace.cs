/*
 * Writes HTTP trace lines through LogUtil, tagged with the caller's declaring type, but only when
 * the settings enable tracing.
 */
using System.Reflection;
using dmsgwlog;

namespace dmsgw.Transfer.Net
{
    /// <summary>
    /// 通信トレース出力
    /// </summary>
    public class NetTrace
    {
        /// <summary>
        /// トレース種別
        /// </summary>
        public enum Tracekind
        {
            /// <summary>HTTP通信</summary>
            HTTP
        }

        /// <summary>
        /// The same object the owning HttpClient holds.
        /// </summary>
        private HttpSettings Settings;

        public NetTrace(HttpSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// トレースを出力する（UseTrace が有効な場合のみ）
        /// </summary>
        public void WriteString(MethodBase method, Tracekind kind, string text)
        {
            // Checked on every call, so toggling UseTrace affects later lines at once.
            if (!Settings.UseTrace) { return; }
            LogUtil.Write(Settings.TraceLogger, method.DeclaringType, "L0507", kind, text);
        }
    }
}
