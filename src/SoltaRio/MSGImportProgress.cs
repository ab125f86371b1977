/*
 * Collects .msg files from a chosen folder and uploads each one to a folder on an IMAP server
 * through the ImapClient the caller supplies. The browse button starts a background scan that
 * fills MboxFileList and the left grid. Once the scan sets bSearchComplete, the Start button
 * launches a second background worker. That worker loads each file as a MapiMessage, writes it to
 * a temporary .eml, appends it, and tracks each file's status plus one summary row in the right
 * grid. Both workers update controls through Invoke on btnMail. The Close button and the upload
 * loop coordinate through IsWork and IsClosing.
 */
namespace SoltaRio
{
    using Aspose.Email.Clients.Imap;
    using Aspose.Email.Mapi;
    using Aspose.Email.Storage.Mbox;
    using BrightIdeasSoftware;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SQLite;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;

    public class MSGImportProgress : Form
    {
        /// <summary>
        /// Files found by ScanForFiles, in scan order; the upload loop reads and updates their
        /// status, and the left grid shows the same objects.
        /// </summary>
        public List<ImportFileList> MboxFileList;
        /// <summary>
        /// False while a scan runs and before the first one; btnDelete_Click refuses to start an
        /// upload until it is true.
        /// </summary>
        private bool bSearchComplete;
        /// <summary>
        /// Folder chosen by GetFolderInfo; null means no usable target, and the upload loop then
        /// marks every pending file Failed without contacting the server.
        /// </summary>
        private ImapFolderInfo targetFolder;
        private string SourcePath;
        /// <summary>
        /// Empty unless at least one message was appended in the last run; the end-of-run code
        /// shows a "no record" message when it is empty.
        /// </summary>
        private string savedCount = "";
        /// <summary>
        /// True while the upload loop is iterating, so GetClose defers closing to the worker.
        /// </summary>
        private bool IsWork;
        /// <summary>
        /// Set by GetClose; the upload loop checks it before each file and closes the form itself
        /// once it stops.
        /// </summary>
        private bool IsClosing;
        private List<SavingTaskLog> SL;
        private string TempPath = "";
        private IContainer components;
        private FastObjectListView fastObjectListView1;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumn2;
        private OLVColumn olvColumn3;
        private OLVColumn olvColumn4;
        private Label lblCount;
        private Label lblInfo;
        private Button btnDelete;
        private ProgressBar progressBar1;
        private Label label7;
        private ComboBox cmbTargetMailBox;
        private GroupBox groupBox1;
        private Label label6;
        private Label label4;
        private ComboBox cmbTargetFolder;
        private Label label3;
        private GroupBox groupBox2;
        private TextBox txtOutlookSource;
        private Button btnBrowse1;
        private FastObjectListView fastObjectListView2;
        private OLVColumn olvColumn5;
        private OLVColumn olvColumn6;
        private Button btnMail;
        private Button btnClear;
        private CheckBox chkRecursive;

        public string JOBNAME { get; set; }

        /// <summary>
        /// Must already be connected before Start is pressed; SelectFolder sets its CurrentFolder,
        /// which SaveAndAppendMessage appends to.
        /// </summary>
        public ImapClient exservices { get; set; }

        public ImapFolderInfoCollection folderInfoColl { get; set; }

        public SQLiteConnection sqlite_conn { get; set; }

        public List<sourceFileList> sourceFileListData { get; set; }

        public List<clsFolderList> FolderList { get; set; }

        /// <summary>
        /// Fills the user combo on load and must hold at least one entry, because the form then
        /// selects index 0.
        /// </summary>
        public List<string> MailBoxList { get; set; }

        public List<UserMailBox> userMailBox { get; set; }

        /// <summary>
        /// Unless this is "Gold", the upload loop stops after 30 files.
        /// </summary>
        public string SoftwareAs { get; set; }

        public string username { get; set; }

        public MSGImportProgress()
        {
            savedCount = "";
            this.TempPath = "";
            this.InitializeComponent();
        }

        /// <summary>
        /// Fills the user combo and then the folder combo for the first user. Setting SelectedIndex
        /// also raises SelectedIndexChanged, which runs GetSearch. The list below is therefore
        /// built twice, and the second pass yields the same entries.
        /// </summary>
        private void MSGImportProgress_Load(object sender, EventArgs e)
        {
            this.MboxFileList = new List<ImportFileList>();
            this.SL = new List<SavingTaskLog>();
            this.TempPath = Path.GetTempPath();
            foreach (string name in this.MailBoxList)
            {
                this.cmbTargetMailBox.Items.Add(name);
            }
            this.cmbTargetMailBox.SelectedIndex = 0;
            this.cmbTargetFolder.Items.Clear();
            string text = this.cmbTargetMailBox.Text;
            foreach (UserMailBox box in this.userMailBox)
            {
                if (box.username == text)
                {
                    List<UserMailBoxFolder> folderList = box.folderList;
                    foreach (UserMailBoxFolder folder in folderList)
                    {
                        // Each pass starts again from FolderNode.FullPath, so stripping the user
                        // name never compounds across repeated calls.
                        folder.FolderPath = folder.FolderNode.FullPath;
                        string str2 = folder.FolderPath;
                        // String.Replace removes every occurrence of the user name. For example,
                        // "user1\Inbox" becomes "\Inbox". GetFolderInfo later matches against this
                        // stripped form, so this step must run before an upload.
                        str2 = str2.Replace(text, "");
                        folder.FolderPath = str2;
                        this.cmbTargetFolder.Items.Add(str2);
                    }
                    // Requires the matched user to have at least one folder; otherwise setting
                    // index 0 throws.
                    this.cmbTargetFolder.SelectedIndex = 0;
                    break;
                }
            }
        }

        /// <summary>
        /// Wired to btnMail. It drops every scanned file and empties the source grid, so a later
        /// Start has nothing to upload.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            this.MboxFileList = new List<ImportFileList>();
            this.fastObjectListView2.ClearObjects();
        }

        /// <summary>
        /// Wired to btnClear, whose caption is "Start" at first and "Complete" after a run. With
        /// "Start" it launches the upload worker. With any other caption it closes the form. Before
        /// a scan finishes it only shows a wait message.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.bSearchComplete)
            {
                if (this.btnClear.Text == "Start")
                {
                    this.lblCount.Text = "";
                    BackgroundWorker worker1 = new BackgroundWorker();
                    worker1.DoWork += new DoWorkEventHandler(this.ConOutlooksavingAndUpdateStatus);
                    worker1.RunWorkerAsync();
                    return;
                }
                base.Close();
                return;
            }
            this.lblCount.Text = "Plz wait while data is not fully uploaded inside grid";
        }

        /// <summary>
        /// Returns true only when a target folder is set and the append succeeds. Both branches
        /// call SaveAndAppendMessage, so the message class does not change the outcome. Any
        /// exception yields false.
        /// </summary>
        private bool AppendMessageToImap(string messagetype, MapiMessage msg)
        {
            try
            {
                if (this.targetFolder != null)
                {
                    try
                    {
                        if ((messagetype == "IPM.Appointment") || (messagetype == "IPM.Schedule.Meeting.Request"))
                        {
                            return this.SaveAndAppendMessage(msg);
                        }
                        else
                        {
                            return this.SaveAndAppendMessage(msg);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Writes the message to a uniquely named .eml in the temp folder and appends that file to
        /// the client's currently selected folder. It then deletes the file whether or not the
        /// append succeeds. A failed save or append returns false.
        /// </summary>
        private bool SaveAndAppendMessage(MapiMessage msgvCal)
        {
            try
            {
                string path = this.TempPath + "\\" + this.GetFormNumber() + ".eml";
                msgvCal.Save(path, Aspose.Email.SaveOptions.DefaultEml);
                try
                {
                    this.exservices.AppendMessage(this.exservices.CurrentFolder.Name, path);
                    File.Delete(path);
                    return true;
                }
                catch (Exception)
                {
                    File.Delete(path);
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Folds the 16 bytes of a new GUID into one 32-bit value by XOR-ing its four little-endian
        /// words. The result is formatted as uppercase hex with no leading zeros. For example,
        /// words 1, 2, 4 and 8 give 0xF, which becomes "F".
        /// </summary>
        public string GetFormNumber()
        {
            byte[] destinationArray = Guid.NewGuid().ToByteArray();
            uint num = (BitConverter.ToUInt32(destinationArray, 0) ^ BitConverter.ToUInt32(destinationArray, 4)) ^ (BitConverter.ToUInt32(destinationArray, 8) ^ BitConverter.ToUInt32(destinationArray, 12));
            return num.ToString("X");
        }

        /// <summary>
        /// Finds the folder whose stripped FolderPath matches, stores it in targetFolder and
        /// returns it. It returns null when nothing matches, in which case targetFolder is left
        /// unchanged by this method.
        /// </summary>
        public ImapFolderInfo GetFolderInfo(string MailboxName, string MailboxFolderName)
        {
            foreach (UserMailBox box in this.userMailBox)
            {
                if (box.username == MailboxName)
                {
                    List<UserMailBoxFolder> folderList = box.folderList;
                    foreach (UserMailBoxFolder folder in folderList)
                    {
                        if (folder.FolderPath == MailboxFolderName)
                        {
                            this.targetFolder = folder.folder;
                            return this.targetFolder;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Runs on a BackgroundWorker thread. It locks the inputs and reads the chosen user and
        /// folder, then walks MboxFileList uploading every file not already Done. It keeps one
        /// SavingTaskLog row as a summary, then restores the controls and closes the form if Close
        /// was pressed meanwhile.
        /// </summary>
        private void ConOutlooksavingAndUpdateStatus(object sender, DoWorkEventArgs e)
        {
            string filePath = "";
            string mailBoxName = "";
            string folderName = "";
            // Invoke blocks until the delegate finishes on the UI thread, so mailBoxName and
            // folderName are set before the code below reads them.
            if (this.btnMail.InvokeRequired)
            {
                this.btnMail.Invoke(new MethodInvoker(() => {
                    this.txtOutlookSource.Enabled = false;
                    this.btnBrowse1.Enabled = false;
                    this.btnMail.Enabled = false;
                    this.cmbTargetMailBox.Enabled = false;
                    this.cmbTargetFolder.Enabled = false;
                    this.btnClear.Enabled = false;
                    this.btnDelete.Enabled = true;
                    this.fastObjectListView1.Enabled = true;
                    this.fastObjectListView1.ClearObjects();
                    this.savedCount = "";
                    mailBoxName = this.cmbTargetMailBox.Text;
                    folderName = this.cmbTargetFolder.Text;
                }));
            }
            else
            {
                this.cmbTargetMailBox.Enabled = false;
                this.cmbTargetFolder.Enabled = false;
                this.txtOutlookSource.Enabled = false;
                this.btnMail.Enabled = false;
                this.btnClear.Enabled = false;
                this.btnBrowse1.Enabled = false;
                this.btnDelete.Enabled = true;
                this.fastObjectListView1.Enabled = true;
                this.fastObjectListView1.ClearObjects();
                this.savedCount = "";
                mailBoxName = this.cmbTargetMailBox.Text;
                folderName = this.cmbTargetFolder.Text;
            }
            this.SL = new List<SavingTaskLog>();
            SavingTaskLog taskLog = new SavingTaskLog();
            taskLog.FilePath = "";
            taskLog.FolderPath = "";
            taskLog.SavedCount = "0";
            taskLog.TotalCount = "0";
            taskLog.Status = "Waiting";
            this.SL.Add(taskLog);
            // TotalCount counts every listed file, including ones already Done or skipped later,
            // and progressBar1.Maximum uses the same count.
            taskLog.TotalCount = this.MboxFileList.Count<ImportFileList>().ToString();
            if (this.btnMail.InvokeRequired)
            {
                this.btnMail.Invoke(new MethodInvoker(() => {
                    this.progressBar1.Maximum = this.MboxFileList.Count<ImportFileList>();
                    this.fastObjectListView1.AddObject(taskLog);
                }));
            }
            else
            {
                this.progressBar1.Maximum = this.MboxFileList.Count<ImportFileList>();
                this.fastObjectListView1.AddObject(taskLog);
            }
            int num = 0;
            int saved = 0;
            // Cleared first so a failed lookup or folder selection leaves null rather than the
            // previous run's folder.
            this.targetFolder = null;
            if (!string.IsNullOrEmpty(folderName))
            {
                this.GetFolderInfo(mailBoxName, folderName);
                try
                {
                    // If GetFolderInfo found nothing, targetFolder is null and this line throws.
                    // The catch then keeps targetFolder null, so every file below is marked
                    // Failed.
                    this.exservices.SelectFolder(this.targetFolder.Name);
                    this.exservices.SubscribeFolder(this.exservices.CurrentFolder.Name);
                }
                catch (Exception)
                {
                    this.targetFolder = null;
                }
            }
            foreach (ImportFileList list in this.MboxFileList)
            {
                this.IsWork = true;
                if (this.IsClosing)
                {
                    break;
                }
                // Files already Done are skipped, so their rows keep that status and count toward
                // neither num nor saved.
                if (list.status != "Done")
                {
                    filePath = list.filePath;
                    list.status = "Working";
                    if (File.Exists(filePath))
                    {
                        try
                        {
                            if (this.btnMail.InvokeRequired)
                            {
                                this.btnMail.Invoke(new MethodInvoker(() => {
                                    this.btnDelete.Enabled = true;
                                    this.fastObjectListView1.Enabled = true;
                                    this.savedCount = "";
                                    this.fastObjectListView1.RefreshObject(list);
                                }));
                            }
                            else
                            {
                                this.btnDelete.Enabled = true;
                                this.fastObjectListView1.Enabled = true;
                                this.savedCount = "";
                                this.fastObjectListView1.RefreshObject(list);
                            }
                            if (this.targetFolder != null)
                            {
                                // num counts files actually attempted. It rises at most once per
                                // file, so it never exceeds progressBar1.Maximum.
                                num++;
                                if (this.IsClosing)
                                {
                                    break;
                                }
                                // The check comes after the increment, so the 31st attempted file
                                // ends the loop without being sent.
                                if ((this.SoftwareAs != "Gold") && (num > 30))
                                {
                                    break;
                                }
                                MapiMessage message = MapiMessage.FromFile(filePath);
                                // A file that fails to load or append leaves status as "Working".
                                // The check below turns it into "Failed", as it also does for a
                                // file that no longer exists.
                                if (this.AppendMessageToImap(message.MessageClass, message))
                                {
                                    taskLog.SavedCount = (++saved).ToString();
                                    list.status = "Done";
                                }
                                if (this.btnMail.InvokeRequired)
                                {
                                    this.btnMail.Invoke(new MethodInvoker(() => {
                                        this.progressBar1.Value = num;
                                        this.fastObjectListView1.RefreshObject(taskLog);
                                        this.lblCount.Text = message.Subject;
                                    }));
                                }
                                else
                                {
                                    this.progressBar1.Value = num;
                                    this.fastObjectListView1.RefreshObject(taskLog);
                                    this.lblCount.Text = message.Subject;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    if (list.status != "Done")
                    {
                        list.status = "Failed";
                    }
                }
            }
            if (saved > 0)
            {
                this.savedCount = taskLog.SavedCount;
            }
            // The summary row reads Done if even one message was appended, even when others
            // failed.
            taskLog.Status = (saved > 0) ? "Done" : "Failed";
            if (this.btnMail.InvokeRequired)
            {
                // On the worker thread the controls are restored through LoadOutlookData, which
                // leaves the summary row in place. The inline branch below also clears and
                // disables the right grid.
                this.btnMail.Invoke(new MethodInvoker(this.LoadOutlookData));
            }
            else
            {
                this.fastObjectListView1.Refresh();
                this.cmbTargetMailBox.Enabled = true;
                this.cmbTargetFolder.Enabled = true;
                this.txtOutlookSource.Enabled = true;
                this.btnBrowse1.Enabled = true;
                this.btnMail.Enabled = true;
                this.btnClear.Enabled = true;
                this.progressBar1.Value = 0;
                this.btnDelete.Enabled = true;
                this.progressBar1.Style = ProgressBarStyle.Blocks;
                this.fastObjectListView1.ClearObjects();
                this.fastObjectListView1.Enabled = false;
                this.btnClear.Text = "Complete";
                if (string.IsNullOrEmpty(this.savedCount))
                {
                    this.lblCount.Text = "No Record Found";
                }
            }
            // Completes a close that GetClose deferred because IsWork was true.
            if (this.IsClosing)
            {
                base.Invoke(new MethodInvoker(base.Close));
            }
            this.IsWork = false;
        }

        /// <summary>
        /// Wired to the Close button. It always records the request. While an upload is iterating,
        /// it leaves the actual close to the worker. Otherwise it closes immediately.
        /// </summary>
        private void GetClose(object sender, EventArgs e)
        {
            this.IsClosing = true;
            if (this.IsWork)
            {
                return;
            }
            base.Close();
        }

        /// <summary>
        /// Returns true only when the file opens read-only and the mbox reader reports at least one
        /// item. Any failure to open or parse yields false.
        /// </summary>
        public bool CheckFileMboxType(string filepath)
        {
            try
            {
                FileStream stream;
                using (stream = new FileStream(filepath, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        MboxrdStorageReader reader;
                        using (reader = new MboxrdStorageReader(stream, false))
                        {
                            if (reader.GetTotalItemsCount() > 0)
                            {
                                return true;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Adds each file with a .msg extension, in any letter case, to MboxFileList and the source
        /// grid. It then recurses into subfolders when the checkbox is ticked. An exception in one
        /// directory skips the rest of that directory and its subfolders, but the scan continues
        /// elsewhere.
        /// </summary>
        private void ScanForFiles(string path)
        {
            try
            {
                // Pauses 50 ms per directory visited, so deep trees take noticeably longer to
                // scan.
                Thread.Sleep(50);
                DirectoryInfo info = new DirectoryInfo(path);
                foreach (FileInfo info2 in info.GetFiles())
                {
                    string extension = info2.Extension;
                    if (extension.ToLower() == ".msg")
                    {
                        try
                        {
                            string fullName = info2.FullName;
                            // shortFilePath strips the chosen root; with root "C:\mail",
                            // "C:\mail\a\x.msg" is shown as "\a\x.msg".
                            ImportFileList list = new ImportFileList {
                                shortFilePath = fullName.Replace(this.SourcePath, ""),
                                filePath = fullName,
                                status = "Waiting"
                            };
                            this.MboxFileList.Add(list);
                            if (this.btnMail.InvokeRequired)
                            {
                                this.btnMail.Invoke(new MethodInvoker(() => {
                                    if (!string.IsNullOrEmpty(this.SourcePath))
                                    {
                                        this.fastObjectListView2.AddObject(list);
                                        this.fastObjectListView2.Refresh();
                                    }
                                }));
                            }
                            else if (!string.IsNullOrEmpty(this.SourcePath))
                            {
                                this.fastObjectListView2.AddObject(list);
                                this.fastObjectListView2.Refresh();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                if (this.chkRecursive.Checked)
                {
                    foreach (DirectoryInfo info3 in info.GetDirectories())
                    {
                        this.ScanForFiles(info3.FullName);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on a BackgroundWorker thread. It blocks Start during the scan and then replaces the
        /// source grid with the complete list. After that it enables Start and reports completion.
        /// </summary>
        private void LoadOutlookGrids(object sender, DoWorkEventArgs e)
        {
            this.bSearchComplete = false;
            this.ScanForFiles(this.SourcePath);
            if (this.btnMail.InvokeRequired)
            {
                this.btnMail.Invoke(new MethodInvoker(this.GetGrid));
            }
            else if (!string.IsNullOrEmpty(this.SourcePath))
            {
                this.fastObjectListView2.ClearObjects();
                this.fastObjectListView2.AddObjects(this.MboxFileList);
            }
            this.bSearchComplete = true;
            MessageBox.Show("Process Complete");
        }

        /// <summary>
        /// Each accepted folder starts a new scan. MboxFileList is not cleared here, so files from
        /// earlier folders stay queued until btnMail empties the list.
        /// </summary>
        private void GetData(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                this.SourcePath = dialog.SelectedPath;
                this.txtOutlookSource.Text = this.SourcePath;
                BackgroundWorker worker1 = new BackgroundWorker();
                worker1.DoWork += new DoWorkEventHandler(this.LoadOutlookGrids);
                worker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Handles user changes in the target combo by rebuilding the folder combo with stripped
        /// paths. This must run for a user before GetFolderInfo can match that user's folders.
        /// </summary>
        private void GetSearch(object o, EventArgs a)
        {
            string text = this.cmbTargetMailBox.Text;
            this.cmbTargetFolder.Items.Clear();
            foreach (UserMailBox box in this.userMailBox)
            {
                if (box.username == text)
                {
                    List<UserMailBoxFolder> folderList = box.folderList;
                    foreach (UserMailBoxFolder folder in folderList)
                    {
                        folder.FolderPath = folder.FolderNode.FullPath;
                        string str2 = folder.FolderPath;
                        str2 = str2.Replace(text, "");
                        folder.FolderPath = str2;
                        this.cmbTargetFolder.Items.Add(str2);
                    }
                    this.cmbTargetFolder.SelectedIndex = 0;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the handlers: the Start button calls btnDelete_Click, the
        /// Close button calls GetClose, btnMail calls btnClear_Click, and btnBrowse1 calls GetData.
        /// A user change calls GetSearch, and Load calls MSGImportProgress_Load. Grid columns bind
        /// to object properties through AspectName.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(MSGImportProgress));
            this.fastObjectListView1 = new FastObjectListView();
            this.olvColumn1 = new OLVColumn();
            this.olvColumn2 = new OLVColumn();
            this.olvColumn3 = new OLVColumn();
            this.olvColumn4 = new OLVColumn();
            this.lblCount = new Label();
            this.lblInfo = new Label();
            this.btnDelete = new Button();
            this.progressBar1 = new ProgressBar();
            this.label7 = new Label();
            this.cmbTargetMailBox = new ComboBox();
            this.groupBox1 = new GroupBox();
            this.label6 = new Label();
            this.label4 = new Label();
            this.cmbTargetFolder = new ComboBox();
            this.label3 = new Label();
            this.groupBox2 = new GroupBox();
            this.chkRecursive = new CheckBox();
            this.btnMail = new Button();
            this.fastObjectListView2 = new FastObjectListView();
            this.olvColumn5 = new OLVColumn();
            this.olvColumn6 = new OLVColumn();
            this.btnBrowse1 = new Button();
            this.txtOutlookSource = new TextBox();
            this.btnClear = new Button();
            ((ISupportInitialize) this.fastObjectListView1).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize) this.fastObjectListView2).BeginInit();
            base.SuspendLayout();
            this.fastObjectListView1.AllColumns.Add(this.olvColumn1);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn2);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn3);
            this.fastObjectListView1.AllColumns.Add(this.olvColumn4);
            this.fastObjectListView1.AllowColumnReorder = true;
            this.fastObjectListView1.AllowDrop = true;
            this.fastObjectListView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.fastObjectListView1.BorderStyle = BorderStyle.FixedSingle;
            this.fastObjectListView1.CellEditUseWholeCell = false;
            this.fastObjectListView1.Columns.AddRange(new ColumnHeader[] { this.olvColumn1, this.olvColumn2, this.olvColumn3, this.olvColumn4 });
            this.fastObjectListView1.Cursor = Cursors.Default;
            this.fastObjectListView1.FullRowSelect = true;
            this.fastObjectListView1.GridLines = true;
            this.fastObjectListView1.HeaderUsesThemes = true;
            this.fastObjectListView1.HeaderWordWrap = true;
            this.fastObjectListView1.HideSelection = false;
            this.fastObjectListView1.HighlightBackgroundColor = Color.Empty;
            this.fastObjectListView1.HighlightForegroundColor = Color.Empty;
            this.fastObjectListView1.IncludeColumnHeadersInCopy = true;
            this.fastObjectListView1.Location = new Point(0x12f, 0x6c);
            this.fastObjectListView1.Name = "fastObjectListView1";
            this.fastObjectListView1.RowHeight = 20;
            this.fastObjectListView1.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.Submenu;
            this.fastObjectListView1.ShowGroups = false;
            this.fastObjectListView1.ShowImagesOnSubItems = true;
            this.fastObjectListView1.Size = new Size(0x232, 0x107);
            this.fastObjectListView1.TabIndex = 0x22;
            this.fastObjectListView1.UseCompatibleStateImageBehavior = false;
            this.fastObjectListView1.UseSubItemCheckBoxes = true;
            this.fastObjectListView1.View = View.Details;
            this.fastObjectListView1.VirtualMode = true;
            this.olvColumn1.AspectName = "shortFilePath";
            this.olvColumn1.FillsFreeSpace = true;
            this.olvColumn1.Text = "File";
            this.olvColumn1.Width = 0x108;
            this.olvColumn2.AspectName = "status";
            this.olvColumn2.Text = "Task ";
            this.olvColumn2.Width = 100;
            this.olvColumn3.AspectName = "SavedCount";
            this.olvColumn3.Text = "Saved";
            this.olvColumn3.Width = 100;
            this.olvColumn4.AspectName = "TotalCount";
            this.olvColumn4.Text = "Total";
            this.olvColumn4.Width = 100;
            this.lblCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblCount.BorderStyle = BorderStyle.FixedSingle;
            this.lblCount.FlatStyle = FlatStyle.Flat;
            this.lblCount.ForeColor = SystemColors.Highlight;
            this.lblCount.Location = new Point(0x12f, 0x18f);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new Size(0x23c, 0x20);
            this.lblCount.TabIndex = 0x1f;
            this.lblCount.Text = "- - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - - -";
            this.lblCount.TextAlign = ContentAlignment.MiddleCenter;
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new Font("Microsoft Sans Serif", 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblInfo.Location = new Point(0x12c, 0x58);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(0x40, 0x11);
            this.lblInfo.TabIndex = 0x23;
            this.lblInfo.Text = "Press start";
            this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnDelete.BackColor = Color.Transparent;
            this.btnDelete.FlatStyle = FlatStyle.Flat;
            this.btnDelete.Font = new Font("Microsoft Sans Serif", 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnDelete.ForeColor = SystemColors.MenuHighlight;
            this.btnDelete.Location = new Point(0x261, 0x1cb);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(0x77, 0x23);
            this.btnDelete.TabIndex = 0x20;
            this.btnDelete.Text = "Close";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new EventHandler(this.GetClose);
            this.progressBar1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar1.Location = new Point(0x12f, 0x1b4);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(0x23c, 11);
            this.progressBar1.TabIndex = 30;
            this.label7.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Transparent;
            this.label7.Font = new Font("Microsoft Sans Serif", 12.25f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.label7.ForeColor = Color.Black;
            this.label7.Location = new Point(0x130, 0x179);
            this.label7.Name = "label7";
            this.label7.Size = new Size(0x7f, 0x10);
            this.label7.TabIndex = 0x21;
            this.label7.Text = "Currect activity:";
            this.cmbTargetMailBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTargetMailBox.FormattingEnabled = true;
            this.cmbTargetMailBox.Location = new Point(0x94, 0x13);
            this.cmbTargetMailBox.Name = "cmbTargetMailBox";
            this.cmbTargetMailBox.Size = new Size(0x19e, 0x15);
            this.cmbTargetMailBox.TabIndex = 0x24;
            this.cmbTargetMailBox.SelectedIndexChanged += new EventHandler(this.GetSearch);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.cmbTargetFolder);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cmbTargetMailBox);
            this.groupBox1.Location = new Point(0x12f, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x23c, 0x51);
            this.groupBox1.TabIndex = 0x25;
            this.groupBox1.TabStop = false;
            this.label6.AutoSize = true;
            this.label6.Location = new Point(9, 0x33);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x74, 13);
            this.label6.TabIndex = 0x27;
            this.label6.Text = "Target Email Folder :";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(7, 0x16);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x54, 13);
            this.label4.TabIndex = 0x25;
            this.label4.Text = "Target User :";
            this.cmbTargetFolder.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTargetFolder.FormattingEnabled = true;
            this.cmbTargetFolder.Location = new Point(0x94, 0x2e);
            this.cmbTargetFolder.Name = "cmbTargetFolder";
            this.cmbTargetFolder.Size = new Size(0x19e, 0x15);
            this.cmbTargetFolder.TabIndex = 0x26;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(11, 12);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0xdf, 13);
            this.label3.TabIndex = 0x26;
            this.label3.Text = "Please select the user who will import the data";
            this.groupBox2.Controls.Add(this.chkRecursive);
            this.groupBox2.Controls.Add(this.btnMail);
            this.groupBox2.Controls.Add(this.fastObjectListView2);
            this.groupBox2.Controls.Add(this.btnBrowse1);
            this.groupBox2.Controls.Add(this.txtOutlookSource);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new Point(5, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(0x11a, 0x1ee);
            this.groupBox2.TabIndex = 0x27;
            this.groupBox2.TabStop = false;
            this.chkRecursive.AutoSize = true;
            this.chkRecursive.Checked = true;
            this.chkRecursive.CheckState = CheckState.Checked;
            this.chkRecursive.Location = new Point(9, 0x39);
            this.chkRecursive.Name = "chkRecursive";
            this.chkRecursive.Size = new Size(0xc1, 0x11);
            this.chkRecursive.TabIndex = 0x2b;
            this.chkRecursive.Text = "Recursively Folders Also";
            this.chkRecursive.UseVisualStyleBackColor = true;
            this.btnMail.FlatStyle = FlatStyle.Flat;
            this.btnMail.Image = (Image) manager.GetObject("btnMail.Image");
            this.btnMail.Location = new Point(0xfb, 0x1d);
            this.btnMail.Name = "btnMail";
            this.btnMail.Size = new Size(0x1c, 0x17);
            this.btnMail.TabIndex = 0x2a;
            this.btnMail.UseVisualStyleBackColor = true;
            this.btnMail.Click += new EventHandler(this.btnClear_Click);
            this.fastObjectListView2.AllColumns.Add(this.olvColumn5);
            this.fastObjectListView2.AllColumns.Add(this.olvColumn6);
            this.fastObjectListView2.AllowColumnReorder = true;
            this.fastObjectListView2.AllowDrop = true;
            this.fastObjectListView2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.fastObjectListView2.BorderStyle = BorderStyle.FixedSingle;
            this.fastObjectListView2.CellEditUseWholeCell = false;
            this.fastObjectListView2.Columns.AddRange(new ColumnHeader[] { this.olvColumn5, this.olvColumn6 });
            this.fastObjectListView2.Cursor = Cursors.Default;
            this.fastObjectListView2.FullRowSelect = true;
            this.fastObjectListView2.GridLines = true;
            this.fastObjectListView2.HeaderUsesThemes = true;
            this.fastObjectListView2.HeaderWordWrap = true;
            this.fastObjectListView2.HideSelection = false;
            this.fastObjectListView2.HighlightBackgroundColor = Color.Empty;
            this.fastObjectListView2.HighlightForegroundColor = Color.Empty;
            this.fastObjectListView2.IncludeColumnHeadersInCopy = true;
            this.fastObjectListView2.Location = new Point(9, 0x5e);
            this.fastObjectListView2.Name = "fastObjectListView2";
            this.fastObjectListView2.RowHeight = 20;
            this.fastObjectListView2.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.Submenu;
            this.fastObjectListView2.ShowGroups = false;
            this.fastObjectListView2.ShowImagesOnSubItems = true;
            this.fastObjectListView2.Size = new Size(0x108, 0x18a);
            this.fastObjectListView2.TabIndex = 0x29;
            this.fastObjectListView2.UseCompatibleStateImageBehavior = false;
            this.fastObjectListView2.UseSubItemCheckBoxes = true;
            this.fastObjectListView2.View = View.Details;
            this.fastObjectListView2.VirtualMode = true;
            this.olvColumn5.AspectName = "shortFilePath";
            this.olvColumn5.Text = "File";
            this.olvColumn5.Width = 0xcc;
            this.olvColumn6.AspectName = "status";
            this.olvColumn6.Text = "Task";
            this.btnBrowse1.FlatStyle = FlatStyle.Flat;
            this.btnBrowse1.Image = (Image) manager.GetObject("btnBrowse1.Image");
            this.btnBrowse1.Location = new Point(0xdf, 0x1d);
            this.btnBrowse1.Name = "btnBrowse1";
            this.btnBrowse1.Size = new Size(0x1a, 0x17);
            this.btnBrowse1.TabIndex = 40;
            this.btnBrowse1.UseVisualStyleBackColor = true;
            this.btnBrowse1.Click += new EventHandler(this.GetData);
            this.txtOutlookSource.Location = new Point(9, 0x1f);
            this.txtOutlookSource.Name = "txtOutlookSource";
            this.txtOutlookSource.Size = new Size(0xd3, 20);
            this.txtOutlookSource.TabIndex = 0x27;
            this.btnClear.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClear.BackColor = Color.Transparent;
            this.btnClear.FlatStyle = FlatStyle.Flat;
            this.btnClear.Font = new Font("Microsoft Sans Serif", 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnClear.ForeColor = SystemColors.MenuHighlight;
            this.btnClear.Location = new Point(0x1c3, 0x1cb);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(140, 0x22);
            this.btnClear.TabIndex = 0x28;
            this.btnClear.Text = "Start";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new EventHandler(this.btnDelete_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x36d, 0x1f6);
            base.Controls.Add(this.btnClear);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.fastObjectListView1);
            base.Controls.Add(this.lblCount);
            base.Controls.Add(this.lblInfo);
            base.Controls.Add(this.btnDelete);
            base.Controls.Add(this.progressBar1);
            base.Controls.Add(this.label7);
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Name = "MSGImportProgress";
            this.Text = "Mail Import Tool";
            base.Load += new EventHandler(this.MSGImportProgress_Load);
            ((ISupportInitialize) this.fastObjectListView1).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize) this.fastObjectListView2).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Called through Invoke at the end of an upload run to re-enable the inputs and reset the
        /// progress bar. It also switches the Start button's caption to "Complete", so its next
        /// click closes the form.
        /// </summary>
        private void LoadOutlookData()
        {
            this.fastObjectListView1.Refresh();
            this.txtOutlookSource.Enabled = true;
            this.btnBrowse1.Enabled = true;
            this.btnMail.Enabled = true;
            this.cmbTargetMailBox.Enabled = true;
            this.cmbTargetFolder.Enabled = true;
            this.btnClear.Enabled = true;
            this.progressBar1.Value = 0;
            this.btnDelete.Enabled = true;
            this.progressBar1.Style = ProgressBarStyle.Blocks;
            this.btnClear.Text = "Complete";
            if (string.IsNullOrEmpty(this.savedCount))
            {
                this.lblCount.Text = "No Outlook Record Found";
            }
        }

        /// <summary>
        /// Called through Invoke after a scan; it replaces the source grid's contents with the
        /// whole MboxFileList only when a source path was chosen.
        /// </summary>
        private void GetGrid()
        {
            if (!string.IsNullOrEmpty(this.SourcePath))
            {
                this.fastObjectListView2.ClearObjects();
                this.fastObjectListView2.AddObjects(this.MboxFileList);
            }
        }
    }
}
