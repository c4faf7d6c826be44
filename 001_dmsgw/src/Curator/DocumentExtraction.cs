/*
 * Collects files from the upload folder and its immediate subfolders, sets aside those that fail
 * naming checks, and moves the rest into per-house-number work folders. Run clears the previous
 * pass's lists, then ExtractionFiles walks the folders and calls UploadFileCheck on each unlocked
 * candidate, which records every rejected path in one of four error lists. When PDF splitting is
 * enabled, passing PDFs are held in SplitFiles for a later stage instead of being moved. At the
 * end of Run the error lists are reported through ResultNotice, whose results are relayed to
 * OnResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using dmsgwlog;

namespace dmsgw.Curator
{
	public class DocumentExtraction
	{
		public Action<Object> OnResult;
		private Config.PathConfig _PathConfig;
		private Config.ApplicationConfig _AppConfig;
		private Config.UserConfig _UserConfig;
		private ResultNotice _ResultNotice;

		/// <summary>
		/// Paths that passed every check and are moved by Run; PDFs held for splitting never go
		/// into this list.
		/// </summary>
		private List<string> _TergetFiles;
		private List<string> _FileExcluded;
		private List<string> _HouseNumberError;
		private List<string> _FileFormatError;
		private List<string> _FileNameSizeError;
		/// <summary>
		/// Keyed by file name only, so when two folders hold PDFs with the same name, the first one
		/// found is kept and later ones are skipped.
		/// </summary>
		private Dictionary<string, string> _SplitFiles;
		public List<string> SplitFiles
		{
			get
			{
				List<string> result = new List<string>();
				foreach (string item in this._SplitFiles.Values)
				{
					result.Add(item);
				}
				return result;
			}
		}

		public DocumentExtraction()
		{
			this._PathConfig = Config.PathConfig.CreateInstance();
			this._AppConfig = Config.ApplicationConfig.CreateInstance();
			this._UserConfig = Config.UserConfig.CreateInstance();
			this._ResultNotice = new ResultNotice();
			this._ResultNotice.OnResult += ResultAction;
			this._TergetFiles = new List<string>();
			this._FileExcluded = new List<string>();
			this._HouseNumberError = new List<string>();
			this._FileFormatError = new List<string>();
			this._FileNameSizeError = new List<string>();
			this._SplitFiles = new Dictionary<string, string>();
		}


		public void Run(CancellationToken cancelToken)
		{
			this._TergetFiles.Clear();
			this._SplitFiles.Clear();
			ExcludedListClear();
			bool split = this._UserConfig.ActionInfo.PDFSplit.SizeSplit || this._UserConfig.ActionInfo.PDFSplit.QRSplit;
			ExtractionFiles(split);
			LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0203", this._TergetFiles.Count, this._UserConfig.ActionInfo.PDFSplit.SizeSplit, this._UserConfig.ActionInfo.PDFSplit.QRSplit);
			foreach (string sourcePath in this._TergetFiles)
			{
				if (cancelToken.IsCancellationRequested)
				{
					LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0994", "Canceled");
					break;
				}
				string houseNumber = GetHouseNumber(sourcePath);
				string folder = Path.GetDirectoryName(sourcePath);
				string destPath;
				// Files directly in the upload folder keep their name, while files from a
				// subfolder get the house number as a prefix; for example "X9\doc.pdf" goes to
				// "X9\X9_doc.pdf" under the upload work folder.
				if (folder.Equals(this._UserConfig.ActionInfo.UserFolder.UploadFolder, StringComparison.CurrentCultureIgnoreCase))
				{
					destPath = Path.Combine(this._PathConfig.UploadWorkFolder, houseNumber, Path.GetFileName(sourcePath));
				}
				else
				{
					destPath = Path.Combine(this._PathConfig.UploadWorkFolder, houseNumber, string.Format("{0}_{1}", houseNumber, Path.GetFileName(sourcePath)));
				}
				// A file whose destination already exists in the work folder is neither moved nor
				// logged in this pass.
				if (!Directory.Exists(this._PathConfig.UploadWorkFolder) || !File.Exists(destPath))
				{
					this._ResultNotice.MoveFile(this._UserConfig.ActionInfo.UserFolder.UploadFolder, sourcePath, destPath, true, this._AppConfig.RetryCount, this._AppConfig.RetryInterval);
					LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0207", houseNumber, Path.GetFileName(sourcePath));
				}
			}
			ExcludedListWrite();
			LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0204", this._TergetFiles.Count, this._FileExcluded.Count, this._SplitFiles.Count);
		}
		private void ExtractionFiles(bool split)
		{
			// Only the top level and one level of subfolders are scanned; files nested deeper are
			// not collected.
			ExtractionFiles(this._UserConfig.ActionInfo.UserFolder.UploadFolder, split);
			var dirs = Directory.GetDirectories(this._UserConfig.ActionInfo.UserFolder.UploadFolder);
			foreach (var dirPath in dirs)
			{
				if (!Utils.FileUtil.IsTergetFile(dirPath, "＃ERROR"))
				{
					ExtractionFiles(dirPath, split);
				}
			}
		}
		private void ExtractionFiles(string folder, bool split)
		{
			var files = Directory.GetFiles(folder);
			foreach (var filePath in files)
			{
				// The && chain short-circuits, so UploadFileCheck runs and records errors only for
				// files that IsTergetFile does not exclude and that are unlocked. A locked file is
				// skipped without a report and is checked again on the next Run.
				if (!Utils.FileUtil.IsTergetFile(filePath, "＃ERROR")
					&& Utils.FileUtil.IsFileUnlock(filePath)
					&& UploadFileCheck(filePath, split) == Resource.DmsgwResult.ErrorStatus.None)
				{
					if (split && Path.GetExtension(filePath).Equals(".pdf", StringComparison.CurrentCultureIgnoreCase))
					{
						if (!this._SplitFiles.ContainsKey(Path.GetFileName(filePath)))
						{
							this._SplitFiles.Add(Path.GetFileName(filePath), filePath);
						}
					}
					else
					{
						this._TergetFiles.Add(filePath);
					}
				}
			}
		}

		/// <summary>
		/// Relays ResultNotice results to OnResult and drops them when nothing is subscribed.
		/// </summary>
		private void ResultAction(Object obj)
		{
			if (this.OnResult != null)
			{
				this.OnResult(obj);
			}
		}

		private void ExcludedListClear()
		{
			this._FileExcluded.Clear();
			this._HouseNumberError.Clear();
			this._FileFormatError.Clear();
			this._FileNameSizeError.Clear();
		}
		/// <summary>
		/// For a file directly in the upload folder, the house number is the name part before the
		/// first underscore: "A123_doc.pdf" gives "A123", and a name without an underscore gives
		/// the whole name. For a file in a subfolder, it is the subfolder's name.
		/// </summary>
		private string GetHouseNumber(string path)
		{
			string result = string.Empty;
			var folder = Path.GetDirectoryName(path);
			if (folder.Equals(this._UserConfig.ActionInfo.UserFolder.UploadFolder, StringComparison.CurrentCultureIgnoreCase))
			{
				var f = Path.GetFileNameWithoutExtension(path).Split('_');
				result = f[0];
			}
			else
			{
				result = Path.GetFileName(folder);
			}
			return result;
		}
		/// <summary>
		/// Checks run in the order extension, house number, file name format, name length, and the
		/// first failure wins, so each rejected path lands in exactly one error list. baseName is
		/// the path relative to the upload folder, such as "X9\doc.pdf"; it is what gets logged and
		/// what is passed to FileNameSize with 50.
		/// </summary>
		private Resource.DmsgwResult.ErrorStatus UploadFileCheck(string path, bool split)
		{
			// 登録ファイルの拡張子をチェックする
			var baseName = path.Replace(this._UserConfig.ActionInfo.UserFolder.UploadFolder, "").TrimStart('\\', '/');
			if (!this._AppConfig.ExistExt(Path.GetExtension(path)))
			{
				LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0211", baseName);
				this._FileExcluded.Add(path);
				return Resource.DmsgwResult.ErrorStatus.FileExcluded;
			}
			// 登録ファイルの番地指定がないファイルを除外する
			if (!this._UserConfig.ActionInfo.PDFSplit.QRSplit
				|| !Path.GetExtension(path).Equals(".pdf", StringComparison.CurrentCultureIgnoreCase))
			{
				var houseNumber = GetHouseNumber(path);
				if (!Utils.CheckUtil.HouseNumberCheck(houseNumber))
				{
					LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0212", string.Format("{0} ファイル名:{1}", houseNumber, baseName));
					this._HouseNumberError.Add(path);
					return Resource.DmsgwResult.ErrorStatus.HouseNumber;
				}
			}
			else
			{
				// With QR splitting on, a PDF directly in the upload folder skips the house number
				// check, while one in a subfolder is still checked against its folder name.
				var folder = Path.GetDirectoryName(path);
				if (!folder.Equals(this._UserConfig.ActionInfo.UserFolder.UploadFolder, StringComparison.CurrentCultureIgnoreCase))
				{
					var houseNumber = GetHouseNumber(path);
					if (!Utils.CheckUtil.HouseNumberCheck(houseNumber))
					{
						LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0212", string.Format("{0} ファイル名:{1}", houseNumber, baseName));
						this._HouseNumberError.Add(path);
						return Resource.DmsgwResult.ErrorStatus.HouseNumber;
					}
				}
			}
			// 登録ファイルのファイル名形式をチェックする
			if (!Utils.CheckUtil.FileNameFormat(Path.GetFileName(path)))
			{
				LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0215", baseName);
				this._FileFormatError.Add(path);
				return Resource.DmsgwResult.ErrorStatus.FileNameFormat;
			}
			// ファイル名の桁数をチェックする
			if (!Utils.CheckUtil.FileNameSize(baseName, 50))
			{
				LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0216", baseName);
				this._FileNameSizeError.Add(path);
				return Resource.DmsgwResult.ErrorStatus.FileNameSize;
			}
			return Resource.DmsgwResult.ErrorStatus.None;
		}
		/// <summary>
		/// Sends one ErrorNotice for each non-empty error list, passing the upload folder and every
		/// path in that category.
		/// </summary>
		private void ExcludedListWrite()
		{
			if (this._FileExcluded.Count > 0)
			{
				this._ResultNotice.ErrorNotice(Resource.DmsgwResult.ErrorStatus.FileExcluded, this._UserConfig.ActionInfo.UserFolder.UploadFolder, string.Empty, this._FileExcluded, null);
			}
			if (this._HouseNumberError.Count > 0)
			{
				this._ResultNotice.ErrorNotice(Resource.DmsgwResult.ErrorStatus.HouseNumber, this._UserConfig.ActionInfo.UserFolder.UploadFolder, string.Empty, this._HouseNumberError, null);
			}
			if (this._FileFormatError.Count > 0)
			{
				this._ResultNotice.ErrorNotice(Resource.DmsgwResult.ErrorStatus.FileNameFormat, this._UserConfig.ActionInfo.UserFolder.UploadFolder, string.Empty, this._FileFormatError, null);
			}
			if (this._FileNameSizeError.Count > 0)
			{
				this._ResultNotice.ErrorNotice(Resource.DmsgwResult.ErrorStatus.FileNameSize, this._UserConfig.ActionInfo.UserFolder.UploadFolder, string.Empty, this._FileNameSizeError, null);
			}
		}
	}
}
