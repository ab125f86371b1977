using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using MailKit;
using MailKit.Security;
using MimeKit;
using StringLookup;
using Xunit;
using Mk = MailKit.Net.Imap;

namespace SoltaRio.Tests
{
    // The PST jobs through the program's own forms as Form1 joins them, against the local Dovecot.
    public class PstTests : IDisposable
    {
        static readonly string Host = Environment.GetEnvironmentVariable("SOLTARIO_IMAP_HOST") ?? "127.0.0.1";
        static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("SOLTARIO_IMAP_PORT") ?? "10143");
        static readonly string User = Environment.GetEnvironmentVariable("SOLTARIO_IMAP_USER") ?? "tester";
        static readonly string Pass = Environment.GetEnvironmentVariable("SOLTARIO_IMAP_PASS") ?? "secret";
        const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly string id = Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly string dir;

        public PstTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "pst-" + id);
            Directory.CreateDirectory(dir);
        }

        [Fact]
        public void ImportPst_PutsEveryMessageOfTwoFoldersAndASubfolderIntoTheMatchingImapFolders()
        {
            string a = "PstA" + id, b = "PstB" + id;
            string pst = Path.Combine(dir, "O'Brien.pst"); // a quote in the file name
            File.Move(MakeStore(Tuple.Create(a, 3), Tuple.Create(b, 2), Tuple.Create(a + "\\Sub", 2)), pst);
            var gone = new sourceFileList { FilePath = Path.Combine(dir, "gone.pst"), FileName = "gone.pst", Status = ResourceTable.ResolveString(30532), Mailbox = User };
            var source = NewSource(pst);
            SQLiteConnection conn = RunImport(gone, source);

            // a missing file is not marked done, so a later run tries it again
            Assert.Equal("Source file not found", gone.Status);
            Assert.Equal("Completed", source.Status);

            var counts = ServerCounts();
            Assert.Equal(3, counts[a]);
            Assert.Equal(2, counts[b]);
            Assert.Equal(2, counts[a + "/Sub"]);
            Assert.Equal(new[] { a + "\\Sub 0", a + "\\Sub 1" }, ServerSubjects(a + "/Sub"));
            // one task row per PST folder in the status database, found by ImportProgress's own SELECT text
            foreach (string folder in new[] { "\\" + a, "\\" + b, "\\" + a + "\\Sub" })
                Assert.Equal(1, Rows(conn, ResourceTable.ResolveString(3620), Job, ResourceTable.ResolveString(14554), pst, ResourceTable.ResolveString(14510), folder, ResourceTable.ResolveString(810)));
        }

        [Fact]
        public void ImportPst_ThroughMappingFilters_KeepsTheTrialLimitOf30PerFolder()
        {
            string big = "PstBig" + id;
            string pst = MakeStore(Tuple.Create(big, 32), Tuple.Create(big + "\\Small", 2));
            var source = NewSource(pst);
            // Mapping dialog: filters on (every folder checked), OK stores them on the source entry
            using (Mapping mapping = OpenMapping(source))
            {
                Field<Button>(mapping, "cmdok").PerformClick();
                Assert.True(source.applyfilter);
                Assert.Equal(2, source.Folder.Count);
            }

            RunImport(source);

            var counts = ServerCounts();
            Assert.Equal(30, counts[big]);
            Assert.Equal(2, counts[big + "/Small"]);
            Assert.Equal(Enumerable.Range(0, 30).Select(i => big + " " + i), ServerSubjects(big));

            // again, with a date filter that no message is in: none is imported, and none is counted as saved
            var dated = NewSource(pst);
            using (Mapping mapping = OpenMapping(dated))
            {
                Field<CheckBox>(mapping, "chkDateFilter").Checked = true;
                Field<DateTimePicker>(mapping, "startdate").Value = new DateTime(2020, 1, 1);
                Field<DateTimePicker>(mapping, "Enddate").Value = new DateTime(2020, 12, 31);
                Field<Button>(mapping, "cmdok").PerformClick();
            }
            SQLiteConnection conn = RunImport(dated);
            Assert.Equal(30, ServerCounts()[big]);
            using (var saved = conn.CreateCommand())
            {
                saved.CommandText = "SELECT SavedCount FROM TASKLOG WHERE JOBNAME=@job AND PSTPATH=@pst AND FOLDERPATH=@folder";
                saved.Parameters.AddWithValue("@job", Job);
                saved.Parameters.AddWithValue("@pst", pst);
                saved.Parameters.AddWithValue("@folder", "\\" + big);
                Assert.Equal("0", saved.ExecuteScalar());
            }

            // reopened, the date box starts unticked: OK turns the date filter off; unticking the filters turns them off
            using (Mapping mapping = OpenMapping(dated))
            {
                Field<Button>(mapping, "cmdok").PerformClick();
            }
            Assert.False(dated.datefilter);
            dated.datefilter = true;
            using (Mapping mapping = OpenMapping(dated))
            {
                Field<CheckBox>(mapping, "chkUseFilters").Checked = false;
                Field<Button>(mapping, "cmdok").PerformClick();
            }
            Assert.False(dated.applyfilter);
            Assert.False(dated.datefilter);
        }

        [Fact]
        public void FolderPaths_BecomeImapNames()
        {
            string p = "PstPath" + id;
            string pst = MakeStore(Tuple.Create(p, 1), Tuple.Create(p + "\\Sub", 0), Tuple.Create(p + "\\Sub\\Deep", 2));
            using (var store = PersonalStorage.FromFile(pst))
            using (var import = new ImportProgress { exservices = ProgramClient(), FolderList = new List<clsFolderList>() })
            {
                Call(import, "TraverseFolder", store);
                Assert.Equal(new[] { "\\" + p, "\\" + p + "\\Sub", "\\" + p + "\\Sub\\Deep" }, import.FolderList.Select(f => f.folderPath));
                Assert.Equal(new[] { 1, 0, 2 }, import.FolderList.Select(f => f.itemCount));
                var imap = (ImapFolderInfo)Call(import, "__ReturnFolderInfo", "\\" + p + "\\Sub\\Deep", "IPF.Note");
                Assert.Equal(p + "/Sub/Deep", imap.Name);
            }
            Assert.True(ServerCounts().ContainsKey(p + "/Sub/Deep"));
        }

        [Fact]
        public void BackupToPst_WritesAStoreThatMappingReadsBackWithTheMailboxCounts()
        {
            string a = "BkA" + id, b = "BkB" + id;
            using (var s = Server())
            {
                var root = s.GetFolder(s.PersonalNamespaces[0]);
                var fa = root.Create(a, true);
                foreach (var f in new[] { fa, fa, fa, fa.Create("Sub", true), fa.GetSubfolder("Sub"), root.Create(b, true) })
                    f.Append(Msg(f.FullName));
            }
            // the mailbox as LoginOffice365 lists it into Form1's tree
            var client = ProgramClient();
            TreeNode rootNode = new TreeView().Nodes.Add(User, User);
            var folders = new List<UserMailBoxFolder>();
            AddFolders(client, client.ListFolders(), rootNode, folders);
            var box = new UserMailBox { username = User, RootNode = rootNode, folderList = folders };
            string exportPath = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;

            using (var backup = new Backup_MailBox { JOBNAME = "PST" + id, exservices = client, MailBoxList = new List<string> { User },
                userMailBox = new List<UserMailBox> { box }, SoftwareAs = ResourceTable.ResolveString(12810) /* Form1's unactivated state */, username = User, sourceFileListData = new List<sourceFileList>() })
            {
                backup.Show();
                ImapMessagesTests.Labelled(backup, "Outlook PST Format").Checked = true;
                backup.GetType().GetField("exportPath", Flags).SetValue(backup, exportPath); // as its folder dialog sets it
                Field<Button>(backup, "btnStart").PerformClick();
                Label status = Field<Label>(backup, "lblStatus");
                WaitFor(() => status.Text == "Export Completed", 60, () => status.Text);
            }
            // CreatePST writes exportPath + "\" + mailbox + "_" + stamp + ".pst"
            string pst = Directory.GetFiles(dir).Single(f => Path.GetFileName(f).StartsWith("out\\" + User + "_") && f.EndsWith(".pst"));

            using (Mapping mapping = OpenMapping(NewSource(pst)))
            {
                var read = mapping.FolderList.ToDictionary(f => f.folderPath, f => f.itemCount);
                var counts = ServerCounts();
                Assert.Equal(new[] { 3, 2, 1 }, new[] { a, a + "/Sub", b }.Select(f => counts[f]));
                foreach (var kv in counts.Where(kv => kv.Value <= 30)) // every folder, with its messages
                    Assert.Equal(kv.Value, read["\\" + kv.Key.Replace('/', '\\')]);
            }
        }

        public void Dispose()
        {
            try
            {
                using (var s = Server())
                    foreach (var f in s.GetFolders(s.PersonalNamespaces[0]).Where(f => f.FullName.Contains(id)).OrderByDescending(f => f.FullName.Length))
                        f.Delete();
            }
            catch { }
            try { Directory.Delete(dir, true); } catch { }
        }

        string Job => "PSTTEST" + id.ToUpperInvariant();

        SQLiteConnection RunImport(params sourceFileList[] sources)
        {
            using (var form1 = new Form1())
            {
                Call(form1, "createDBForStatus");
                var conn = Field<SQLiteConnection>(form1, "sqlite_conn");
                var client = ProgramClient();
                using (var import = new ImportProgress { JOBNAME = Job, exservices = client, folderInfoColl = client.ListFolders(), sqlite_conn = conn,
                    sourceFileListData = sources.ToList(), MailBoxList = new List<string> { User }, SoftwareAs = Field<string>(form1, "softwareAs"), username = User })
                {
                    import.Show();
                    Label progress = Field<Label>(import, "lblProgress");
                    WaitFor(() => progress.Text == ResourceTable.ResolveString(1134), 120, () => progress.Text);
                }
                return conn;
            }
        }

        Mapping OpenMapping(sourceFileList source)
        {
            var mapping = new Mapping { NodeData = source, CurrentPSTFile = source.FilePath, OutlookMappingText = User, MailBoxList = new List<string> { User } };
            mapping.Show();
            Field<CheckBox>(mapping, "chkUseFilters").Checked = true; // reads the store's folders
            return mapping;
        }

        sourceFileList NewSource(string pst)
        {
            // as Form1 adds a source file, auto-mapped to the one mailbox
            return new sourceFileList { FilePath = pst, FileName = Path.GetFileName(pst), FileSize = new FileInfo(pst).Length.ToString(),
                Status = ResourceTable.ResolveString(30532), reloaded = false, Mailbox = User };
        }

        string MakeStore(params Tuple<string, int>[] folders)
        {
            string path = Path.Combine(dir, "source.pst");
            using (var store = PersonalStorage.Create(path, FileFormatVersion.Unicode))
            {
                foreach (var f in folders)
                {
                    FolderInfo folder = store.RootFolder;
                    foreach (string part in f.Item1.Split('\\'))
                        folder = folder.EnumerateFolders().FirstOrDefault(x => x.DisplayName == part) ?? folder.AddSubFolder(part, "IPF.Note");
                    for (int i = 0; i < f.Item2; i++)
                        folder.AddMessage(new MapiMessage(Msg(f.Item1 + " " + i)));
                }
            }
            return path;
        }

        static MimeMessage Msg(string subject)
        {
            return new MimeMessage(new[] { new MailboxAddress("Sender", "sender@example.com") }, new InternetAddress[0], subject, new TextPart("plain") { Text = "Body of " + subject }) { Date = new DateTimeOffset(2024, 3, 1, 10, 0, 0, TimeSpan.Zero) };
        }

        static void AddFolders(ImapClient client, ImapFolderInfoCollection list, TreeNode parent, List<UserMailBoxFolder> folders)
        {
            foreach (ImapFolderInfo fd in list)
            {
                string text = fd.Name.Split('/').Last();
                TreeNode node = parent.Nodes.Add(text, text);
                folders.Add(new UserMailBoxFolder { folder = fd, FolderName = fd.Name, FolderNode = node });
                if (fd.HasChildren) AddFolders(client, client.ListFolders(fd.Name), node, folders);
            }
        }

        static ImapClient ProgramClient()
        {
            // as LoginOffice365 logs in
            var client = new ImapClient { Host = Host, Port = Port, Username = User, Password = Pass, SecurityOptions = SecurityOptions.None };
            client.ListFolders();
            return client;
        }

        static Mk.ImapClient Server()
        {
            var s = new Mk.ImapClient();
            s.Connect(Host, Port, SecureSocketOptions.None);
            s.Authenticate(User, Pass);
            return s;
        }

        static Dictionary<string, int> ServerCounts()
        {
            using (var s = Server())
                return s.GetFolders(s.PersonalNamespaces[0]).Where(f => (f.Attributes & (FolderAttributes.NonExistent | FolderAttributes.NoSelect)) == 0)
                    .ToDictionary(f => f.FullName, f => { f.Status(StatusItems.Count); return f.Count; });
        }

        static List<string> ServerSubjects(string folder)
        {
            using (var s = Server())
            {
                var f = s.GetFolder(folder);
                f.Open(FolderAccess.ReadOnly);
                return f.Fetch(0, -1, new FetchRequest(MessageSummaryItems.Envelope)).Select(m => m.Envelope.Subject).ToList();
            }
        }

        // a SELECT of ImportProgress, its values bound as ImportProgress binds them
        static int Rows(SQLiteConnection conn, params object[] textsAndValues)
        {
            SQLiteCommand cmd = conn.CreateCommand();
            typeof(ImportProgress).GetMethod("_SetCommandText", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { cmd, textsAndValues });
            cmd.CommandText = "SELECT COUNT(*) FROM (" + cmd.CommandText + ")";
            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        static void WaitFor(Func<bool> done, int seconds, Func<string> state)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !done(); System.Threading.Thread.Sleep(20))
            {
                if (DateTime.Now > end) throw new TimeoutException("Not done after " + seconds + " s; the form shows: " + state());
                Application.DoEvents();
            }
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, Flags).GetValue(o);
        }

        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Flags).Invoke(o, args);
        }
    }
}
