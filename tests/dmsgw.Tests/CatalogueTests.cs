/*
 * Checks that each error status and each ident/assort lookup the tests list gives a result item
 * whose code has a message in the message catalogue, and that the message has the right number of
 * placeholders for its callers. The Statuses table drives the main loop, and AssertFormats checks
 * one item. The test also fixes which exception names give the codes E104 and E106.
 */
using System.Linq;
using System.Text.RegularExpressions;
using dmsgw.Resource;
using Xunit;

namespace dmsgw.Tests
{
    public class CatalogueTests
    {
        /// <summary>number of args each status's callers pass (-1: the callers pass null, the message is shown as is)</summary>
        private static readonly (DmsgwResult.ErrorStatus status, int args)[] Statuses =
        {
            (DmsgwResult.ErrorStatus.AppConfig, 0), (DmsgwResult.ErrorStatus.Already, 0), (DmsgwResult.ErrorStatus.HandleException, 1),
            (DmsgwResult.ErrorStatus.Restore, 1), (DmsgwResult.ErrorStatus.UserConfig, 0), (DmsgwResult.ErrorStatus.LogonUser, 0),
            (DmsgwResult.ErrorStatus.InputEmpty, 1), (DmsgwResult.ErrorStatus.InputError, 2), (DmsgwResult.ErrorStatus.FileExists, 1),
            (DmsgwResult.ErrorStatus.FolderExists, 1), (DmsgwResult.ErrorStatus.ClientCert, 0), (DmsgwResult.ErrorStatus.Proxy, 0),
            (DmsgwResult.ErrorStatus.PdfApplication, 0), (DmsgwResult.ErrorStatus.QrSelect, 0), (DmsgwResult.ErrorStatus.QrExtract, 1),
            (DmsgwResult.ErrorStatus.StartCheck, 0), (DmsgwResult.ErrorStatus.FormClosing, 0), (DmsgwResult.ErrorStatus.NotInfo, 0),
            (DmsgwResult.ErrorStatus.CheckDiff, 0), (DmsgwResult.ErrorStatus.InfoAcquisition, 1), (DmsgwResult.ErrorStatus.SplitError, 1),
            (DmsgwResult.ErrorStatus.QRReader, 2), (DmsgwResult.ErrorStatus.HouseNumber, -1), (DmsgwResult.ErrorStatus.FileExcluded, -1),
            (DmsgwResult.ErrorStatus.FilesCountLimit, -1), (DmsgwResult.ErrorStatus.FileSizeLimit, -1), (DmsgwResult.ErrorStatus.FileNameFormat, -1),
            (DmsgwResult.ErrorStatus.FileNameSize, -1), (DmsgwResult.ErrorStatus.FileIo, 2), (DmsgwResult.ErrorStatus.IllegalData, 0),
        };

        /// <summary>
        /// Only distinct placeholder indices are counted, so "{0} of {0}" counts as one. For
        /// example, "{0} in {1}" gives 2 and passes only with args 2. An args of -1 requires no
        /// placeholders at all.
        /// </summary>
        private static void AssertFormats(DmsgwResultItem item, int args)
        {
            Assert.NotNull(item);
            DmsgwMessageItem message = DmsgwMessage.CreateInstance().GetMessage(item.ErrorCode);
            Assert.True(message != null, item.ErrorCode + " has no message");
            // Only digit-only brace groups are matched, so text such as "{a}" is not counted as a
            // placeholder.
            int placeholders = Regex.Matches(message.Message, @"\{(\d+)\}").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().Count();
            Assert.True(placeholders == (args < 0 ? 0 : args), item.ErrorCode + ": " + message.Message);
            // The message is then formatted with the numbers 0 to args-1 as arguments, or with
            // null for -1. Any exception this throws fails the test.
            DmsgwMessage.CreateInstance().MessageFormat(message.Message, args < 0 ? null : Enumerable.Range(0, args).Cast<object>().ToArray());
        }

        [Fact]
        public void EveryStatusTheCodeAsksForHasAMessageThatFormatsWithItsCallersArgs()
        {
            Assert.NotNull(TestEnv.Root);
            DmsgwResult result = DmsgwResult.CreateInstance();
            foreach (var (status, args) in Statuses)
            {
                AssertFormats(result.GetResult(status), args);
            }
            // Both of these UPLOAD statuses are expected to give a message with no placeholders,
            // shown as is.
            AssertFormats(result.GetResult(DmsgwResult.Idents.UPLOAD, DmsgwResult.ErrorStatus.HighSecurityAlert), -1);
            AssertFormats(result.GetResult(DmsgwResult.Idents.UPLOAD, DmsgwResult.ErrorStatus.IllegalData), -1);
            foreach (var ident in new[] { DmsgwResult.Idents.LOGON, DmsgwResult.Idents.UPLOAD })
            {
                // For both LOGON and UPLOAD, an unknown DATA code and an empty EXCEPTION name must
                // each still give a message with exactly one placeholder.
                AssertFormats(result.GetResult(ident, DmsgwResult.Assorts.DATA, "X9999"), 1);
                AssertFormats(result.GetResult(ident, DmsgwResult.Assorts.EXCEPTION, string.Empty), 1);
            }
            // DocumentUploader.isRetry retries exactly the network failures (E104) and time-outs (E106)
            Assert.Equal("E104", result.GetResult(DmsgwResult.Idents.UPLOAD, DmsgwResult.Assorts.EXCEPTION, "ConnectFailure").ErrorCode);
            // The exception name Timeout must map to E106, the time-out code.
            Assert.Equal("E106", result.GetResult(DmsgwResult.Idents.UPLOAD, DmsgwResult.Assorts.EXCEPTION, "Timeout").ErrorCode);
            // A program error must not get the network-failure code, so it is not retried as one.
            Assert.NotEqual("E104", result.GetResult(DmsgwResult.Idents.UPLOAD, DmsgwResult.Assorts.EXCEPTION, "ProgramError").ErrorCode);
        }
    }
}
