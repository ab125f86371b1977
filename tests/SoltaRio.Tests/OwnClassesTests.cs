using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SoltaRio.Tests
{
    public class OwnClassesTests
    {
        static string Env(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        static string Host { get { return Env("SOLTARIO_IMAP_HOST", "127.0.0.1"); } }
        static int Port { get { return int.Parse(Env("SOLTARIO_IMAP_PORT", "10143")); } }
        static string User { get { return Env("SOLTARIO_IMAP_USER", "tester"); } }
        static string Pass { get { return Env("SOLTARIO_IMAP_PASS", "secret"); } }

        static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true).Single();
        }

        static void WriteMbox(string path, string prefix, int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= count; i++)
            {
                sb.Append("From sender@example.com Mon Jan  1 00:00:00 2024\n");
                sb.Append("From: sender@example.com\nTo: tester@example.com\n");
                sb.Append("Subject: " + prefix + "-" + i + "\n");
                sb.Append("Date: Mon, 1 Jan 2024 00:00:00 +0000\n");
                sb.Append("Message-ID: <" + prefix + "-" + i + "@example.com>\n\n");
                sb.Append("Body of " + prefix + " " + i + "\n\n");
            }
            File.WriteAllText(path, sb.ToString());
        }

        static MailKit.Net.Imap.ImapClient Connect()
        {
            MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();
            client.Connect(Host, Port, MailKit.Security.SecureSocketOptions.None);
            client.Authenticate(User, Pass);
            return client;
        }

        [Fact]
        public void MboxImport_AppendsMessagesOfTwoFilesToTheChosenFolder_UpToTheTrialLimit()
        {
            string folderName = "MboxTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var client = Connect())
            {
                client.GetFolder(client.PersonalNamespaces[0]).Create(folderName, true);
                client.Disconnect(true);
            }
            string dir = Path.Combine(Path.GetTempPath(), folderName);
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            WriteMbox(Path.Combine(dir, "a.mbox"), "a", 20);
            WriteMbox(Path.Combine(dir, "sub", "b.mbox"), "b", 15);

            var imap = new Aspose.Email.Clients.Imap.ImapClient();
            imap.Host = Host;
            imap.Port = Port;
            imap.Username = User;
            imap.Password = Pass;
            imap.SecurityOptions = Aspose.Email.Clients.SecurityOptions.None;
            Aspose.Email.Clients.Imap.ImapFolderInfo target = null;
            foreach (Aspose.Email.Clients.Imap.ImapFolderInfo info in imap.ListFolders())
            {
                if (info.Name == folderName)
                {
                    target = info;
                }
            }
            Assert.NotNull(target);

            TreeView tree = new TreeView();
            TreeNode root = tree.Nodes.Add(User);
            var folder = new UserMailBoxFolder { FolderNode = root.Nodes.Add(folderName), FolderName = folderName, folder = target };
            var form = new MBOXImportProgress();
            form.exservices = imap;
            form.MailBoxList = new List<string> { User };
            form.userMailBox = new List<UserMailBox> { new UserMailBox { username = User, RootNode = root, folderList = new List<UserMailBoxFolder> { folder } } };
            form.sourceFileListData = new List<sourceFileList>();
            form.SoftwareAs = "Trial";
            form.username = User;
            try
            {
                form.Show();
                Application.DoEvents();
                // the folder scan and the copy run as the form's background workers do, on this thread
                typeof(EMLImportProgress).GetMethod("ScanForFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { dir });
                Assert.Equal(35, form.MboxFileList.Count);
                typeof(EMLImportProgress).GetMethod("backgroundWorker1_DoWork", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, null });
            }
            finally
            {
                form.Close();
                Directory.Delete(dir, true);
            }

            using (var client = Connect())
            {
                var imported = client.GetFolder(folderName);
                imported.Open(MailKit.FolderAccess.ReadOnly);
                var subjects = imported.Fetch(0, -1, new MailKit.FetchRequest(MailKit.MessageSummaryItems.Envelope)).Select(s => s.Envelope.Subject).ToList();
                Assert.Equal(30, subjects.Count);
                Assert.Equal(20, subjects.Count(s => s.StartsWith("a-")));
                Assert.Equal(10, subjects.Count(s => s.StartsWith("b-")));
                Assert.Contains("b-10", subjects);
                imported.Close();
                imported.Delete();
                client.Disconnect(true);
            }
        }

        [Fact]
        public void Activation_AsksForEachEmptyField_AndIsRefusedWithFilledFields()
        {
            var license = new Lisense();
            var form = new ActivationForm();
            form.pd = new Product { pd_title = "SoltaRio" };
            form.lc = license;
            try
            {
                form.Show();
                Application.DoEvents();
                Control status = Find(form, "lbl_status");
                Button activate = (Button)Find(form, "btn_activate");

                activate.PerformClick();
                Assert.Equal("Please enter licence e-mail", status.Text);
                Find(form, "txt_email").Text = "buyer@example.com";
                activate.PerformClick();
                Assert.Equal("Please enter serial number", status.Text);

                Find(form, "txt_serial").Text = "ABCD-EFGH-IJKL-MNOP";
                activate.PerformClick();
                DateTime until = DateTime.Now.AddSeconds(60);
                while (!activate.Enabled && DateTime.Now < until)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.StartsWith("Activation failed", status.Text);
                Assert.Contains("trial", status.Text);
            }
            finally
            {
                form.Close();
            }
            Assert.Null(license.STATUS);
            Assert.Null(license.serial_no);
            Assert.False(new Form1().software_activation());
        }

        [Fact]
        public void AboutBox_ShowsProductTitleAndTrialState()
        {
            // the product info and licence as the unactivated main window hands them to its About box
            var main = new Form1();
            Assert.False(main.software_activation());
            var product = (Product)typeof(Form1).GetField("pd", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
            Assert.False(string.IsNullOrEmpty(product.pd_title));
            var form = new AboutBox();
            form.pd = product;
            form.lc = main.license;
            try
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal(product.pd_title, Find(form, "lbl_title").Text);
                Assert.Contains(product.pd_version, Find(form, "lbl_version").Text);
                Assert.Contains("Trial", Find(form, "lbl_license").Text);
                Assert.Equal(product.pd_about_url, Find(form, "lnk_about").Text);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
