using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SoltaRio.Tests
{
    // Start: the unactivated program names itself trial and shows the trial dialog with the product.
    public class StartTests
    {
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
                        dialogText = open.Controls.Find(StringLookup.ResourceTable.GetString(44), true)[0].Text;
                        open.Close();
                        return;
                    }
                };
                timer.Start();
                typeof(Form1).GetMethod("UpdateActivationState", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                timer.Dispose();

                Assert.Contains("Trial", form.Text);
                Assert.NotNull(dialogText);
                Assert.Equal("You are evaluating : SoltaRio PST to IMAP Migration Tool", dialogText);
            }
        }
    }
}
