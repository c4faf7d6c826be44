/*
 * Runs a derived class's Job repeatedly on a timer until it is stopped. TaskStart arms a one-shot
 * timer to fire after 100 ms. Each tick disables the timer, re-arms it with the configured
 * interval, then runs Job on a task and blocks the timer thread until it ends. A stop request sets
 * a flag, cancels the token and disables the timer; completion is reported as true through
 * OnTaskResultAction once no job is running and the timer is off.
 */
using dmsgw.Resource;
using dmsgwlog;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace dmsgw.Tasks
{
	public abstract class TaskControl
	{
		public enum TaskTypes
		{
			Curator = 0,
			Sweeper = 1
		}
		#region フィールド
		public Action<TaskTypes, Object> OnTaskResultAction;
		public bool IsRunning;
		/// <summary>
		/// スレッド・イベント発生停止命令
		/// </summary>
		protected CancellationTokenSource TaskCancellation = null;
		private System.Timers.Timer WaitTimer = null;
		private TaskTypes TaskType;
		private Boolean IsStopReqest;

		#endregion
		#region プロパティ
		protected string TaskName
		{
			get
			{
				if (this.TaskType == TaskTypes.Curator) return "書類管理";
				return "履歴管理";
			}
		}

		public Boolean IsStoped
		{
			get
			{
				// The task counts as stopped only when no job is running and the timer is absent
				// or disabled; TaskStop and Run both test this before reporting true.
				return !this.IsRunning && (WaitTimer == null || !WaitTimer.Enabled);
			}
		}
		/// <summary>
		/// 待機間隔　ミリ秒
		/// </summary>
		protected double WaitTimerInterval = 10000;
		#endregion
		public TaskControl(TaskTypes type)
		{
			this.TaskType = type;
		}
		/// <summary>
		/// コントロールの処理を開始する
		/// </summary>
		public void TaskStart(double interval)
		{
			this.IsStopReqest = false;
			this.IsRunning = false;
			this.WaitTimerInterval = interval;
			this.TaskCancellation = new CancellationTokenSource();
			this.WaitTimer = new System.Timers.Timer();
			this.WaitTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.ElapsedWaitTimer);
			this.WaitTimer.AutoReset = false;
			this.WaitTimer.Interval = 100;
			this.WaitTimer.Enabled = true;
			LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0902", this.TaskName, this.WaitTimerInterval);
		}

		/// <summary>
		/// コントロールの処理を終了する
		/// </summary>
		public void TaskStop()
		{
			LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0904", string.Format("{0}タスク停止要求受付(TimerWaiting:{1})", this.TaskName, this.WaitTimer == null ? "not Running" : this.WaitTimer.Enabled.ToString()));
			this.IsStopReqest = true;
			if (this.WaitTimer != null)
			{
				if (this.TaskCancellation != null)
				{
					this.TaskCancellation.Cancel();
				}
				if (WaitTimer.Enabled)
				{
					this.WaitTimer.Enabled = false;
				}
			}
			if (this.IsStoped)
			{
				TaskResultAction(true);
			}
			LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0903", this.TaskName);
		}
		/// <summary>
		/// コントロールの処理を[RUN]から開始する
		/// </summary>
		private void Restart()
		{
			this.WaitTimer.Interval = this.WaitTimerInterval;
			this.WaitTimer.Enabled = true;
		}

		private void ElapsedWaitTimer(object sender, System.Timers.ElapsedEventArgs e)
		{
			// With AutoReset off, each tick re-arms the timer itself. A tick that arrives while a
			// job is still running re-arms it but skips Run.
			this.WaitTimer.Enabled = false;
			if (this.IsStopReqest) return;
			Restart();
			if (!this.IsRunning) Run();
		}

		/// <summary>
		/// タスクの動作
		/// </summary>
		private void Run()
		{
			CancellationToken cancelToken = this.TaskCancellation.Token;
			LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0904", string.Format("=== {0}タスク実行", TaskName));
			try
			{
				using (var t = Task.Factory.StartNew(() =>
				{
					this.IsRunning = true;
					return this.Job(cancelToken);
				}, cancelToken))
				{
					t.ConfigureAwait(false);
					t.Wait();

					//  処理完了
					this.IsRunning = false;
					// This holds only if TaskStop disabled the timer during the job, because
					// Restart re-enabled it before Run; in that case the stop is reported here
					// once the job ends.
					if (this.IsStoped)
					{
						TaskResultAction(true);
					}
					LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0904", string.Format("=== {0}タスク完了", TaskName));
				}
			}
			catch (Exception ex)
			{
				this.IsRunning = false;
				// t.Wait wraps the job's failure in an AggregateException, so its InnerException
				// is the one passed on. A task cancelled before it starts also surfaces here.
				TaskResultAction(new TaskControlException(ex.InnerException));
			}
		}
		/// <summary>
		/// The base version does nothing and returns false; derived classes override it with the
		/// real work.
		/// </summary>
		protected virtual Boolean Job(CancellationToken cancelToken)
		{
			return false;
		}

		protected void TaskResultAction(Object obj)
		{
			if (this.OnTaskResultAction != null)
			{
				this.OnTaskResultAction(this.TaskType, obj);
			}
		}

		/// <summary>
		/// コンソールログ
		/// </summary>
		/// <param name="msg"></param>
		protected void ConsoleWrite(string msg)
		{
			string line = string.Format("{0}\t{1}", Enum.GetName(typeof(TaskTypes), TaskType), msg);
		}

	}
}
