/*
 * Starts and stops the document-management task through TaskControl, reading the run interval from
 * user settings on each Start.
 */
using System.Reflection;
using dmsgwlog;

namespace dmsgw.Curator
{
	/// <summary>
	/// 書類管理スレッドクラス
	/// </summary>
	public class DocumentManager : DocumentUploadTask
	{
		/// <summary>
		/// 書類管理タスクを開始する
		/// </summary>
		public void Start()
		{
			var UserConfig = Config.UserConfig.CreateInstance();
			// The interval setting is in minutes; 5 becomes 300000 milliseconds.
			double interval = UserConfig.ActionInfo.Interval * 60 * 1000;
			LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0201", interval);
			TaskStart(interval);
		}
		/// <summary>
		/// 書類管理タスクを停止する
		/// </summary>
		public void Stop()
		{
			LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0202");
			TaskStop();
		}
	}
}
