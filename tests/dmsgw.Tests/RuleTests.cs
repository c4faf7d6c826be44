/*
 * Checks NaccsData's fixed-offset layout, length field and reply parsing, and a sample of
 * CheckUtil's validation rules, each against literal values.
 */
using dmsgw.Transfer;
using dmsgw.Utils;
using Xunit;

namespace dmsgw.Tests
{
    public class RuleTests
    {
        [Fact]
        public void NaccsDataLaysOutTheHeaderAndReadsAReply()
        {
            var data = new NaccsData { Jobcode = "DMS01", UserID = "USER0001", Password = "PASS01", Terminal = "TERM01", Div = 7, EndFlg = true };
            data.Body = "日本";
            data.RevisionLength();
            string text = data.DataString;
            Assert.Equal("DMS01", text.Substring(3, 5));
            // The 6-character password is space-padded to 8 before the terminal name.
            Assert.Equal("USER0001PASS01  TERM01", text.Substring(29, 22));
            // Div 7 is written as three digits, followed by E for EndFlg.
            Assert.Equal("007E", text.Substring(245, 4));
            // 406 = 392 header characters + "000406\r\n" (8) + 4 for the two body characters + 2
            // for the final CRLF, so each of those characters counts as two.
            Assert.Equal(406, data.Length);
            Assert.Equal("000406\r\n日本\r\n", text.Substring(392));
            Assert.Equal("USER0001********TERM01", NaccsData.PasswordMaskData(text).Substring(29, 22));
            data.Length = 1234567;
            // A value too long for the six-digit length field is stored as 0.
            Assert.Equal(0, data.Length);

            // The return code is read from offset 400 up to the newline.
            var reply = new NaccsData { DataString = text.Substring(0, 400) + "A0001\nrest" };
            Assert.Equal("A0001", reply.GetReturnCode);
            Assert.Equal("DMS01", reply.Jobcode);
            Assert.True(NaccsData.IsLogon("logon ok"));
            Assert.False(NaccsData.IsLogon(text.Substring(0, 400) + "LOGON OK"));
            Assert.True(NaccsData.IsHighSecurityAlert("HIGH SECURITY ALERT"));
        }

        [Fact]
        public void CheckUtilRules()
        {
            // 20 characters pass and 21 fail, so the length limit lies between them.
            Assert.True(CheckUtil.HouseNumberCheck("AB-12345678901234567"));
            Assert.False(CheckUtil.HouseNumberCheck("AB-123456789012345678"));
            Assert.False(CheckUtil.HouseNumberCheck("A_1"));
            Assert.True(CheckUtil.FileNameFormat("書類_A-1.pdf"));
            Assert.False(CheckUtil.FileNameFormat("a.b.txt"));
            Assert.False(CheckUtil.FileNameFormat("a b.txt"));
            // Each kana counts as two, so あいう.txt measures 10.
            Assert.True(CheckUtil.FileNameSize("あいう.txt", 10));
            Assert.False(CheckUtil.FileNameSize("あいう.txt", 9));
            Assert.True(CheckUtil.AlphanumericCheck("USER0001", 8, true));
            Assert.False(CheckUtil.AlphanumericCheck("USER-001", 8, true));
            Assert.False(CheckUtil.AlphanumericCheck(" ", 8, true));
            Assert.True(CheckUtil.AsciiCheck("key#1$", 16, true));
            Assert.False(CheckUtil.AsciiCheck("key 1", 16, true));
            Assert.True(CheckUtil.NumCheck("1440", 1, 1440, true));
            Assert.False(CheckUtil.NumCheck("0", 1, 1440, true));
            // Only a window whose end is earlier than its start, as in 22:00 to 6:00, is reported.
            Assert.False(CheckUtil.DateInversionCheck("0:00", "24:00", true));
            Assert.True(CheckUtil.DateInversionCheck("22:00", "6:00", true));
        }
    }
}
