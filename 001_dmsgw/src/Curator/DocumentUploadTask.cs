/*
 * Runs the document pipeline as a TaskControl job, but only within upload time: extraction, then
 * PDF splitting when extraction held PDFs back, then upload. All three stages send their results
 * to TaskResultAction, which tags them with the Curator task type.
 */
using System;
using System.Reflection;
using System.Threading;
using dmsgwlog;

namespace dmsgw.Curator
{
	public class DocumentUploadTask : Tasks.TaskControl
	{
		private Config.PathConfig _PathConfig;
		private Config.ApplicationConfig _AppConfig;
		private Config.UserConfig _UserConfig;

		private DocumentExtraction _Extraction;
		private DocumentSplitter _Splitter;
		private DocumentUploader _Uploader;

		public DocumentUploadTask()
			: base(TaskTypes.Curator)
		{
			this._PathConfig = Config.PathConfig.CreateInstance();
			this._AppConfig = Config.ApplicationConfig.CreateInstance();
			this._UserConfig = Config.UserConfig.CreateInstance();

			this._Extraction = new DocumentExtraction();
			this._Extraction.OnResult += TaskResultAction;

			this._Splitter = new DocumentSplitter();
			this._Splitter.OnResult += TaskResultAction;

			this._Uploader = new DocumentUploader();
			this._Uploader.OnResult += TaskResultAction;
		}


		/// <summary>
		/// Cancellation is checked between stages, so a stop request ends the job before the next
		/// stage starts. Exceptions are logged and rethrown so TaskControl.Run can report them.
		/// </summary>
		protected override bool Job(CancellationToken cancelToken)
		{
			try
			{
				if (this._UserConfig.IsUploadTime)
				{
					//登録ファイルを確認する
					this._Extraction.Run(cancelToken);
					if (cancelToken.IsCancellationRequested) return true;
					//PDFファイルの分割を行う
					if (this._Extraction.SplitFiles.Count > 0)
					{
						// SplitFiles is read again here, producing a fresh list of the PDFs that
						// extraction held back.
						this._Splitter.Run(cancelToken, this._Extraction.SplitFiles);
					}
					if (cancelToken.IsCancellationRequested) return true;

					//登録ファイルの送信を行う
					this._Uploader.Run(cancelToken);
				}
				else
				{
					LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0904", string.Format("時間外のため実行しませんでした。"));
				}
			}
			catch (Exception ex)
			{
				LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, ex, "L0999", TaskName);
				throw;
			}
			return true;
		}
	}
}
