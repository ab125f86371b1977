using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading;
using StringLookup;
using Xunit;

namespace SoltaRio.Tests
{
    // Form1.createDBForStatus run twice on its one database file, then every SQL text of
    // ImportProgress, put together from the string table exactly as ImportProgress.cs puts it together
    // (read from its source, through its own _SetCommandText), run against it with values that hold a
    // quote; the report's SELECTs must give the columns it reads.
    public class StatusDatabaseTests
    {
        readonly string job = "DB'TEST" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();

        [Fact]
        public void CreateDBForStatusTwice_ThenEverySqlTextOfImportProgressRuns()
        {
            string source = File.ReadAllText(FindSource("src/SoltaRio/ImportProgress.cs"));
            var form1 = (Form1)FormatterServices.GetUninitializedObject(typeof(Form1)); // createDBForStatus needs no more
            GC.SuppressFinalize(form1);
            FieldInfo connField = typeof(Form1).GetField("sqlite_conn", BindingFlags.NonPublic | BindingFlags.Instance);
            string cwd = Directory.GetCurrentDirectory();
            SQLiteConnection first, conn;
            try
            {
                Directory.SetCurrentDirectory(Path.GetTempPath()); // the file is found whatever the working directory
                CreateDb(form1);
                first = (SQLiteConnection)connField.GetValue(form1);
                CreateDb(form1);
                conn = (SQLiteConnection)connField.GetValue(form1);
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
            }
            Assert.Equal(ConnectionState.Open, conn.State);
            Assert.Equal(first.FileName, conn.FileName);
            Assert.Equal(Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd('/', '\\'), Path.GetDirectoryName(conn.FileName));
            first.Close();

            // every INSERT/UPDATE/SELECT of the import, in source order
            var sqls = Regex.Matches(source, @"_SetCommandText\(\w+, (ResourceTable[^;]+)\);|_GetRowCount\((?:this\.)?sqlite_conn, (ResourceTable.+?)\) == 0|object\[\] taskLogQuery = \{ ([^;]+) \};")
                .Cast<Match>().Select(m => Compose(m.Groups[1].Value + m.Groups[2].Value + m.Groups[3].Value)).ToList();
            Assert.True(sqls.Count >= 34, "found " + sqls.Count); // 29 commands, 4 counts, taskLogQuery
            foreach (object[] sql in sqls)
            {
                Exec(conn, sql);
            }

            // the report: each SELECT of CreateJobReport has a row with every column the report reads
            string report = source.Substring(source.IndexOf("void CreateJobReport"));
            var selects = Regex.Matches(report, @"_SetCommandText\(\w+, ([^;]+)\);.*?new string\[\] \{ (row\[.+?)\}", RegexOptions.Singleline).Cast<Match>().ToList();
            Assert.Equal(5, selects.Count); // job, files, folders, folder tasks, mailboxes
            foreach (Match m in selects)
            {
                DataTable table = Exec(conn, Compose(m.Groups[1].Value));
                Assert.Equal(1, table.Rows.Count);
                foreach (Match key in Regex.Matches(m.Groups[2].Value, @"row\[ResourceTable\.ResolveString\((\d+)\)\]"))
                {
                    Assert.NotNull(table.Rows[0][ResourceTable.ResolveString(int.Parse(key.Groups[1].Value))]);
                }
            }
            Assert.Equal("Completed", Exec(conn, Compose("ResourceTable.ResolveString(2682), JOBNAME, ResourceTable.ResolveString(810)")).Rows[0][ResourceTable.ResolveString(2492)]);
            conn.Close();
        }

        // createDBForStatus shows any error in a message box: fail instead of waiting on it
        static void CreateDb(Form1 form1)
        {
            MethodInfo create = typeof(Form1).GetMethod("createDBForStatus", BindingFlags.NonPublic | BindingFlags.Instance);
            var t = new Thread(() => create.Invoke(form1, null)) { IsBackground = true };
            t.Start();
            Assert.True(t.Join(30000), "createDBForStatus shows an error box");
        }

        // "ResourceTable.ResolveString(n), JOBNAME, source.FilePath, ..." -> the texts and sample values
        object[] Compose(string expression)
        {
            return expression.TrimEnd(' ', '}').Split(new[] { ", " }, StringSplitOptions.None).Select(t => t.Trim()).Select(t =>
            {
                Match id = Regex.Match(t, @"^ResourceTable\.ResolveString\((\d+)\)$");
                if (id.Success) return ResourceTable.ResolveString(int.Parse(id.Groups[1].Value));
                if (t == "JOBNAME") return job;
                if (t.EndsWith("FilePath")) return "/tmp/O'Brien status.pst";
                if (t.EndsWith("folderPath") || t == "strFolderNameInImap") return "\\Inbox\\Bob's";
                return "1"; // mailbox, status, dates, counts, filters
            }).ToArray();
        }

        static DataTable Exec(SQLiteConnection conn, object[] sql)
        {
            using (SQLiteCommand cmd = conn.CreateCommand())
            {
                typeof(ImportProgress).GetMethod("_SetCommandText", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { cmd, sql });
                var table = new DataTable();
                try
                {
                    using (SQLiteDataReader reader = cmd.ExecuteReader()) table.Load(reader);
                }
                catch (SQLiteException e)
                {
                    throw new Exception(e.Message + " in: " + cmd.CommandText, e);
                }
                return table;
            }
        }

        static string FindSource(string relative, [CallerFilePath] string here = "")
        {
            for (var dir = new DirectoryInfo(Path.GetDirectoryName(here)); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, relative))) return Path.Combine(dir.FullName, relative);
            }
            throw new FileNotFoundException(relative);
        }
    }
}
