using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using StringLookup;
using Xunit;

namespace SoltaRio.Tests
{
    // The string table (src/StringLookup/ResourceTable.cs) through the program's own forms.
    public class StringTableTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        [Fact]
        public void Form1_Constructs_WithMenusToolbarAndSourceList()
        {
            RunUi(() =>
            {
                using (var f = new Form1())
                {
                    Assert.Equal("SoltaRio PST to IMAP Migration Tool", f.Text);
                    Assert.Equal("Import", F<ToolStripDropDownButton>(f, "tsbimport").Text);
                    Assert.Contains("IMAP", F<Label>(f, "lblfooter").Text);
                    Assert.Equal("FilePath", F<BrightIdeasSoftware.OLVColumn>(f, "olvColumn1").AspectName);
                    Assert.Equal(16, F<ImageList>(f, "imageList1").Images.Count);
                    Assert.Equal(".pst", F<string>(f, "selecteditemval"));
                    Assert.Equal("Demo", F<string>(f, "softwareAs"));
                }
            });
        }

        [Fact]
        public void OtherForms_Construct_WithTheirTexts()
        {
            RunUi(() =>
            {
                using (var p = new ImportProgress())
                {
                    Assert.Equal("Importing PST files into IMAP mailbox", p.Text);
                    var cols = F<ListView>(p, "listProgress").Columns;
                    Assert.Equal("FolderPath", ((BrightIdeasSoftware.OLVColumn)cols[0]).AspectName);
                    Assert.Equal("SavedCount", ((BrightIdeasSoftware.OLVColumn)cols[2]).AspectName);
                }
                using (var m = new MboxMapping())
                {
                    Assert.Equal("MBOX Mapping", m.Text);
                    Assert.Equal("OK", F<Button>(m, "btnMap").Text);
                    Assert.Equal(72, F<ComboBox>(m, "cmbMailboxName").Items.Count);
                    m.NodeData = new sourceFileList { FilePath = "/a.mbox" };
                    m.MailBoxList = new List<string> { "u@example.com" };
                    Load(m, "MboxMapping_Load");
                    Assert.Equal(2, F<ComboBox>(m, "cmbMailboxName").Items.Count);
                }
                using (var d = new EvaluationsDlg())
                {
                    d.ProductInfo = new Product { pd_title = "SoltaRio" };
                    Load(d, "EvaluationsDlg_Load");
                    Assert.Equal("Evaluation Reminder", d.Text);
                    Assert.Equal("You are evaluating : SoltaRio", F<Label>(d, "lblTitle").Text);
                }
            });
        }

        [Fact]
        public void EveryIdInTheSources_HasText()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "SoltaRio.csproj"))) dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
            var ids = new SortedSet<int>();
            foreach (string file in Directory.GetFiles(Path.Combine(dir, "src"), "*.cs", SearchOption.AllDirectories))
                foreach (Match m in Regex.Matches(File.ReadAllText(file), @"ResolveString\((\d+)\)"))
                    ids.Add(int.Parse(m.Groups[1].Value));
            Assert.True(ids.Count >= 449, "ids found: " + ids.Count);
            foreach (int id in ids)
            {
                string text = ResourceTable.ResolveString(id);
                Assert.NotNull(text);
            }
            Assert.Throws<KeyNotFoundException>(() => ResourceTable.ResolveString(3));
        }

        [Fact]
        public void JobTexts_ProductXml_ExampleHosts_NoLicence()
        {
            // PSTFileMigration opens the import form only if the button text survives Replace(832, "")
            Assert.Equal(ResourceTable.ResolveString(19126), ResourceTable.ResolveString(19126).Replace(ResourceTable.ResolveString(832), ""));
            Assert.NotEqual(ResourceTable.ResolveString(1100), ResourceTable.ResolveString(12810));
            var product = XDocument.Parse(ResourceTable.ResolveString(22470)).Root;
            Assert.Equal(ResourceTable.ResolveString(23790), product.Name.LocalName);
            foreach (int id in new[] { 23808, 23828, 23852, 23874, 23894, 23918, 23942, 23974, 24002, 24034 })
                Assert.False(string.IsNullOrEmpty(product.Element(ResourceTable.ResolveString(id)).Value));
            foreach (Match m in Regex.Matches(ResourceTable.ResolveString(22470) + ResourceTable.ResolveString(22322), @"(?<=//|@)[\w.-]+"))
                Assert.Matches(@"(^|\.)example\.com$", m.Value);
            string licence = ResourceTable.ResolveString(24060).Replace(" ", "+");
            Assert.Throws<FormatException>(() => Convert.FromBase64String(licence));
        }

        private static T F<T>(object owner, string name)
        {
            var field = owner.GetType().GetField(name, Any);
            Assert.NotNull(field);
            return (T)field.GetValue(owner);
        }

        // runs a Load handler without showing the form
        private static void Load(Form form, string handler)
        {
            form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        private static void RunUi(Action body)
        {
            Exception failure = null;
            var thread = new Thread(() => { try { body(); } catch (Exception ex) { failure = ex; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "UI thread timed out");
            if (failure != null) throw new Exception(failure.Message, failure);
        }
    }
}
