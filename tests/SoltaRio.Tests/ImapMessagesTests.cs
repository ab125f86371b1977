using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using MailKit;
using MailKit.Security;
using MimeKit;
using Xunit;

namespace SoltaRio.Tests
{
    // Login, EML/MSG import and backup through the program's own forms as Form1 joins them, over the
    // Aspose.Email replacement, against the local Dovecot (scripts/imap-server.sh; SOLTARIO_IMAP_*).
    public class ImapMessagesTests : IDisposable
    {
        static readonly string Host = Env("HOST", "127.0.0.1"), Port = Env("PORT", "10143"), User = Env("USER", "tester"), Pass = Env("PASS", "secret");
        static readonly string Trial = StringLookup.ResourceTable.ResolveString(12810); // Form1's softwareAs before activation
        readonly string id = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly string dir;

        public ImapMessagesTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "imapmsg-" + id);
            Directory.CreateDirectory(dir);
        }

        [Fact]
        public void Login_ListsFoldersAndSubfoldersIntoTheTree_AndAWrongPasswordShowsTheServersError()
        {
            Seed(id + "/Sub/Deep", 0);
            LoginOffice365 bad = Login("wrong" + Pass);
            Assert.Equal("Error : " + bad.errormessage, Field<Label>(bad, "lbl_status").Text);
            Assert.Contains("Authentication failed", bad.errormessage);
            bad.Dispose();

            LoginOffice365 login = Login(Pass);
            UserMailBox box = login.userMailBox.Single();
            Assert.Equal("Deep", box.RootNode.Nodes[id].Nodes["Sub"].Nodes["Deep"].Text);
            var names = box.folderList.Where(f => f.folder.Name.StartsWith(id)).ToDictionary(f => f.folder.Name, f => f.folder.HasChildren);
            Assert.Equal(new Dictionary<string, bool> { { id, true }, { id + "/Sub", true }, { id + "/Sub/Deep", false } }, names);
        }

        [Fact]
        public void ImportEml_AppendsTheEmlFilesToTheChosenFolder_UpToTheTrialLimit()
        {
            Seed(id, 0);
            Seed(id + "Gone", 0);
            for (int i = 0; i < 31; i++) Msg("Eml " + i.ToString("00")).WriteTo(Path.Combine(dir, i + ".eml"));
            UserMailBox box = LoggedIn(out ImapClient client);
            Import(new EMLImportProgress { exservices = client, MailBoxList = new List<string> { User }, userMailBox = new List<UserMailBox> { box }, SoftwareAs = Trial, username = User },
                "cbMailboxFolder", "savetopath", "ScanForFiles", "FileListScanned", "btnCopy", "Finish", form =>
                {
                    // what the lists show once they have painted again after the job
                    Assert.Equal(new[] { "Copied" }, Seen(form, "olvList", "Status"));
                    Assert.Equal(new[] { "30" }, Seen(form, "olvList", "SavedCount")); // the 31st is neither imported nor counted
                    Assert.Equal(30, ((EMLImportProgress)form).MboxFileList.Count(f => f.status == "Copied"));
                });
            Assert.Equal(30, Subjects(id).Count);

            // into a folder deleted on the server since the login: no file is copied (nor into the folder of
            // the run before), and each says so
            using (var s = Server()) s.GetFolder(id + "Gone").Delete();
            Import(new EMLImportProgress { exservices = client, MailBoxList = new List<string> { User }, userMailBox = new List<UserMailBox> { box }, SoftwareAs = Trial, username = User },
                "cbMailboxFolder", "savetopath", "ScanForFiles", "FileListScanned", "btnCopy", "Finish", form =>
                {
                    Assert.Equal(new[] { "" }, Seen(form, "olvList", "SavedCount"));
                    Assert.Equal(new[] { "Failed" }, Seen(form, "olvList", "Status"));
                    Assert.All(((EMLImportProgress)form).MboxFileList, f => Assert.Equal("Failed", f.status));
                }, id + "Gone");
            Assert.Equal(30, Subjects(id).Count);
        }

        [Fact]
        public void ImportMsg_ReadsOutlookMsgFilesAndAppendsThem()
        {
            Seed(id, 0);
            for (int i = 0; i < 2; i++) new MapiMessage(Msg("Msg " + i)).Save(Path.Combine(dir, i + ".msg"), SaveOptions.DefaultMsg);
            File.WriteAllText(Path.Combine(dir, "damaged.msg"), "not a message");
            UserMailBox box = LoggedIn(out ImapClient client);
            Import(new MSGImportProgress { exservices = client, MailBoxList = new List<string> { User }, userMailBox = new List<UserMailBox> { box }, SoftwareAs = Trial, username = User },
                "cmbTargetFolder", "SourcePath", "ScanForFiles", "bSearchComplete", "btnClear", "Complete", form =>
                {
                    // the damaged file is not taken for done, and only what was imported counts as saved
                    string[] files = Seen(form, "fastObjectListView2", "shortFilePath"), statuses = Seen(form, "fastObjectListView2", "status");
                    Assert.Equal("Failed", statuses[Array.FindIndex(files, f => f.EndsWith("damaged.msg"))]);
                    Assert.Equal(2, statuses.Count(t => t == "Done"));
                    Assert.Equal(new[] { "2" }, Seen(form, "fastObjectListView1", "SavedCount"));
                    Assert.NotEqual("No Outlook Record Found", Field<Label>(form, "lblCount").Text);
                });
            Assert.Equal(new[] { "Msg 0", "Msg 1" }, Subjects(id));
        }

        [Fact]
        public void Backup_WritesEachFormatWithTheMailboxsMessages()
        {
            Seed(id, 3);
            Seed(id + "/Sub", 2);
            // each format's radio button as the user finds it: by its label
            var labels = new Dictionary<string, string> { { "Eml", "Outlook EML format" }, { "Emlx", "EMLX Format" }, { "Msg", "Outlook MSG Format" }, { "Mbox", "MBOX Format" }, { "Html", "HTML With images" } };
            foreach (string format in labels.Keys)
            {
                UserMailBox box = LoggedIn(out ImapClient client);
                box.folderList = box.folderList.Where(f => f.folder.Name.StartsWith(id)).ToList();
                Directory.CreateDirectory(Path.Combine(dir, format));
                using (var backup = new Backup_MailBox { JOBNAME = format + id, exservices = client, MailBoxList = new List<string> { User },
                    userMailBox = new List<UserMailBox> { box }, SoftwareAs = Trial, username = User, sourceFileListData = new List<sourceFileList>() })
                {
                    backup.Show();
                    Labelled(backup, labels[format]).Checked = true;
                    Set(backup, "exportPath", Path.Combine(dir, format));
                    Field<Button>(backup, "btnStart").PerformClick();
                    Label status = Field<Label>(backup, "lblStatus");
                    WaitFor(() => status.Text == "Export Completed", () => format + ": " + status.Text);
                }
            }
            foreach (var folder in new[] { Tuple.Create(id, 3), Tuple.Create(id + "\\Sub", 2) })
            {
                var want = Enumerable.Range(0, folder.Item2).Select(i => folder.Item1.Replace('\\', '/') + " " + i);
                Assert.Equal(want, Files("Eml", folder.Item1, ".eml").Select(f => MimeMessage.Load(f).Subject));
                Assert.Equal(want, Files("Emlx", folder.Item1, ".emlx").Select(f => Emlx(f).Subject));
                Assert.Equal(want, Files("Msg", folder.Item1, ".msg").Select(f => { using (var m = new MsgReader.Outlook.Storage.Message(f)) return m.Subject; }));
                string mbox = Files("Mbox", folder.Item1, ".mbox").Single();
                Assert.Equal(want, ParseMbox(mbox).Select(m => m.Subject));
                Assert.Contains("\n>From the top", File.ReadAllText(mbox));
                Assert.Equal(want, Files("Html", folder.Item1, ".html").Select(f => Regex.Match(File.ReadAllText(f), "<title>(.*)</title>").Groups[1].Value));
            }
        }

        [Fact]
        public void Backup_AsksForALocationFirst_AndCompletesWhenAMessageVanishesMidway()
        {
            Seed(id, 3);
            UserMailBox box = LoggedIn(out ImapClient client);
            box.folderList = box.folderList.Where(f => f.folder.Name == id).ToList();
            using (var backup = new Backup_MailBox { JOBNAME = "Gone" + id, exservices = client, MailBoxList = new List<string> { User },
                userMailBox = new List<UserMailBox> { box }, SoftwareAs = Trial, username = User, sourceFileListData = new List<sourceFileList>() })
            {
                backup.Show();
                Labelled(backup, "MBOX Format").Checked = true;
                Button start = Field<Button>(backup, "btnStart");
                Label status = Field<Label>(backup, "lblStatus");
                start.PerformClick();
                Assert.Equal("Please select the backup location", status.Text);
                Assert.Equal("Start Backup", start.Text);

                // once the first message is written, another client deletes the second one
                status.TextChanged += (o, e) =>
                {
                    if (!status.Text.StartsWith("Exporting Message No: 0/")) return;
                    using (var s = Server())
                    {
                        var f = s.GetFolder(id);
                        f.Open(FolderAccess.ReadWrite);
                        f.AddFlags(1, MessageFlags.Deleted, true);
                        f.Expunge();
                    }
                };
                Set(backup, "exportPath", Directory.CreateDirectory(Path.Combine(dir, "Gone")).FullName);
                start.PerformClick();
                WaitFor(() => status.Text == "Export Completed", () => status.Text);
            }
            Assert.Equal(new[] { id + " 0", id + " 2" }, ParseMbox(Files("Gone", id, ".mbox").Single()).Select(m => m.Subject));
        }

        [Fact]
        public void Mbox_QuotesFromLinesWhenWritten_AndReadsTheMessagesBackUnquoted()
        {
            string path = Path.Combine(dir, "q.mbox");
            var msg = Msg("Quoted");
            ((TextPart)msg.Body).Text += ">From once\nplain From\n";
            using (var w = new MboxrdStorageWriter(path, false)) w.WriteMessage(new MailMessage(msg));
            using (var w = new MboxrdStorageWriter(path, true)) w.WriteMessage(new MailMessage(Msg("Second")));
            string raw = File.ReadAllText(path);
            Assert.StartsWith("From sender@example.com Fri Mar  1 10:00:00 2024\n", raw);
            Assert.Contains("\n>From the top\nline\n>>From once\nplain From\n", raw);
            Assert.Equal(new[] { "Quoted", "Second" }, ParseMbox(path).Select(m => m.Subject));
            using (var r = new MboxrdStorageReader(File.OpenRead(path), false))
            {
                Assert.Equal(2, r.GetTotalItemsCount());
                Assert.Equal("From the top\nline\n>From once\nplain From\n", r.ReadNextMessage().Message.TextBody.Replace("\r\n", "\n"));
                Assert.Equal("Second", r.ReadNextMessage().Subject);
                Assert.Null(r.ReadNextMessage());
            }
        }

        public void Dispose()
        {
            try
            {
                using (var s = Server())
                    foreach (var f in s.GetFolders(s.PersonalNamespaces[0]).Where(f => f.FullName.StartsWith(id)).OrderByDescending(f => f.FullName.Length)) f.Delete();
            }
            catch { }
            try { Directory.Delete(dir, true); } catch { }
        }

        // LoginOffice365 as the user fills it in (security "None"); returns once it is done
        static LoginOffice365 Login(string password)
        {
            var login = new LoginOffice365();
            login.Show();
            Field<TextBox>(login, "txt_imapserver").Text = Host;
            Field<TextBox>(login, "txt_username").Text = User;
            Field<TextBox>(login, "txt_password").Text = password;
            Field<TextBox>(login, "txt_port").Text = Port;
            Field<ComboBox>(login, "cmb_securitytype").SelectedItem = "None";
            Field<Button>(login, "btn_connect").PerformClick();
            WaitFor(() => login.IsDisposed || !string.IsNullOrEmpty(login.errormessage));
            return login;
        }

        // the mailbox as Form1 holds it after the login: its root node in Form1's tree
        static UserMailBox LoggedIn(out ImapClient client)
        {
            LoginOffice365 login = Login(Pass);
            UserMailBox box = login.userMailBox.Single();
            new TreeView().Nodes.Add(box.RootNode);
            client = login.imapclientservices;
            return box;
        }

        // an import form as Form1 opens it: target folder, the folder dialog's choice and its scan, start
        void Import(Form form, string folderBox, string pathField, string scan, string scanned, string start, string done, Action<Form> after = null, string folder = null)
        {
            using (form)
            {
                form.Show();
                Field<ComboBox>(form, folderBox).SelectedItem = "\\" + (folder ?? id);
                Set(form, pathField, dir);
                form.GetType().GetMethod(scan, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { dir });
                Set(form, scanned, true);
                Button button = Field<Button>(form, start);
                button.PerformClick();
                WaitFor(() => button.Text == done);
                after?.Invoke(form);
            }
        }

        // one column of a list, row by row, as painted on screen
        static string[] Seen(Form form, string list, string aspect)
        {
            var view = Field<BrightIdeasSoftware.ObjectListView>(form, list);
            view.Invalidate();
            for (DateTime end = DateTime.Now.AddSeconds(1); DateTime.Now < end; System.Threading.Thread.Sleep(20)) Application.DoEvents();
            int column = view.Columns.Cast<BrightIdeasSoftware.OLVColumn>().ToList().FindIndex(c => c.AspectName == aspect);
            return view.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();
        }

        // the program joins paths with '\': under Mono it stays part of the file names
        string[] Files(string format, string folder, string ext)
        {
            string prefix = format + "\\" + folder + "\\";
            return Directory.GetFiles(dir).Select(Path.GetFileName).Where(n => n.StartsWith(prefix) && n.EndsWith(ext) && !n.Substring(prefix.Length).Contains('\\'))
                .OrderBy(n => n).Select(n => Path.Combine(dir, n)).ToArray();
        }

        static void Seed(string folder, int count)
        {
            using (var s = Server())
            {
                IMailFolder f = s.GetFolder(s.PersonalNamespaces[0]);
                foreach (string part in folder.Split('/')) f = f.GetSubfolders().FirstOrDefault(x => x.Name == part) ?? f.Create(part, true);
                for (int i = 0; i < count; i++) f.Append(Msg(folder + " " + i));
            }
        }

        static MimeMessage Msg(string subject)
        {
            var m = new MimeMessage { Subject = subject, Date = new DateTimeOffset(2024, 3, 1, 10, 0, 0, TimeSpan.Zero) };
            m.From.Add(new MailboxAddress("Sender", "sender@example.com"));
            m.To.Add(new MailboxAddress("Tester", "tester@example.com"));
            m.Body = new TextPart("plain") { Text = "From the top\nline\n" };
            return m;
        }

        static List<string> Subjects(string folder)
        {
            using (var s = Server())
            {
                var f = s.GetFolder(folder);
                f.Open(FolderAccess.ReadOnly);
                return f.Fetch(0, -1, new FetchRequest(MessageSummaryItems.Envelope)).Select(m => m.Envelope.Subject).OrderBy(x => x).ToList();
            }
        }

        // Apple .emlx: the first line counts the message's bytes; the plist follows them
        static MimeMessage Emlx(string path)
        {
            byte[] all = File.ReadAllBytes(path);
            int nl = Array.IndexOf(all, (byte)'\n'), count = int.Parse(Encoding.ASCII.GetString(all, 0, nl).Trim());
            Assert.StartsWith("<?xml", Encoding.UTF8.GetString(all, nl + 1 + count, all.Length - nl - 1 - count));
            return MimeMessage.Load(new MemoryStream(all, nl + 1, count));
        }

        static List<MimeMessage> ParseMbox(string path)
        {
            var list = new List<MimeMessage>();
            using (var stream = File.OpenRead(path))
                for (var parser = new MimeParser(stream, MimeFormat.Mbox); !parser.IsEndOfStream;) list.Add(parser.ParseMessage());
            return list;
        }

        static MailKit.Net.Imap.ImapClient Server()
        {
            var s = new MailKit.Net.Imap.ImapClient();
            s.Connect(Host, int.Parse(Port), SecureSocketOptions.None);
            s.Authenticate(User, Pass);
            return s;
        }

        static void WaitFor(Func<bool> done, Func<string> state = null)
        {
            for (DateTime end = DateTime.Now.AddSeconds(120); !done(); System.Threading.Thread.Sleep(20))
            {
                if (DateTime.Now > end) throw new TimeoutException(state == null ? "" : state());
                Application.DoEvents();
            }
        }

        internal static RadioButton Labelled(Control parent, string text) =>
            parent.Controls.OfType<RadioButton>().SingleOrDefault(r => r.Text == text) ?? parent.Controls.Cast<Control>().Select(c => Labelled(c, text)).FirstOrDefault(r => r != null);

        static FieldInfo F(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        static T Field<T>(object o, string name) => (T)F(o, name).GetValue(o);
        static void Set(object o, string name, object value) => F(o, name).SetValue(o, value);
        static string Env(string name, string fallback) => Environment.GetEnvironmentVariable("SOLTARIO_IMAP_" + name) ?? fallback;
    }
}
