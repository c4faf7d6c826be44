/*
 * Validates logon input from a Windows Forms dialog and sends a logon request, showing each
 * failure in a message dialog and returning false. InputCheck is meant to run before Send. It
 * checks the stored terminal name and access key and the two text boxes. Send builds the request
 * with CreateData, posts it as a LOGON HTTP request, and turns the reply or any exception into a
 * result looked up in DmsgwResult.
 */
using System;
using System.Text;
using System.Windows.Forms;
using dmsgwlog;
namespace dmsgw.Auth
{
	public class Logon
	{
		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, moving focus to the offending
		/// box. Configuration is checked first because CreateData needs both the terminal name and
		/// the access key.
		/// </summary>
		public bool InputCheck(Form owner, TextBox ctlUserid, TextBox ctlPassword)
		{
			var result = Resource.DmsgwResult.CreateInstance();
			Resource.DmsgwResultItem resultItem;
			var UserConfig = Config.UserConfig.CreateInstance();
			if (string.IsNullOrEmpty(UserConfig.NaccsInfo.TermName)
				|| string.IsNullOrEmpty(UserConfig.NaccsInfo.Accesskey))
			{
				resultItem = result.GetResult(Resource.DmsgwResult.ErrorStatus.UserConfig);
				Forms.MessageDialog.Show(owner, resultItem.ErrorCode);
				return false;
			}
			if (string.IsNullOrEmpty(ctlUserid.Text))
			{
				ctlUserid.Focus();
				resultItem = result.GetResult(Resource.DmsgwResult.ErrorStatus.LogonUser);
				Forms.MessageDialog.Show(owner, resultItem.ErrorCode);
				return false;
			}
			// The user ID must be alphanumeric and exactly MaxLength characters long; with
			// MaxLength 8, a seven-character alphanumeric ID still fails here.
			if (!Utils.CheckUtil.AlphanumericCheck(ctlUserid.Text, ctlUserid.MaxLength, true)
				|| ctlUserid.Text.Length != ctlUserid.MaxLength)
			{
				ctlUserid.Focus();
				resultItem = result.GetResult(Resource.DmsgwResult.ErrorStatus.InputError);
				Forms.MessageDialog.Show(owner, resultItem.ErrorCode, "利用者ID", string.Format("{0}桁の英数字を入力してください。", ctlUserid.MaxLength));
				return false;
			}
			if (string.IsNullOrEmpty(ctlPassword.Text))
			{
				ctlPassword.Focus();
				resultItem = result.GetResult(Resource.DmsgwResult.ErrorStatus.LogonUser);
				Forms.MessageDialog.Show(owner, resultItem.ErrorCode);
				return false;
			}
			// Unlike the user ID, the password has no exact-length rule, only the alphanumeric
			// check against MaxLength, which matches the "or fewer" wording of its message.
			if (!Utils.CheckUtil.AlphanumericCheck(ctlPassword.Text, ctlPassword.MaxLength, true))
			{
				ctlPassword.Focus();
				resultItem = result.GetResult(Resource.DmsgwResult.ErrorStatus.InputError);
				Forms.MessageDialog.Show(owner, resultItem.ErrorCode, "パスワード", string.Format("{0}桁以下の英数字を入力してください。", ctlPassword.MaxLength));
				return false;
			}
			return true;
		}
		public bool Send(Form owner, string userid, string password)
		{
			var result = Resource.DmsgwResult.CreateInstance();
			Resource.DmsgwResultItem resultItem;
			try
			{
				var httpSettings = Config.ApplicationConfig.CreateHttpSettings();
				LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0101", httpSettings.UriString, userid);
				var naccsData = CreateData(userid, password, httpSettings.UseHttps ? "WS" : "SS");
				Transfer.Net.ComParameter par = new Transfer.Net.ComParameter();
				par.DataString = naccsData.DataString;
				// Only the masked header is logged, so the password in the request is not written
				// out as sent.
				LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0505", "LOGON_SEND", Transfer.NaccsData.PasswordMaskData(naccsData.Header));
				Transfer.NaccsHandler handler = new Transfer.NaccsHandler(null, httpSettings);
				var result_par = handler.HttpRequest("LOGON", par);
				LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0506", "LOGON_RECV", result_par.DataString.Length < 400 ? result_par.DataString : Transfer.NaccsData.PasswordMaskData(result_par.DataString.Substring(0, 400)));
				if (Transfer.NaccsData.IsLogon(result_par.DataString))
				{
					LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0102");
					return true;
				}
				// A reply that is not a logon success and is shorter than 400 characters is
				// reported as illegal data and never parsed for a return code.
				if (result_par.DataString.Length < 400)
				{
					LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0111", "400バイト未満受信");
					resultItem = result.GetResult(Resource.DmsgwResult.ErrorStatus.IllegalData);
					Forms.MessageDialog.Show(owner, resultItem.ErrorCode);
					return false;
				}
				Transfer.NaccsData receiveData = new Transfer.NaccsData();
				receiveData.DataString = result_par.DataString;
				var returnCode = receiveData.GetReturnCode;
				LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, "L0111", string.Format("エラーコード:{0}", returnCode));
				resultItem = result.GetResult(Resource.DmsgwResult.Idents.LOGON, Resource.DmsgwResult.Assorts.DATA, returnCode);
				Forms.MessageDialog.Show(owner, resultItem.ErrorCode, returnCode);
				return false;
			}
			catch (Exception ex)
			{
				LogUtil.Write(LogUtil.LoggerName.App, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, ex, "L0511", ex.Message);
				// Only a NaccsHandlerException supplies a status name; any other exception looks
				// up the EXCEPTION result with an empty status.
				var status = string.Empty;
				if (ex is Transfer.NaccsHandlerException) status = ((Transfer.NaccsHandlerException)ex).StatusName;
				resultItem = result.GetResult(Resource.DmsgwResult.Idents.LOGON, Resource.DmsgwResult.Assorts.EXCEPTION, status);
				Forms.MessageDialog.Show(owner, resultItem.ErrorCode, ex.Message);
				return false;
			}
		}
		private Transfer.NaccsData CreateData(string userid, string password, string ctrl)
		{
			var UserConfig = Config.UserConfig.CreateInstance();
			Transfer.NaccsData result = new Transfer.NaccsData();
			result.Ctrl = ctrl;
			result.Jobcode = "#REP1";
			result.UserID = userid;
			result.Password = password;
			result.Terminal = UserConfig.NaccsInfo.TermName;
			// The data info joins the terminal name, the current time formatted by PathConfig, and
			// the fixed suffix "000001"; with terminal name "T1" it starts with "T1" and ends with
			// "000001".
			result.DataInfo = string.Format("{0}{1}000001", UserConfig.NaccsInfo.TermName, Config.PathConfig.CreateInstance().DateTimeFormat(DateTime.Now));
			result.Div = 1;
			result.EndFlg = true;
			result.SendGuard = true;
			result.DataKind = " ";
			result.SystemKind = "2";
			// The body holds three lines: the terminal name padded with spaces to 6 characters,
			// the access key padded to 16, and "0". PadRight leaves longer values at their full
			// length.
			StringBuilder body = new StringBuilder();
			body.AppendLine(string.Format("{0}", UserConfig.NaccsInfo.TermName.PadRight(6, ' ')));
			body.AppendLine(string.Format("{0}", UserConfig.NaccsInfo.Accesskey.PadRight(16, ' ')));
			body.AppendLine(string.Format("{0}", "0"));
			result.Body = body.ToString();
			result.RevisionLength();
			return result;
		}
	}
}
