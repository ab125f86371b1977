using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Xunit;

namespace SoltaRio.Tests
{
    // The list-view replacement (stubs/ObjectListView) through the program's own forms.
    public class ListViewTests
    {
        private const string Mailbox = "user@example.test";

        [Fact]
        public void Form1SourceList_ShowsAddedRow_AndColumnMappingReadsItBack()
        {
            RunUi(() =>
            {
                using (var form = new Form1())
                {
                    form.MailBoxList.Add(Mailbox);
                    var list = Field<FastObjectListView>(form, "listViewSourceFile");
                    var data = Field<List<sourceFileList>>(form, "sourceFileListData");

                    // as Form1 adds a PST: the row first, then the automatic mapping and a refresh
                    var s = new sourceFileList { FilePath = "/data/archive.pst", FileName = "archive", Status = "Ready" };
                    list.AddObject(s);
                    list.SelectedObject = s;
                    data.Add(s);
                    Assert.Equal("", list.Items[0].SubItems[1].Text);
                    s.Mailbox = form.AutoPSTFileMapping(s.FileName);
                    list.RefreshObject(s);
                    list.RefreshObject(new sourceFileList()); // not in the list: ignored

                    Assert.Single(list.Items.All());
                    Assert.Equal("/data/archive.pst", list.Items[0].Text);
                    Assert.Equal(Mailbox, list.Items[0].SubItems[1].Text);
                    Assert.Equal("Ready", list.Items[0].SubItems[2].Text);
                    Assert.Same(s, list.SelectedObject);

                    // ColumnMapping reads the selected row back and opens Mapping with it
                    string seenFile = null, seenMailbox = null;
                    var timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (o, e) =>
                    {
                        foreach (Form open in Application.OpenForms)
                        {
                            var mapping = open as Mapping;
                            if (mapping == null) continue;
                            timer.Stop();
                            seenFile = mapping.CurrentPSTFile;
                            seenMailbox = mapping.OutlookMappingText;
                            mapping.Close();
                            return;
                        }
                    };
                    timer.Start();
                    form.ColumnMapping();
                    timer.Dispose();
                    Assert.Equal("/data/archive.pst", seenFile);
                    Assert.Equal(Mailbox, seenMailbox);

                    list.RemoveObject(s);
                    Assert.Empty(list.Items.All());
                    Assert.Null(list.SelectedObject);
                }
            });
        }

        [Fact]
        public void MappingFolderList_UncheckingAFolderClearsItsFolderFilter()
        {
            RunUi(() =>
            {
                var folders = new List<clsFolderList>
                {
                    new clsFolderList { folderPath = "Inbox", itemCount = 3, folderFilter = true },
                    new clsFolderList { folderPath = "Sent Items", itemCount = 2, folderFilter = true },
                };
                var node = new sourceFileList { FilePath = "/data/archive.pst", Mailbox = Mailbox, applyfilter = true, Folder = folders };
                using (var mapping = new Mapping())
                {
                    mapping.NodeData = node;
                    mapping.MailBoxList = new List<string> { Mailbox };
                    mapping.OutlookMappingText = Mailbox;
                    mapping.Show();
                    Application.DoEvents();

                    var list = Field<FastObjectListView>(mapping, "olvFolders");
                    Assert.Equal(2, list.Items.Count);
                    Assert.Equal("Sent Items", list.Items[1].Text);
                    Assert.Equal("2", list.Items[1].SubItems[1].Text);
                    Assert.True(list.Items[0].Checked);
                    Assert.True(list.Items[1].Checked);

                    list.Items[1].Checked = false; // the user unchecks "Sent Items"
                    Application.DoEvents();
                    Assert.False(folders[1].folderFilter);
                    Assert.True(folders[0].folderFilter);

                    list.Items[1].Checked = true;
                    Assert.True(folders[1].folderFilter);
                    mapping.Close();
                }
            });
        }

        private static T Field<T>(object owner, string name)
        {
            var field = owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            Assert.NotNull(field);
            return (T)field.GetValue(owner);
        }

        // WinForms on its own STA thread, as the program runs it.
        private static void RunUi(Action body)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception ex) { failure = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "the form did not finish in 60 s");
            if (failure != null) throw new Exception(failure.Message, failure);
        }
    }

    internal static class ListViewItemsExtensions
    {
        public static IEnumerable<ListViewItem> All(this ListView.ListViewItemCollection items)
        {
            foreach (ListViewItem item in items) yield return item;
        }
    }
}
