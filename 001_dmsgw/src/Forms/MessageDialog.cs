/*
 * Shows a modal message box for a message code. It looks up the code's item in DmsgwMessage,
 * chooses the icon from the first letter of the item's own code, takes the caption from that icon,
 * and fills the item's text with the arguments. The upper-cased requested code is put on the first
 * line of the shown text. The OK-only overload passes through to the general one, and any
 * exception is shown in an error box instead.
 */
using System;
using System.Windows.Forms;

using dmsgw.Resource;

namespace dmsgw.Forms
{
    public class MessageDialog
    {
        /// <summary>
        /// メッセージボックスを表示する。ボタンは OK
        /// </summary>
        /// <param name="owner">親フォーム。nullでも可。</param>
        /// <param name="code">メッセージコード</param>
        /// <param name="args">メッセージパラメータ</param>
        /// <returns>ユーザーのアクション</returns>
        public static DialogResult Show(Form owner, string code, params object[] args)
        {
            return Show(owner, MessageBoxButtons.OK, code, args);
        }

        /// <summary>
        /// メッセージボックスを表示する。
        /// </summary>
        /// <param name="owner">親フォーム。nullでも可。</param>
        /// <param name="button">ボタン</param>
        /// <param name="code">メッセージコード</param>
        /// <param name="args">メッセージパラメータ</param>
        /// <returns>ユーザーのアクション</returns>
        public static DialogResult Show(Form owner, MessageBoxButtons button, string code, params object[] args)
        {
            DialogResult result = DialogResult.None;

            try
            {
                // An exception thrown by the lookup, the formatting or the display below falls to
                // the catch block.
                DmsgwMessage mg = DmsgwMessage.CreateInstance();
                DmsgwMessageItem dmi = mg.GetMessage(code);

                // The icon follows the stored item's Code, while the header uses the code passed
                // in; for example, passing "w001" shows "W001" as the first line.
                MessageBoxIcon icon = GetIcon(dmi.Code);
                string caption = GetCaption(icon);
                string message = mg.MessageFormat(dmi.Message, args);
                string newmessage = string.Format("{0}\r\n{1}", code.ToUpper(), message);

                if (owner == null)
                {
                    result = MessageBox.Show(newmessage, caption, button, icon);
                }
                else
                {
                    // Raising the owner to topmost keeps the modal box and its owner above other
                    // applications' windows while the user answers; it is restored afterwards.
                    bool topMost = owner.TopMost;
                    owner.TopMost = true;
                    result = MessageBox.Show(newmessage, caption, button, icon);
                    owner.TopMost = topMost;
                }
            }
            catch (Exception ex)
            {
                // Whatever buttons were asked for, the error box offers only OK, and its answer
                // becomes the caller's result.
                result = MessageBox.Show(ex.Message, "エラー",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
            }
            

            return result;
        }

        private static MessageBoxIcon GetIcon(string code)
        {
            // Only the first letter counts, and case is ignored, so "e123" gives Hand; an empty or
            // unrecognised code falls through to Asterisk.
            if (code.StartsWith("E", StringComparison.InvariantCultureIgnoreCase))
            {
                return MessageBoxIcon.Hand;
            }
            else if (code.StartsWith("Q", StringComparison.InvariantCultureIgnoreCase))
            {
                return MessageBoxIcon.Question;
            }
            else if (code.StartsWith("W", StringComparison.InvariantCultureIgnoreCase))
            {
                return MessageBoxIcon.Exclamation;
            }
            else
            {
                return MessageBoxIcon.Asterisk;
            }
        }

        private static string GetCaption(MessageBoxIcon icon)
        {
            // The caption is tied to the icon, so the E, Q and W prefixes and all other codes each
            // get a matching title.
            if (icon == MessageBoxIcon.Hand)
            {
                return "エラー";
            }
            else if (icon == MessageBoxIcon.Question)
            {
                return "確認";
            }
            else if (icon == MessageBoxIcon.Exclamation)
            {
                return "警告";
            }
            else
            {
                return "情報";
            }
        }
    }
}
