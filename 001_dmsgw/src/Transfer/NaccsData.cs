/*
 * Builds and parses a fixed-width NACCS message: a 400-character header of space-padded fields
 * ending in CRLF, followed by a body that always ends in CRLF. The header lives in a char array
 * that the constructor fills with blanks. Every field property reads and writes its slice of that
 * array in place, at a fixed 1-based position, so the header length never changes. DataString
 * splits an incoming message into header and body after normalising line breaks, and joins them
 * back on output. RevisionLength is meant to run after the body is set, so that the length field
 * holds the EUC-JP byte size of the whole message. Static helpers check short received texts for
 * known phrases and mask the password slice in a raw string.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace dmsgw.Transfer
{
    /// <summary>
    /// Naccsデータを取り扱います。
    /// </summary>
    public class NaccsData
    {
        /// <summary>
        /// Encoding name that RevisionLength uses to count body bytes, since the length field is a
        /// byte count rather than a character count.
        /// </summary>
        public const string EUCCodePage = "euc-jp";

        private const string CRLF = "\r\n";

        /// <summary>
        /// Total header width including its trailing CRLF. The fields fit in the first 398
        /// characters and the last two always hold CRLF, which is why the header code works with
        /// CnHeaderLen - 2.
        /// </summary>
        private const int CnHeaderLen = 400;

        /// <summary>
        /// Positions are 1-based, so every accessor subtracts one to get the array index; e.g.
        /// Jobcode at 4 with length 5 covers indices 3 to 7.
        /// </summary>
        private const int CnCtrlPos = 1;
        private const int CnCtrlLen = 3;
        private const int CnJobcodePos = 4;
        private const int CnJobcodeLen = 5;
        private const int CnOutcodePos = 9;
        private const int CnOutcodeLen = 7;
        private const int CnDateTimePos = 16;
        private const int CnDateTimeLen = 14;
        private const int CnUsercodePos = 30;
        private const int CnUsercodeLen = 8;
        private const int CnPasswordPos = 38;
        private const int CnPasswordLen = 8;
        private const int CnIOPathPos = 46;
        private const int CnIOPathLen = 6;
        private const int CnMailAddressPos = 52;
        private const int CnMailAddressLen = 64;
        private const int CnSubjectPos = 116;
        private const int CnSubjectLen = 64;
        private const int CnRtpInfoPos = 180;
        private const int CnRtpInfoLen = 30;
        private const int CnServerInfoPos = 210;
        private const int CnServerInfoLen = 10;
        private const int CnDataInfoPos = 220;
        private const int CnDataInfoLen = 26;
        private const int CnDivPos = 246;
        private const int CnDivLen = 3;
        private const int CnEndFlgPos = 249;
        private const int CnEndFlgLen = 1;
        private const int CnDataKindPos = 250;
        private const int CnDataKindLen = 1;
        private const int CnSendGuardPos = 252;
        private const int CnSendGuardLen = 1;
        private const int CnInputInfoPos = 254;
        private const int CnInputInfoLen = 10;
        private const int CnIndexInfoPos = 264;
        private const int CnIndexInfoLen = 100;
        private const int CnPatternPos = 364;
        private const int CnPatternLen = 1;
        private const int CnSystemKindPos = 365;
        private const int CnSystemKindLen = 1;
        private const int CnDispCodePos = 366;
        private const int CnDispCodeLen = 3;
        /// <summary>
        /// The length field ends at 1-based position 398, directly before the CRLF held at indices
        /// 398 and 399.
        /// </summary>
        private const int CnLengthPos = 393;
        private const int CnLengthLen = 6;

        //NACCSシステムが返却するコード部分の長さ
        private const int CnReturnCodeLen = 5;

        /// <summary>
        /// ヘッダー部をchar配列として保持。
        /// </summary>
        char[] mHeaderChars;
        /// <summary>
        /// ボディ部をstring変数に保持。
        /// </summary>
        string mBody;

        /// <summary>
        /// Starts every instance with 398 spaces plus CRLF, so all fields read as blank, numeric
        /// ones as 0 and flags as false. The array already has the fixed 400-character size that
        /// every setter writes into.
        /// </summary>
        public NaccsData()
        {
            string headers = "";
            headers = headers.PadRight(CnHeaderLen - 2, ' ');
            headers += CRLF;

            mHeaderChars = headers.ToCharArray();
            mBody = "";
        }

        /// <summary>
        /// データ全体を取得・設定。
        /// </summary>
        public string DataString
        {
            get
            {
                // Header always yields 400 characters, so the body begins at index 400 of the
                // result; an empty body gives the header alone.
                string body = Header;
                if (mBody != "")
                {
                    body += mBody;
                }
                return body;
            }
            set
            {
                // All carriage returns are stripped first, so only bare LFs remain and the regex
                // turns each into CRLF; e.g. "A\r\nB\rC" becomes "A\r\nBC", a lone CR being
                // dropped rather than converted.
                string data = value.Replace("\r", "");
                
                //改行コードをCR＋LF（\r\n）に置き換える。
                data = Regex.Replace(data, @"(\r\n|\n|\r)", CRLF);

                // Header keeps only the first 398 characters and the body is read from index 400,
                // so the two characters at 398 and 399, the header's CRLF in a well-formed
                // message, are skipped. Text of 400 characters or fewer leaves an empty body.
                Header = data;
                if (data.Length > CnHeaderLen)
                {
                    Body = data.Substring(CnHeaderLen);
                }
                else
                {
                    Body = "";
                }
            }
        }

        /// <summary>
        /// ヘッダー部を取得・設定。
        /// </summary>
        public string Header
        {
            // Builds a new 400-character string on each call; every field getter goes through
            // this, so each read copies the whole header.
            get { return new string(mHeaderChars); }
            set
            {
                string headers = value;

                // Input of 398 or more characters is cut to 398 and shorter input is padded with
                // spaces, so assigning a short string blanks every field past its end. A null
                // value throws.
                if (headers.Length >= (CnHeaderLen - 2))
                {
                    headers = headers.Substring(0, CnHeaderLen - 2);
                }
                else
                {
                    headers = headers.PadRight(CnHeaderLen - 2, ' ');
                }

                // Copies into the existing array rather than replacing it, so the CRLF at indices
                // 398 and 399 survives every assignment.
                headers.CopyTo(0, mHeaderChars, 0, CnHeaderLen - 2);
            }
        }

        /// <summary>
        /// ボディ部を取得・設定。
        /// </summary>
        public string Body
        {
            get { return mBody; }
            set
            {
                // Null and empty both store an empty body; other text is made to end with CRLF,
                // e.g. "ABC" becomes "ABC\r\n" while "ABC\r\n" stays as it is.
                if (!string.IsNullOrEmpty(value))
                {
                    string body = value;
                    if (!body.EndsWith(CRLF))
                    {
                        body += CRLF;
                    }
                    mBody = body;
                }
                else
                {
                    mBody = "";
                }
            }
        }

        public void RevisionLength()
        {
            // Counts the body in EUC-JP bytes, where a Japanese character takes more than one
            // byte, and adds a flat 400 for the header. E.g. the body "ABC\r\n" is 5 bytes, giving
            // 405, stored as "000405".
            int length = System.Text.Encoding.GetEncoding(EUCCodePage).GetByteCount(mBody) + CnHeaderLen;
            this.Length = length;
        }


        /// <summary>
        /// コード識別を取得・設定します。
        /// </summary>
        public string Ctrl
        {
            // Every text field follows this pattern. The getter cuts its slice from a fresh copy
            // of the header and drops trailing spaces. The setter trims the value, pads it with
            // spaces to the field width and copies exactly that many characters, so a longer value
            // is truncated, a shorter one clears the rest of the field and null throws.
            get { return this.Header.Substring(CnCtrlPos - 1, CnCtrlLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnCtrlLen, ' ');
                data.CopyTo(0, mHeaderChars, CnCtrlPos - 1, CnCtrlLen);
            }
        }

        /// <summary>
        /// ジョブコードを取得・設定します。
        /// </summary>
        public string Jobcode
        {
            get { return this.Header.Substring(CnJobcodePos - 1, CnJobcodeLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnJobcodeLen, ' ');
                data.CopyTo(0, mHeaderChars, CnJobcodePos - 1, CnJobcodeLen);
            }
        }

        /// <summary>
        /// 出力コードを取得・設定します。
        /// </summary>
        public string Outcode
        {
            get { return this.Header.Substring(CnOutcodePos - 1, CnOutcodeLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnOutcodeLen, ' ');
                data.CopyTo(0, mHeaderChars, CnOutcodePos - 1, CnOutcodeLen);
            }
        }

        /// <summary>
        /// 送信日時を取得・設定します。
        /// </summary>
        public string DateTime
        {
            get { return this.Header.Substring(CnDateTimePos - 1, CnDateTimeLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnDateTimeLen, ' ');
                data.CopyTo(0, mHeaderChars, CnDateTimePos - 1, CnDateTimeLen);
            }
        }

        /// <summary>
        /// ユーザーコードを取得・設定します。
        /// </summary>
        public string UserID
        {
            get { return this.Header.Substring(CnUsercodePos - 1, CnUsercodeLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnUsercodeLen, ' ');
                data.CopyTo(0, mHeaderChars, CnUsercodePos - 1, CnUsercodeLen);
            }
        }

        /// <summary>
        /// パスワードを取得・設定します。
        /// </summary>
        public string Password
        {
            // Held as plain text in the header; PasswordMaskData overwrites this same slice with
            // asterisks in a raw string.
            get { return this.Header.Substring(CnPasswordPos - 1, CnPasswordLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnPasswordLen, ' ');
                data.CopyTo(0, mHeaderChars, CnPasswordPos - 1, CnPasswordLen);
            }
        }

        /// <summary>
        /// 入出力先を取得・設定します。
        /// </summary>
        public string Terminal
        {
            get { return this.Header.Substring(CnIOPathPos - 1, CnIOPathLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnIOPathLen, ' ');
                data.CopyTo(0, mHeaderChars, CnIOPathPos - 1, CnIOPathLen);
            }
        }

        /// <summary>
        /// メールアドレスを取得・設定します。
        /// </summary>
        public string MailAddress
        {
            get { return this.Header.Substring(CnMailAddressPos - 1, CnMailAddressLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnMailAddressLen, ' ');
                data.CopyTo(0, mHeaderChars, CnMailAddressPos - 1, CnMailAddressLen);
            }
        }

        /// <summary>
        /// 件名を取得・設定します。
        /// </summary>
        public string Subject
        {
            get { return this.Header.Substring(CnSubjectPos - 1, CnSubjectLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnSubjectLen, ' ');
                data.CopyTo(0, mHeaderChars, CnSubjectPos - 1, CnSubjectLen);
            }
        }

        /// <summary>
        /// RtpInfoを取得・設定します。
        /// </summary>
        public string RtpInfo
        {
            get { return this.Header.Substring(CnRtpInfoPos - 1, CnRtpInfoLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnRtpInfoLen, ' ');
                data.CopyTo(0, mHeaderChars, CnRtpInfoPos - 1, CnRtpInfoLen);
            }
        }

        /// <summary>
        /// ServerInfoを取得・設定します。
        /// </summary>
        public string ServerInfo
        {
            get { return this.Header.Substring(CnServerInfoPos - 1, CnServerInfoLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnServerInfoLen, ' ');
                data.CopyTo(0, mHeaderChars, CnServerInfoPos - 1, CnServerInfoLen);
            }
        }

        /// <summary>
        /// データ情報を取得・設定します。
        /// </summary>
        public string DataInfo
        {
            get { return this.Header.Substring(CnDataInfoPos - 1, CnDataInfoLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnDataInfoLen, ' ');
                data.CopyTo(0, mHeaderChars, CnDataInfoPos - 1, CnDataInfoLen);
            }
        }

        /// <summary>
        /// 分割番号を取得・設定します。
        /// </summary>
        public int Div
        {
            get
            {
                int ret = 0;
                try
                {
                    // A blank or non-numeric field gives 0; e.g. "012" parses to 12.
                    if (!int.TryParse(this.Header.Substring(CnDivPos - 1, CnDivLen).TrimEnd(), out ret))
                    {
                        ret = 0;
                    }
                }
                catch
                {
                }
                return ret;
            }
            set
            {
                // Written as zero-padded digits, e.g. 7 becomes "007". A number with more than
                // three digits keeps only its first three, because CopyTo copies just the field
                // width.
                string data = string.Format("{0}", value);
                data = data.PadLeft(CnDivLen, '0');
                data.CopyTo(0, mHeaderChars, CnDivPos - 1, CnDivLen);
            }
        }

        /// <summary>
        /// 終了フラグを取得・設定します。
        /// </summary>
        public bool EndFlg
        {
            // Only an uppercase "E" reads as true; any other character, lowercase "e" included,
            // reads as false.
            get { return (this.Header.Substring(CnEndFlgPos - 1, CnEndFlgLen) == "E"); }
            set
            {
                string data = " ";
                if (value)
                {
                    data = "E";
                }
                data.CopyTo(0, mHeaderChars, CnEndFlgPos - 1, CnEndFlgLen);
            }
        }

        /// <summary>
        /// データ種別を取得・設定します。
        /// </summary>
        public string DataKind
        {
            get { return this.Header.Substring(CnDataKindPos - 1, CnDataKindLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnDataKindLen, ' ');
                data.CopyTo(0, mHeaderChars, CnDataKindPos - 1, CnDataKindLen);
            }
        }

        /// <summary>
        /// 送信ガードを取得・設定します。
        /// </summary>
        public bool SendGuard
        {
            get
            {
                // Reading is looser than writing: any non-blank character counts as true, while
                // the setter only ever writes "*" or a space.
                string data = this.Header.Substring(CnSendGuardPos - 1, CnSendGuardLen).Trim();
                return !(string.IsNullOrEmpty(data));
            }
            set
            {
                string data = " ";
                if (value)
                {
                    data = "*";
                }
                data.CopyTo(0, mHeaderChars, CnSendGuardPos - 1, CnSendGuardLen);
            }
        }

        /// <summary>
        /// データ種別依存データを取得・設定します。
        /// </summary>
        public string InputInfo
        {
            get { return this.Header.Substring(CnInputInfoPos - 1, CnInputInfoLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnInputInfoLen, ' ');
                data.CopyTo(0, mHeaderChars, CnInputInfoPos - 1, CnInputInfoLen);
            }
        }

        /// <summary>
        /// 索引情報を取得・設定してます。
        /// </summary>
        public string IndexInfo
        {
            get { return this.Header.Substring(CnIndexInfoPos - 1, CnIndexInfoLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnIndexInfoLen, ' ');
                data.CopyTo(0, mHeaderChars, CnIndexInfoPos - 1, CnIndexInfoLen);
            }
        }

        /// <summary>
        /// 伝送パターンを取得・設定します
        /// </summary>
        public string Pattern
        {
            get { return this.Header.Substring(CnPatternPos - 1, CnPatternLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnPatternLen, ' ');
                data.CopyTo(0, mHeaderChars, CnPatternPos - 1, CnPatternLen);
            }
        }

        /// <summary>
        /// システム区分を取得・設定します
        /// </summary>
        public string SystemKind
        {
            get { return this.Header.Substring(CnSystemKindPos - 1, CnSystemKindLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnSystemKindLen, ' ');
                data.CopyTo(0, mHeaderChars, CnSystemKindPos - 1, CnSystemKindLen);
            }
        }


        /// <summary>
        /// 表示コードを取得・設定します
        /// </summary>
        public string DispCode
        {
            get { return this.Header.Substring(CnDispCodePos - 1, CnDispCodeLen).TrimEnd(); }
            set
            {
                string data = value.TrimEnd();
                data = data.PadRight(CnDispCodeLen, ' ');
                data.CopyTo(0, mHeaderChars, CnDispCodePos - 1, CnDispCodeLen);
            }
        }

        /// <summary>
        /// データ長を取得・設定します。
        /// </summary>
        public int Length
        {
            get
            {
                int ret = 0;
                // Reads the same header slice through DataString. A blank field, as in a freshly
                // built header, gives 0, and so does text that is not a number.
                string val = this.DataString.Substring(CnLengthPos - 1, CnLengthLen).TrimEnd();

                if (!string.IsNullOrEmpty(val) && !int.TryParse(val, out ret))
                {
                    ret = 0;
                }
                return ret;
            }
            set
            {
                string data = string.Format("{0}", value);
                // A value wider than six digits is replaced by zero rather than cut, e.g. 1234567
                // is written as "000000", while 405 becomes "000405".
                if (data.Length > CnLengthLen)
                {
                    data = "0";
                }
                data = data.PadLeft(CnLengthLen, '0');
                data.CopyTo(0, mHeaderChars, CnLengthPos - 1, CnLengthLen);
            }
        }

        /// <summary>
        /// NACCSからの返却コード部分を返します
        /// </summary>
        public string GetReturnCode
        {
            // Needs a body of at least five characters; an empty or shorter body makes Substring
            // throw ArgumentOutOfRangeException.
            get { return Body.Substring(0, CnReturnCodeLen); }
        }

        /// <summary>
        /// 受信データがログオンOKメッセージかを返します。
        /// </summary>
        /// <param name="data">チェックする受信データ</param>
        /// <returns>受信データがログオンOKメッセージならtrue</returns>
        public static bool IsLogon(string data)
        {
            // Only text shorter than a full header qualifies, so a 400-character or longer message
            // never counts even if it contains the phrase. ToUpper makes the match
            // case-insensitive, e.g. "logon ok" matches. A null argument throws.
            if (data.Length < CnHeaderLen &&
                !(data.ToUpper().IndexOf("LOGON OK") < 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 受信データが異常の可能性ありアラート情報メールかを返します。
        /// </summary>
        /// <param name="data">チェックする受信データ</param>
        /// <returns>受信データが異常の可能性ありアラート情報メールならtrue</returns>
        public static bool IsHighSecurityAlert(string data)
        {
            // Same rule as IsLogon: the text must be shorter than a header and contain the phrase
            // in any letter case.
            if (data.Length < CnHeaderLen &&
                !(data.ToUpper().IndexOf("HIGH SECURITY ALERT") < 0))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// 指定されたデータ内のパスワードをマスクします。
        /// </summary>
        /// <param name="data">マスク用に使用する受信データ</param>
        /// <returns>マスクした文字列</returns>
        public static string PasswordMaskData(string data)
        {
            // Strings are immutable, so the caller's text is left as it is and a masked copy is
            // built from its characters.
            string ret = data;

            // Masking happens only when the text runs past 46 characters, which guarantees the
            // password slice at indices 37 to 44 exists; shorter text is returned unchanged. The
            // eight asterisks replace whatever the slice held, blanks included.
            if (ret.Length > CnIOPathPos)
            {
                char[] arrData = ret.ToCharArray();

                string maskData = "";
                maskData = maskData.PadRight(8, '*');
                maskData.CopyTo(0, arrData, CnPasswordPos - 1, CnPasswordLen);

                ret = new string(arrData);
            }

            return ret;
        }
    }
}
