using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace SoltaRio.Tests
{
    // The main window's own jobs: start, switch account, the source PST list.
    public class MainWindowTests
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void Start_Unactivated_ShowsTrialTitleAndTheTrialDialog()
        {
            using (var form = new Form1())
            {
                string dialogText = null;
                var timer = new Timer { Interval = 100 };
                timer.Tick += (o, e) =>
                {
                    foreach (Form open in Application.OpenForms)
                    {
                        if (!(open is EvaluationsDlg)) continue;
                        timer.Stop();
                        dialogText = open.Controls.Find(StringLookup.ResourceTable.ResolveString(44), true)[0].Text;
                        open.Close();
                        return;
                    }
                };
                timer.Start();
                Call(form, "UpdateActivationState");
                timer.Dispose();

                Assert.Contains("Trial", form.Text);
                Assert.NotNull(dialogText);
                Assert.Equal("You are evaluating : SoltaRio PST to IMAP Migration Tool", dialogText);
            }
        }

        [Fact]
        public void SwitchAccount_EmptiesTheTreeAndLetsANewLoginStart()
        {
            using (var form = new Form1())
            {
                form.connecting_thread = true;
                Field<TreeView>(form, "treeView1").Nodes.Add("tester");
                var source = new sourceFileList { FilePath = "/data/a.pst", Mailbox = "tester" };
                Field<List<sourceFileList>>(form, "sourceFileListData").Add(source);
                Field<FastObjectListView>(form, "listViewSourceFile").AddObject(source);
                Call(form, "Tsbimapswitch_Click", null, System.EventArgs.Empty);

                Assert.Empty(Field<TreeView>(form, "treeView1").Nodes);
                Assert.Empty(Field<FastObjectListView>(form, "listViewSourceFile").Items);
                Assert.Empty(Field<List<sourceFileList>>(form, "sourceFileListData")); // no hidden file goes to the next account
                Assert.False(form.connecting_thread);
                Assert.True(Field<ToolStripButton>(form, "tsbLogin").Enabled);
                Assert.False(Field<ToolStripButton>(form, "tsbimapswitch").Enabled);
            }
        }

        [Fact]
        public void ServerCertificate_AnInvalidOneIsRefusedEvenWhenTheUserWouldAccept_AndOnlyTls12IsOffered()
        {
            using (var form = new Form1())
            {
                Assert.Equal(SecurityProtocolType.Tls12, ServicePointManager.SecurityProtocol);
                var timer = new Timer { Interval = 100 };
                timer.Tick += (o, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                    {
                        foreach (Button button in open.Controls.OfType<Button>().Where(b => b.Text.Contains("Yes") || b.Text.Contains("OK")).OrderBy(b => b.Text.Contains("Yes") ? 0 : 1).Take(1))
                        {
                            button.PerformClick();
                        }
                    }
                };
                timer.Start();
                bool accepted = ServicePointManager.ServerCertificateValidationCallback(this, null, null, SslPolicyErrors.RemoteCertificateChainErrors);
                timer.Dispose();
                Assert.False(accepted);
                Assert.True(ServicePointManager.ServerCertificateValidationCallback(this, null, null, SslPolicyErrors.None));
            }
        }

        [Fact]
        public void AddFolder_ListsEveryPstMappedToTheOneMailbox_RemoveAndClearEmptyTheList()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pstdir-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "a.pst"), "");
            File.WriteAllText(Path.Combine(dir, "B.PST"), "");
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "");
            using (var form = new Form1())
            {
                form.MailBoxList.Add("tester");
                var list = Field<FastObjectListView>(form, "listViewSourceFile");
                var data = Field<List<sourceFileList>>(form, "sourceFileListData");
                Call(form, "LoadPSTFilesFromDir", dir);

                Assert.Equal(2, data.Count);
                Assert.All(data, s => Assert.Equal("tester", s.Mailbox));
                Assert.Equal(2, list.Items.Count);

                list.SelectedObject = data[0];
                Call(form, "btnremove_Click", null, System.EventArgs.Empty);
                Assert.Single(data);
                Assert.Single(list.Items);

                Call(form, "btnclear_Click", null, System.EventArgs.Empty);
                Assert.Empty(data);
                Assert.Empty(list.Items);
            }
            Directory.Delete(dir, true);
        }

        static T Field<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, Flags).GetValue(form);
        }

        static void Call(Form1 form, string name, params object[] args)
        {
            typeof(Form1).GetMethod(name, Flags).Invoke(form, args);
        }
    }
}
