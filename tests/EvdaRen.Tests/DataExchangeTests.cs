/*
 * Tests the plug-in's error log, text-file, registry, ping, xcopy, net use and DataTable helpers,
 * each with one good input and one failure the helper checks for. Each test works in a fresh
 * folder under a temporary root. WithLog points ErrorLog at a temporary file for the length of an
 * action, then restores it. ClosingMessageBoxes closes and counts modal windows an action opens,
 * so tests do not block on a message box.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using EvdaRen.DataExchange;
using EvdaRen.SysFunction;
using Microsoft.Win32;
using Xunit;

namespace EvdaRen.Tests
{
    /// <summary>
    /// EvdaRen.DataExchange与DataTableTo（数据交换工具）：每个工具一次正确输入、一次其代码检查的错误
    /// </summary>
    public class DataExchangeTests
    {
        /// <summary>
        /// Root under the system temporary folder; every NewDir folder is made inside it.
        /// </summary>
        static readonly string Root = Path.Combine(Path.GetTempPath(), "EvdaRen.Tests");

        /// <summary>上次运行留下的临时目录先删除</summary>
        static DataExchangeTests()
        {
            // The static constructor runs once, before the class is first used. Folders from an
            // earlier run are deleted, while this run's folders stay until the next run.
            if (Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
        }

        /// <summary>测试用的临时目录（每次新建）</summary>
        static string NewDir()
        {
            // A GUID in "N" format is 32 hex digits without hyphens, giving each call its own
            // folder.
            string dir = Path.Combine(Root, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>在临时日志文件上运行，结束后恢复插件的日志路径</summary>
        static string WithLog(Action act)
        {
            // The plug-in's current log path is kept so it can be restored afterwards.
            string old = ErrorLog.FilePath, log = Path.Combine(NewDir(), "ErrorLog.txt");
            ErrorLog.FilePath = log;
            try
            {
                act();
                // The log is read before the finally block restores the path, so it is the
                // temporary log that is returned.
                return ErrorLog.ReadErrorLog();
            }
            finally
            {
                // Restored even when the action throws, so later tests do not write into a deleted
                // folder.
                ErrorLog.FilePath = old;
            }
        }

        /// <summary>运行动作，期间弹出的模态窗体（消息框、对话框）被关闭，返回弹出的个数</summary>
        internal static int ClosingMessageBoxes(Action act)
        {
            int shown = 0;
            // A WinForms timer ticks only while a message loop runs on this thread, such as the
            // loop a message box or ShowDialog runs, so ticks can close the window while act is
            // blocked in it.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // OpenForms is copied with ToList because closing a form changes that
                    // collection during the loop.
                    foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                    {
                        // Only modal windows are counted and closed; the error form and other
                        // modeless windows stay open.
                        if (f.Modal)
                        {
                            shown++;
                            f.Close();
                        }
                    }
                };
                timer.Start();
                // The action runs on the calling thread; the timer is disposed, and so stopped,
                // when the using block ends.
                act();
            }
            return shown;
        }

        [Fact]
        public void File_helpers_read_the_registry_and_handle_what_is_missing()
        {
            string dir = NewDir();
            // error log: nothing to read or clear before the first entry
            Assert.Equal("", WithLog(() => Assert.False(ErrorLog.ClearErrorLog())));
            // text file: null while missing
            Assert.Null(new TxtFileHelper(Path.Combine(dir, "项目.txt")).ReadTXT());
            // registry (Mono keeps its own): a value read; a missing value is null, a missing key also shows a message
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\EvdaRen.Tests"))
            {
                key.SetValue("InstallPath", dir);
            }
            try
            {
                Assert.Equal(dir, RegeditOperate.GetValueData(@"Software\EvdaRen.Tests", "InstallPath"));
                Assert.Null(RegeditOperate.GetValueData(@"Software\EvdaRen.Tests", "无此值"));
                // Starts non-null, so the Null assertion below shows that the call assigned null.
                object value = "";
                Assert.Equal(1, ClosingMessageBoxes(() => value = RegeditOperate.GetValueData(@"Software\EvdaRen.Tests\无此键", "InstallPath")));
                Assert.Null(value);
            }
            finally
            {
                // Removes the test key even when an assertion fails.
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\EvdaRen.Tests");
            }
        }

        [Fact]
        public void Process_helpers_reach_localhost_copy_files_and_report_unknown_hosts_and_missing_files()
        {
            Assert.True(NetWorkHelper.PingIpOrDomainName("localhost"));
            // no host: the exception is caught (Mono pings this machine for "", and a name to look up would leave localhost)
            Assert.False(NetWorkHelper.PingIpOrDomainName(null));
            // xcopy (stubs/bin/xcopy.exe): the file copied into a new folder; a missing file gives false, the folder is still made
            string dir = NewDir(), file = Path.Combine(dir, "总图.dxf");
            File.WriteAllText(file, "0\nEOF\n");
            var copy = new XCopyHelper();
            // XCopy creates the 备份 folder and copies the file into it with the same content.
            Assert.True(copy.XCopy(file, Path.Combine(dir, "备份")));
            Assert.Equal("0\nEOF\n", File.ReadAllText(Path.Combine(dir, "备份", "总图.dxf")));
            Assert.False(copy.XCopy(Path.Combine(dir, "无此图.dxf"), Path.Combine(dir, "备份2")));
            Assert.True(Directory.Exists(Path.Combine(dir, "备份2")));
            Directory.CreateDirectory(Path.Combine(dir, "备份3", "总图.dxf"));   // xcopy fails (exit 4): a folder holds the file's name
            Assert.False(copy.XCopy(file, Path.Combine(dir, "备份3")));
            // net use (stubs/bin/net.exe): an unknown host writes net's error into the log, success leaves it empty
            string log = WithLog(() =>
            {
                Assert.False(FileServerConn.Connect("nohost.invalid", "user", "pass"));
                Assert.False(FileServerConn.DisConnect("nohost.invalid"));
            });
            // net's own message follows the plug-in's prefix in each log entry, one entry for
            // connecting and one for disconnecting.
            Assert.Contains("连接远程服务器发生错误！错误详情：System error 53 has occurred.", log);
            Assert.Contains("释放服务器的远程连接发生错误！错误详情：System error 53 has occurred.", log);
            // localhost resolves on this machine
            Assert.Equal("", WithLog(() =>
            {
                Assert.True(FileServerConn.Connect("localhost", "user", "pass"));
                Assert.True(FileServerConn.DisConnect("localhost"));
            }));
        }

        [Fact]
        public void ErrorLog_appends_dated_entries_between_separators_and_clears_only_a_log_past_1110000_bytes()
        {
            // Each entry is framed by a line of 98 '=' characters.
            string sep = new string('=', 98);
            string log = WithLog(() =>
            {
                ErrorLog.Message = "甲";
                Assert.True(ErrorLog.WriteMessageToLog());
                ErrorLog.Message = "乙";
                ErrorLog.WriteMessageToLog();
                Assert.True(ErrorLog.ClearErrorLog());   // a small log is kept
            });
            // The log ends with a newline, so the split leaves a final empty element.
            string[] lines = log.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // Each entry is four lines: separator, message, time and separator. Indices 2 and 6
            // are the time lines, which vary, so they are dropped here and checked only by prefix
            // below.
            Assert.Equal(new[] { sep, "错误信息：甲", sep, sep, "错误信息：乙", sep, "" }, lines.Where((l, i) => i % 4 != 2));
            Assert.StartsWith("时间：", lines[2]);
            Assert.StartsWith("时间：", lines[6]);
            Assert.Equal("", WithLog(() =>
            {
                // 1110001 ASCII characters are written as 1110001 bytes, one past the size limit,
                // so the log is cleared and reads back empty.
                File.WriteAllText(ErrorLog.FilePath, new string('x', 1110001));
                Assert.True(ErrorLog.ClearErrorLog());
            }));
        }

        [Fact]
        public void TxtFileHelper_appends_lines_reads_an_empty_file_as_no_lines_and_needs_the_folder()
        {
            string dir = NewDir();
            var txt = new TxtFileHelper(Path.Combine(dir, "a.txt"));
            txt.WriteTXT("甲");
            // Each WriteTXT appends one line to the file.
            txt.WriteTXT("乙");
            Assert.Equal(new[] { "甲", "乙" }, txt.ReadTXT());
            File.WriteAllText(Path.Combine(dir, "空.txt"), "");
            // An empty file gives an empty array, whereas a missing file gives null in the first
            // test.
            Assert.Empty(new TxtFileHelper(Path.Combine(dir, "空.txt")).ReadTXT());
            // The folder is not created, so writing into a missing folder throws.
            Assert.Throws<DirectoryNotFoundException>(() => new TxtFileHelper(Path.Combine(dir, "无此目录", "a.txt")).WriteTXT("甲"));
        }

        [Fact]
        public void DataTableTo_Col2Row_turns_columns_into_rows_with_or_without_a_header_column()
        {
            var dt = new DataTable();
            dt.Columns.Add("楼层");
            dt.Columns.Add("面积", typeof(double));
            dt.Rows.Add("1", 100.0);
            dt.Rows.Add("2~5", 400.0);
            // numbered columns, the column name first in each row
            DataTable plain = DataTableTo.Col2Row(dt);
            // Without a header column, the columns are numbered from "0": one for the column names
            // plus one for each source row.
            Assert.Equal(new[] { "0", "1", "2" }, plain.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Each source column becomes a row that begins with its name; the double 100.0 shows
            // as "100".
            Assert.Equal(new[] { "楼层|1|2~5", "面积|100|400" }, plain.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
            // no rows: one column holding the column names
            DataTable empty = DataTableTo.Col2Row(dt.Clone());
            Assert.Equal(new[] { "0" }, empty.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new object[] { "楼层", "面积" }, empty.Rows.Cast<DataRow>().Select(r => r[0]));
            // a header column: its values name the columns, it is not repeated as a row
            DataTable headed = DataTableTo.Col2Row(dt, 0);
            // With column 0 as header, the column names are that column's name followed by its
            // values.
            Assert.Equal(new[] { "楼层", "1", "2~5" }, headed.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "面积|100|400" }, headed.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
            // A second "1" in the header column would name two columns alike, which a DataTable
            // refuses with a DuplicateNameException.
            dt.Rows.Add("1", 50.0);
            Assert.Throws<DuplicateNameException>(() => DataTableTo.Col2Row(dt, 0));
        }
    }
}
