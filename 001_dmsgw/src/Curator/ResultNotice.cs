/*
 * Copies an upload's files from the per-house work folder into the completed-house folder and
 * reports success, or builds error notices that move the affected files to an error folder, save
 * error records and raise OnResult. The public ErrorNotice and UploadErrorNotice overloads each
 * resolve a DmsgwResultItem from DmsgwResult and then call the private ErrorNotice, which formats
 * the message, picks the error file by house number, optionally calls ErrorMove and optionally
 * saves XML and text records. MoveFile copies and then calls DeleteFile, which retries and then
 * prunes the emptied folder through DeleteEmptyFolder. The config, result and message objects are
 * obtained once in the constructor and shared by every method. On a file I/O failure, UploadNotice
 * and MoveFile raise a FileIo error notice before rethrowing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using dmsgw.Config;
using dmsgw.Resource;
using dmsgw.Utils;
using dmsgwlog;

namespace dmsgw.Curator
{
  /// <summary>
  /// 処理結果の通知
  /// </summary>
  public class ResultNotice
  {
    /// <summary>
    /// 処理結果を通知するための通知ハンドラ
    /// </summary>
    public Action<NoticeHandler> OnResult;

    /// <summary>
    /// Assigned only in the constructor from each type's CreateInstance; every notice and move
    /// method reads them.
    /// </summary>
    private PathConfig _PathConfig;
    private ApplicationConfig _AppConfig;
    private UserConfig _UserConfig;
    private DmsgwResult _DmsgwResult;
    private DmsgwMessage _DmsgwMessage;

    /// <summary>
    /// 対象物件の物理フォルダへデータを移動し、処理結果に対する通常メッセージを通知する
    /// </summary>
    public ResultNotice()
    {
      _PathConfig = PathConfig.CreateInstance();
      _AppConfig = ApplicationConfig.CreateInstance();
      _UserConfig = UserConfig.CreateInstance();
      _DmsgwResult = DmsgwResult.CreateInstance();
      _DmsgwMessage = DmsgwMessage.CreateInstance();
    }

    /// <summary>
    /// 通常メッセージを通知する
    /// </summary>
    /// <param name="houseNo">物件番号</param>
    /// <param name="folder">ファイルパス名</param>
    /// <returns>メッセージのエラーレベル　常に0戻り</returns>
    public DmsgwResult.ErrorLevels UploadNotice(string houseNo, string folder)
    {
      // The success handler carries only IsError false and an empty result item; house number,
      // error code and message are left unset.
      var handler = new NoticeHandler();

      handler.IsError = false;
      handler.Result = new DmsgwResultItem();

      // Only the file names come from folder; each source path is rebuilt under
      // UploadWorkFolder\houseNo. For example, houseNo "H1" and "a.xml" in folder give from =
      // UploadWorkFolder\H1\a.xml and to = CompletedHouseFolder("H1")\a.xml.
      var workhouse = Path.Combine(_PathConfig.UploadWorkFolder, houseNo);
      var complete = _PathConfig.CompletedHouseFolder(houseNo);

      foreach (var ori in Directory.GetFiles(folder))
      {
        var from = Path.Combine(workhouse, Path.GetFileName(ori));
        var to = Path.Combine(complete, Path.GetFileName(ori));
        // The copy gets exactly one immediate retry. The first failure logs L0606 and loops with
        // no wait. The second failure logs L0603, raises a FileIo notice with empty root and house
        // number, tries to remove the partial destination and rethrows.
        var retry = false;
        while (true)
        {
          try
          {
            if (!Directory.Exists(Path.GetDirectoryName(to)))
            {
              Directory.CreateDirectory(Path.GetDirectoryName(to));
            }
            // Overwrite is true, so a file already in the completed folder is replaced.
            File.Copy(from, to, true);
            break;
          }
          catch (Exception ex)
          {
            if (!retry)
            {
              LogUtil.Write(
                LogUtil.LoggerName.MSG,
                MethodBase.GetCurrentMethod().DeclaringType, ex, "L0606", from
                );
              retry = true;
              continue;
            }
            LogUtil.Write(
              LogUtil.LoggerName.MSG,
              MethodBase.GetCurrentMethod().DeclaringType, ex, "L0603", "移動", from
              );

            var files = new List<string>();
            files.Add(from);
            ErrorNotice(DmsgwResult.ErrorStatus.FileIo, string.Empty, string.Empty, files, Path.GetFileName(from), ex.Message);
            try
            {
              FileUtil.DeleteFile(to);
            }
            catch
            {}
            throw ex;
          }
        }
        // The work file is deleted only when the destination exists. DeleteFile gets
        // UploadWorkFolder as root, so the emptied house subfolder is pruned but the work folder
        // itself is kept.
        if (!File.Exists(to))
        {
          continue;
        }
        // 作業フォルダのファイルを消す
        DeleteFile(_PathConfig.UploadWorkFolder, from, _AppConfig.RetryCount, _AppConfig.RetryInterval);
      }
      // OnResult fires once, after every file has been handled, and the result is OK whenever no
      // exception escaped.
      if (OnResult != null)
      {
        OnResult(handler);
      }

      return DmsgwResult.ErrorLevels.OK;
    }

    /// <summary>
    /// 業務エラーメッセージを通知する。指定のフォルダで処理する
    /// </summary>
    /// <param name="errorStatus">エラー応答</param>
    /// <param name="root">作業分類ルートフォルダ名</param>
    /// <param name="houseNo">物件番号</param>
    /// <param name="folder">ファイルパス名</param>
    /// <param name="args">format書式＋args</param>
    /// <returns>メッセージのエラーレベル</returns>
    public DmsgwResult.ErrorLevels ErrorNotice(DmsgwResult.ErrorStatus errorStatus,
      string root, string houseNo, string folder, params object[] args)
    {
      var resultItem = _DmsgwResult.GetResult(errorStatus);

      // An empty folder string becomes a null file list, so the private ErrorNotice moves no
      // files.
      return ErrorNotice(resultItem, root, houseNo,
        folder == string.Empty ? null : Directory.GetFiles(folder),
        args);
    }

    /// <summary>
    /// 業務エラーメッセージを通知する。指定のファイルで処理する
    /// </summary>
    /// <param name="errorStatus">エラー応答</param>
    /// <param name="root">作業分類ルートフォルダ名</param>
    /// <param name="houseNo">物件番号</param>
    /// <param name="files">ファイルパス名</param>
    /// <param name="args">format書式＋args</param>
    /// <returns>メッセージのエラーレベル</returns>
    public DmsgwResult.ErrorLevels ErrorNotice(DmsgwResult.ErrorStatus errorStatus,
      string root, string houseNo, List<string> files, params object[] args)
    {
      var resultItem = _DmsgwResult.GetResult(errorStatus);

      return ErrorNotice(resultItem, root, houseNo, files.ToArray(), args);
    }

    /// <summary>
    /// 外部リソースの応答で業務エラーメッセージを通知する。
    /// </summary>
    /// <param name="errorStatus">エラー応答</param>
    /// <param name="root">作業分類ルートフォルダ名</param>
    /// <param name="houseNo">物件番号</param>
    /// <param name="folder">ファイルパス名</param>
    /// <param name="args">format書式＋args</param>
    /// <returns>メッセージのエラーレベル</returns>
    public DmsgwResult.ErrorLevels UploadErrorNotice(DmsgwResult.ErrorStatus errorStatus,
      string root, string houseNo, string folder, params object[] args)
    {
      var resultItem = _DmsgwResult.GetResult(DmsgwResult.Idents.UPLOAD, errorStatus);
      var files = new List<string>();
      foreach (var file in Directory.GetFiles(folder))
      {
        // The list is rebuilt as root\houseNo\name so that it points into the house folder the
        // private ErrorNotice moves from. For example, root "R", houseNo "H1" and "x.dat" give
        // "R\H1\x.dat".
        files.Add(Path.Combine(root, houseNo, Path.GetFileName(file)));
      }
      return ErrorNotice(resultItem, root, houseNo, files.ToArray(), args);
    }

    /// <summary>
    /// 外部リソースの応答で業務エラーメッセージを通知する。
    /// </summary>
    /// <param name="code">エラーコード, リターンコード</param>
    /// <param name="root">作業分類ルートフォルダ名</param>
    /// <param name="houseNo">物件番号</param>
    /// <param name="folder">ファイルパス名</param>
    /// <param name="args">format書式＋args</param>
    /// <returns>メッセージのエラーレベル</returns>
    public DmsgwResult.ErrorLevels UploadErrorNotice(string code,
      string root, string houseNo, string folder, params object[] args)
    {
      // The code is looked up under the UPLOAD ident and DATA assort.
      var resultItem = _DmsgwResult.GetResult(DmsgwResult.Idents.UPLOAD,
        DmsgwResult.Assorts.DATA, code);
      var files = new List<string>();
      foreach (var file in Directory.GetFiles(folder))
      {
        files.Add(Path.Combine(root, houseNo, Path.GetFileName(file)));
      }
      return ErrorNotice(resultItem, root, houseNo, files.ToArray(), args);
    }

    /// <summary>
    /// 外部リソースの応答で業務エラーメッセージを通知する。
    /// </summary>
    /// <param name="ex">Exception</param>
    /// <param name="root">作業分類ルートフォルダ名</param>
    /// <param name="houseNo">物件番号</param>
    /// <param name="folder">ファイルパス名</param>
    /// <param name="args">format書式＋args</param>
    /// <returns>メッセージのエラーレベル</returns>
    public DmsgwResult.ErrorLevels UploadErrorNotice(Exception ex,
      string root, string houseNo, string folder, params object[] args)
    {
      var statusName = string.Empty;
      // Only a NaccsHandlerException supplies a status name; any other exception is looked up with
      // an empty name.
      if (ex is dmsgw.Transfer.NaccsHandlerException)
      {
        statusName = (ex as dmsgw.Transfer.NaccsHandlerException).StatusName;
      }
      var resultItem = _DmsgwResult.GetResult(DmsgwResult.Idents.UPLOAD, DmsgwResult.Assorts.EXCEPTION, statusName);
      var files = new List<string>();
      foreach (var file in Directory.GetFiles(folder))
      {
        files.Add(Path.Combine(root, houseNo, Path.GetFileName(file)));
      }
      return ErrorNotice(resultItem, root, houseNo, files.ToArray(), args);
    }

    /// <summary>
    /// 業務エラーメッセージを通知する。
    /// </summary>
    /// <param name="resultItem">DmsgwResultItem</param>
    /// <param name="root">作業分類ルートフォルダ名</param>
    /// <param name="houseNo">物件番号</param>
    /// <param name="files">ファイルパス名</param>
    /// <param name="args">format書式＋args</param>
    /// <returns>メッセージのエラーレベル</returns>
    private DmsgwResult.ErrorLevels ErrorNotice(
      DmsgwResultItem resultItem,
      string root,
      string houseNo,
      string[] files,
      params object[] args)
    {
      // The message item supplies the text formatted with args and the Disposition stored in
      // ErrorInfo.
      var msgItem = _DmsgwMessage.GetMessage(resultItem.ErrorCode);

      NoticeHandler handler = new NoticeHandler
      {
        IsError = true,
        HouseNo = string.IsNullOrEmpty(houseNo) ? string.Empty : houseNo,
        ErrorDateTime = _PathConfig.DateTimeFormat(DateTime.Now, "yyyy/MM/dd HH:mm:ss"),
        ErrorCode = resultItem.ErrorCode,
        ErrorMessage = _DmsgwMessage.MessageFormat(msgItem.Message, args),
        Result = resultItem
      };

      var errfile = string.Empty;
      // Without a house number the error file is keyed by error code; otherwise it is keyed by
      // house. The folder of this path is also where the files are moved.
      if (handler.HouseNo == string.Empty)
      {
        errfile = _PathConfig.EtcErrorFile(handler.ErrorCode);
      }
      else
      {
        errfile = _PathConfig.HouseErrorFile(handler.HouseNo);
      }

      var errInfo = new ErrorInfo
      {
        ErrorDateTime = handler.ErrorDateTime,
        HouseNo = handler.HouseNo,
        ErrorCode = handler.ErrorCode,
        ErrorMessage = handler.ErrorMessage,
        ErrorDisposition = msgItem.Disposition,
        ErrorDetails = string.Empty
      };

      // Files move only when the result item asks for it and at least one file is given.
      if (resultItem.ErrorMove &&
        files != null &&
        files.Length > 0)
      {
        if (houseNo == string.Empty)
        {
          // 物件番号がなければ対象物件は無い前提で、移動元のファイルパス名を応答中のセグメントで置換しない
          ErrorMove(root, files, Path.GetDirectoryName(errfile), errInfo);
        }
        else
        {
          // 移動は指定フォルダを指定フォルダに対して行うが、物件番号があれば元を対象物件フォルダにすることから応答中のセグメントで置換する。
          var houseFolder = Path.Combine(root, houseNo);
          // ErrorMove strips houseFolder from each path, so "R\H1\x.dat" lands as "x.dat" directly
          // in the error folder.
          ErrorMove(houseFolder, files, Path.GetDirectoryName(errfile), errInfo);
          // 移動の結果対象物件フォルダが空ならば、フォルダごと消去する。
          if (Directory.Exists(houseFolder))
          {
            // 物件番号系のエラーでは対象物件フォルダにファイルがなくなってしまう。
            // 処理中の対象物件フォルダはそのままにしておかないとダメだし、全処理の中で消えてしまってもダメ
            // エラー時はフォルダを消す
            try
            {
              // Only top-level files are counted. The non-recursive Delete throws if subfolders
              // remain, and that failure is swallowed so the notice still completes.
              if (Directory.GetFiles(houseFolder).Length == 0)
              {
                Directory.Delete(houseFolder, false);
              }
            }
            catch { }
          }
        }
      }
      // ErrorFile is set only in this branch; otherwise the handler reaches OnResult with no
      // record file name.
      if (resultItem.ErrorAppend)
      {
        var consoleFolder = Path.GetDirectoryName(_PathConfig.ConsoleFile);

        // The XML name is the error file's base name with every "＃" removed, followed by the
        // current time passed through DateTimeFormat with "ffff". For example, "E＃H1.txt" becomes
        // "EH1" plus the stamp plus ".xml".
        handler.ErrorFile = string.Format("{0}{1}.xml",
          Path.GetFileNameWithoutExtension(errfile.Replace("＃", "")),
          _PathConfig.DateTimeFormat(DateTime.Now, "ffff"));

        // The XML record goes into the console file's folder, and the text record is written to
        // the error file itself.
        ErrorInfo.Save(Path.Combine(consoleFolder, handler.ErrorFile), errInfo);
        ErrorInfo.SaveText(errfile, errInfo);
      }
      if (OnResult != null)
      {
        OnResult(handler);
      }
      // Enum.ToObject converts the stored level even when it matches no named ErrorLevels member.
      return (DmsgwResult.ErrorLevels)Enum.ToObject(typeof(DmsgwResult.ErrorLevels), handler.Result.ErrorLevel);
    }

    /// <summary>
    /// エラーで貼り付けられたファイルを移動する
    /// </summary>
    /// <param name="root">作業分類ルートフォルダ名</param>
    /// <param name="files">ファイルパス名の配列</param>
    /// <param name="folder">作業エラーフォルダ</param>
    /// <param name="errInfo">エラー応答情報</param>
    private void ErrorMove(string root,
      string[] files,
      string folder,
      ErrorInfo errInfo)
    {
      // ワーク分類フォルダから作業エラーフォルダへ移動。fromフォルダはルート基準、エラー情報にはfromフォルダを貯める。
      foreach (string from in files)
      {
        // The size is read before the move, and a missing source throws here before anything is
        // recorded or moved for that file.
        var fi = new FileInfo(from);
        // Removing the root text and any leading separators yields the relative name. That name
        // keeps its subfolders under the error folder and is the Name stored in ErrorInfo.
        var f = from.Replace(root, "").TrimStart(new[] { '\\', '/' });
        var fileItem = new ErrorInfoItem
        {
          Name = f,
          Size = fi.Length
        };
        errInfo.FileInfo.Add(fileItem);
        // The source is rebuilt as root plus the relative name, and retry settings come from
        // ApplicationConfig. Passing root lets MoveFile prune the emptied folders below it.
        MoveFile(root, Path.Combine(root, f),
          Path.Combine(folder, f), true, _AppConfig.RetryCount, _AppConfig.RetryInterval);
      }
    }

    /// <summary>
    /// ファイルを移動して失敗した場合はリトライする
    /// </summary>
    /// <param name="root">作業分類ルートフォルダ名</param>
    /// <param name="from">移動元</param>
    /// <param name="to">移動先</param>
    /// <param name="overwrite">移動先が存在した場合に上書きするフラグ[true:上書き]</param>
    /// <param name="retry">リトライ回数</param>
    /// <param name="wait">移動に失敗したらリトライ回数分リトライする。待ち時間</param>
    public void MoveFile(string root, string from, string to, bool overwrite, int retry, int wait)
    {
      try
      {
        // The move is a copy followed by a retried delete. If either fails, the destination copy
        // is deleted, so the file remains only at its original place before the exception is
        // rethrown.
        FileUtil.CopyFile(from, to, overwrite);
        DeleteFile(root, from, retry, wait);
      }
      catch (Exception ex)
      {
        LogUtil.Write(
          LogUtil.LoggerName.MSG,
          MethodBase.GetCurrentMethod().DeclaringType, ex, "L0603", "移動", from
          );
        var files = new List<string>();
        files.Add(from);
        // The FileIo notice gets empty root and house number, so its error file is chosen by error
        // code.
        ErrorNotice(DmsgwResult.ErrorStatus.FileIo, string.Empty, string.Empty, files, Path.GetFileName(from), ex.Message);
        try
        {
          FileUtil.DeleteFile(to);
        }
        catch
        {}
        throw ex;
      }
    }

    /// <summary>
    /// ファイルを削除して失敗した場合はリトライする
    /// </summary>
    /// <param name="root">作業分類ルートフォルダ名</param>
    /// <param name="file">削除するファイルパス名</param>
    /// <param name="retry">リトライ回数</param>
    /// <param name="wait">削除に失敗したらリトライ回数分リトライする。待ち時間</param>
    public void DeleteFile(string root, string file, int retry, int wait)
    {
      // The loop allows retry + 1 attempts. For example, retry 3 gives up to four deletes with
      // three waits of wait milliseconds in between.
      for (int i = 0; i <= retry; i++)
      {
        try
        {
          FileUtil.DeleteFile(file);
          break;
        }
        catch (Exception ex)
        {
          // The last attempt's exception is rethrown, so pruning never runs for a file that could
          // not be deleted.
          if (i >= retry)
          {
            throw ex;
          }
          // The lambda logs L0904 with the current index and then delays; the blocking Wait makes
          // the calling thread actually pause before the next attempt.
          Func<Task> d = async () =>
          {
            LogUtil.Write(LogUtil.LoggerName.MSG,
              MethodBase.GetCurrentMethod().DeclaringType,
              "L0904", string.Format("MOVE RETRY OVER RetryCount:{0}", i)
              );
            await Task.Delay(wait).ConfigureAwait(false);
          };
          d().Wait();
          // L0601 records the number of the attempt that just failed, counted from 1.
          LogUtil.Write(
            LogUtil.LoggerName.MSG,
            MethodBase.GetCurrentMethod().DeclaringType, ex, "L0601", (i + 1).ToString()
            );
          continue;
        }
      }
      // An empty or null root means the caller wants no folder pruning.
      if (string.IsNullOrEmpty(root))
      {
        return;
      }
      // Only the deleted file's immediate folder is checked; parent folders are left even if they
      // become empty.
      DeleteEmptyFolder(root, Path.GetDirectoryName(file));
    }

    /// <summary>
    /// プロジェクトフォルダ配下のフォルダを削除する。
    /// 既にフォルダが無い場合とプロジェクトのフォルダ自身の場合は何もしない。
    /// </summary>
    /// <param name="root">プロジェクトフォルダ</param>
    /// <param name="folder">プロジェクトフォルダ配下のフォルダ</param>
    public void DeleteEmptyFolder(string root, string folder)
    {
      // This is a case-insensitive string comparison with no path normalization, so a trailing
      // separator makes otherwise equal paths count as different.
      if (folder.Equals(root, StringComparison.InvariantCultureIgnoreCase) ||
        !Directory.Exists(folder))
      {
        return;
      }
      // A file at any depth keeps the folder; a tree holding only empty subfolders is deleted as a
      // whole.
      if (Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Length > 0)
      {
        return;
      }
      FileUtil.DeleteFolder(folder);
    }
  }
}
