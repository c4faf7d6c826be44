/*
 * Drives the error list control inside a real WinForms form that is shown on screen. It checks
 * that rows stay within the configured line limit and that each row's error XML file is deleted
 * with it. It also checks that the list is saved and reloaded, and that selected rows are deleted.
 * Notice writes an error file and builds the matching notice. Show hosts a new control. Console
 * gives the folder that holds both the console file and the error files. A last test checks how
 * entries are named in export zips.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using dmsgw.Config;
using dmsgw.Curator;
using dmsgw.Forms;
using dmsgw.Resource;
using dmsgw.Utils;
using Xunit;

namespace dmsgw.Tests
{
    public class ErrorListTests
    {
        /// <summary>
        /// Reads TestEnv.Root first, then creates the console file's folder and returns its full
        /// path. Inside this class the name hides System.Console.
        /// </summary>
        private static string Console
        {
            get
            {
                Assert.NotNull(TestEnv.Root);
                return Directory.CreateDirectory(Path.GetDirectoryName(PathConfig.CreateInstance().ConsoleFile)).FullName;
            }
        }

        /// <summary>the error list as the main window holds it, shown so that the grid binds</summary>
        private static ErrorDataGridControl Show(Form form)
        {
            var control = new ErrorDataGridControl();
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return control;
        }

        private static NoticeHandler Notice(int n)
        {
            // Each notice has its own error file in the console folder. The row's time uses "0" +
            // n as the day of the month, so n must be 1 to 9, and a higher n is newer.
            string file = "ERROR_test" + n + ".xml";
            ErrorInfo.Save(Path.Combine(Console, file), new ErrorInfo { ErrorCode = "E303" });
            return new NoticeHandler { ErrorDateTime = "2026/12/0" + n + " 10:00:00", ErrorCode = "E303", ErrorMessage = "m" + n, ErrorFile = file };
        }

        [Fact]
        public void RowsAreKeptWithinTheLimitSavedLoadedAndDeleted()
        {
            // the console folder exists once the program has written any error
            Assert.True(Directory.Exists(Console));
            var config = ApplicationConfig.CreateInstance();
            // The list keeps two rows here. The finally block puts the limit back to 1000.
            config.ConsoleLine = 2;
            try
            {
                using (var form = new Form())
                {
                    var control = Show(form);
                    // Clears any rows and files left from an earlier run before counting.
                    control.DeleteAllRows();
                    foreach (int n in new[] { 1, 2, 3 }) control.AddData(Notice(n));
                    // Three notices went in with a limit of two, so two rows remain.
                    Assert.Equal(2, control.RowsCount);
                    // the oldest row went, and its error file with it
                    Assert.False(File.Exists(Path.Combine(Console, "ERROR_test1.xml")));
                }
                using (var form = new Form())
                {
                    // A fresh control in a new form must get its rows from the saved console
                    // through LoadConsole, not from memory.
                    var control = Show(form);
                    control.LoadConsole();
                    Assert.Equal(2, control.RowsCount);
                    // newest first; the user selects the second row
                    Assert.Equal(new[] { Path.Combine(Console, "ERROR_test3.xml") }, control.SelectedErrorFiles);
                    // The grid is the private field dgvErrorInfo, read by reflection. Renaming
                    // that field breaks this test.
                    var grid = (DataGridView)typeof(ErrorDataGridControl).GetField("dgvErrorInfo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                    // Rows run newest first, so row 1 is test2 and row 0 is test3.
                    grid.CurrentCell = grid.Rows[1].Cells[0];
                    control.DeleteSelectedRows();
                    Assert.Equal(1, control.RowsCount);
                    Assert.False(File.Exists(Path.Combine(Console, "ERROR_test2.xml")));
                    // the deleted row is gone from the saved console as well
                    control.LoadConsole();
                    Assert.Equal(new[] { Path.Combine(Console, "ERROR_test3.xml") }, control.SelectedErrorFiles);
                    control.DeleteAllRows();
                    Assert.Equal(0, control.RowsCount);
                    // No .xml file of any name may remain in the folder afterwards.
                    Assert.Empty(Directory.GetFiles(Console, "*.xml"));
                }
            }
            finally { config.ConsoleLine = 1000; }
        }

        [Fact]
        public void ExportZipEntriesAreNamedRelativeToTheirFolder()
        {
            Assert.NotNull(TestEnv.Root);
            string folder = Path.Combine(TestEnv.Root, "zipsource");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "a.xml"), "a");
            File.WriteAllText(Path.Combine(folder, "sub", "dmsgw_20261201.log"), "b");
            string zip = Path.Combine(TestEnv.Root, "export", "test.zip");

            // The export folder does not exist yet, so Create is expected to make it. A file in a
            // subfolder keeps its relative path, with a forward slash.
            ZipUtil.Create(zip, folder, Path.Combine(folder, "a.xml"), Path.Combine(folder, "sub", "dmsgw_20261201.log"));

            using (ZipArchive archive = ZipFile.OpenRead(zip))
                Assert.Equal(new[] { "a.xml", "sub/dmsgw_20261201.log" }, archive.Entries.Select(e => e.FullName));
        }
    }
}
