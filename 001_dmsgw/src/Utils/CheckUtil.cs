/*
 * Static input validators that return true when a value passes and false otherwise. The text
 * checks keep one order: a mandatory test on the trimmed value, then a per-character test, then a
 * length limit, so a bad character is reported before an over-long value. The file-name checks
 * classify characters through ISO-2022-JP, Shift_JIS and EUC-JP encodings rather than char ranges.
 * Passing null to AsciiCheck, AlphanumericCheck or HouseNumberCheck throws.
 */
using System;
using System.IO;
using System.Text;

namespace dmsgw.Utils
{
    public class CheckUtil
    {
        /// <summary>
        /// Maximum length HouseNumberCheck accepts, counted in chars rather than bytes.
        /// </summary>
        private const int HouseNumberLength = 20;

        /// <summary>
        /// ASCII範囲の文字列判定
        /// </summary>
        /// <param name="value">判定対象の文字列</param>
        /// <param name="length">文字列の最大値</param>
        /// <param name="mandatory">必須チェック</param>
        /// <returns>判定結果 TRUE 正常 FALSE エラー</returns>
        public static bool AsciiCheck(string value, int length, bool mandatory)
        {
            // Symbols allowed besides ASCII letters and digits; space, tilde, backquote, braces
            // and pipe are absent, so "AB 1" fails at the space.
            string alpha = @"!""#%&'()*+,-./?<=>:;@";
            string symbol = @"$[]^_\";

            // Whitespace-only input fails only when mandatory; an empty optional value passes
            // because the loop below does not run.
            if (mandatory && (value.Trim().Length == 0))
            {
                return false;
            }

            for (int i = 0; i < value.Length; i++)
            {
                // A character passes if it is a listed symbol or an ASCII letter or digit;
                // anything else, full-width characters included, returns false at once.
                if ((alpha + symbol).LastIndexOf(value[i]) < 0)
                {
                    if (!(('A' <= value[i] && value[i] <= 'Z') ||
                          ('a' <= value[i] && value[i] <= 'z') ||
                          ('0' <= value[i] && value[i] <= '9')))
                    {
                        // 半角英数は許容、記号（alpha＋symbol）以外の文字
                        return false;
                    }
                }
            }

            // With length 4, "AB-1" passes and "AB-12" fails here.
            if (value.Length > length)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 半角英数字チェック
        /// </summary>
        /// <param name="value">判定対象の文字列</param>
        /// <param name="length">文字列の最大値</param>
        /// <param name="mandatory">必須チェック</param>
        /// <returns>判定結果 TRUE 正常 FALSE エラー</returns>
        public static bool AlphanumericCheck(string value, int length, bool mandatory)
        {
            if (mandatory && (value.Trim().Length == 0))
            {
                return false;
            }

            for (int i = 0; i < value.Length; i++)
            {
                // Only ASCII letters and digits pass, so "A-1" fails at the hyphen although
                // AsciiCheck accepts it.
                if (!(('A' <= value[i] && value[i] <= 'Z') ||
                     ('a' <= value[i] && value[i] <= 'z') ||
                     ('0' <= value[i] && value[i] <= '9')))
                {
                    // 半角英数以外の文字
                    return false;
                }
            }
            if (value.Length > length)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 数値チェック
        /// </summary>
        /// <param name="value">判定対象の文字列</param>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <returns>判定結果 TRUE 正常 FALSE エラー</returns>
        public static bool NumCheck(string value, int min, int max, bool mandatory)
        {
            if (mandatory && (value.Trim().Length == 0))
            {
                return false;
            }

            int ivalue = 0;
            // TryParse uses the current culture and accepts a sign and surrounding spaces; an
            // empty string fails here, so it is rejected even when not mandatory, as are values
            // beyond the int range.
            if (!(int.TryParse(value, out ivalue)))
            {
                return false;
            }
            // Both bounds are inclusive: with min 1 and max 10, "10" passes and "11" fails.
            if (ivalue < min || ivalue > max)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 日付逆転（開始＝終了）チェック
        /// </summary>
        /// <param name="from">開始時刻</param>
        /// <param name="to">終了時刻</param>
        /// <returns></returns>
        public static bool DateInversionCheck(string from, string to, bool mandatory)
        {
            // A time-only string such as "9:00" gets today's date, so two times compare on the
            // same day.
            DateTime startTime;
            if (!DateTime.TryParse(from, out startTime))
            {
                return false;
            }
            DateTime endTime;
            // "24:00" is read as "0:00" of the same day, so "0:00" to "24:00" counts as equal and
            // fails.
            if (to == "24:00")
            {
                if (!DateTime.TryParse("0:00", out endTime))
                {
                    return false;
                }
            }
            else
            {
                if (!DateTime.TryParse(to, out endTime))
                {
                    return false;
                }
            }

            // Only equality is rejected; a start later than the end, such as 22:00 to 6:00,
            // passes.
            if (startTime == endTime)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// ファイル名形式チェック
        /// ‐使用制限外文字チェック 
        ///  ‐SHIFT_JIS(CP932)に準拠(IBM拡張および NEC 選定IBM漢字の文字は使用不可)
        /// ‐2バイト文字チェック 
        ///  ‐SHIFT_JIS第一・第二水準文字、NEC特殊文字、NEC選定IBM漢字、IBM拡張漢字に準拠
        /// ‐半角文字チェック 
        ///  ‐半角英数及び、「‐」「_」のみ
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns></returns>
        public static bool FileNameFormat(string fileName)
        {
            // 例外が発生するように、例外フォールバックを定義
            EncoderExceptionFallback exEnc = new EncoderExceptionFallback();
            // With the exception fallback, GetBytes throws for any character ISO-2022-JP cannot
            // encode, and the catch turns that into false.
            Encoding enc = Encoding.GetEncoding(
                "iso-2022-jp",
                exEnc,
                DecoderFallback.ReplacementFallback);

            // 使用制限外文字チェック
            try
            {
                enc.GetBytes(fileName);
            }
            catch
            {
                return false;
            }

            // '拡張子は除外してチェック
            string checkFileName = Path.GetFileNameWithoutExtension(fileName);
            Encoding shiftjis = Encoding.GetEncoding("Shift_JIS");

            // ファイル名を1文字づつチェック
            foreach (var c in checkFileName.ToCharArray())
            {
                // Shift_jisでは1バイトは半角文字
                if (shiftjis.GetByteCount(c.ToString()) == 1)
                {
                    // 半角文字チェック
                    if (!System.Text.RegularExpressions.Regex.Match(c.ToString(), "^[a-zA-Z0-9-_]+$").Success)
                    {
                        // One-byte characters must be ASCII letters, digits, hyphen or underscore,
                        // so half-width katakana, spaces and inner dots (as in "a.b" from
                        // "a.b.txt") fail.
                        return false;
                    }
                }
                else
                {
                    // euc-jpのバイト数が1バイトで"?"の場合はエラー
                    byte[] eucJp = Encoding.GetEncoding("euc-jp").GetBytes(c.ToString());
                    // A multi-byte character that EUC-JP turns into a lone '?' has no EUC-JP form
                    // and is rejected.
                    if (eucJp.Length == 1 && eucJp[0] == '?' && c != '?')
                    {
                        // Shift_jisで対象外
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// ファイル名、フォルダ名の長さチェック
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="length">文字列の最大値</param>
        /// <returns></returns>
        public static bool FileNameSize(string fileName, int length)
        {
            // Full-width characters count two bytes each: "報告.txt" is 8 bytes.
            return (Encoding.GetEncoding("Shift_JIS").GetByteCount(fileName) <= length);
        }

        /// <summary>
        /// 番地文字列チェック
        /// </summary>
        /// <param name="value">チェック対象文字列</param>
        /// <returns></returns>
        public static bool HouseNumberCheck(string value)
        {
            // Each character must be an ASCII letter, digit or hyphen; an empty string passes.
            foreach (var c in value.ToCharArray())
            {
                // 半角文字チェック
                if (!System.Text.RegularExpressions.Regex.Match(c.ToString(), "^[a-zA-Z0-9-]+$").Success)
                {
                    return false;
                }
            }
            if (value.Length > HouseNumberLength)
            {
                return false;
            }
            return true;
        }
    }
}
