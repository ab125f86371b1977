/*
 * Imports EML files from a local folder into a chosen IMAP mailbox folder through a Windows Forms
 * dialog. Load fills the mailbox and folder drop-downs from userMailBox and rewrites each folder's
 * FolderPath so GetFolderInfo can match it later. Choosing a source folder starts a background
 * scan that gathers .eml files into MboxFileList, and Copy is accepted only after that scan sets
 * FileListScanned. The copy worker then selects the target IMAP folder and loads each pending
 * file. It converts the file to a MapiMessage, writes that to a temporary .eml file and appends it
 * to the server folder, tracking status per file and in one summary row. UI updates from both
 * workers go through Invoke.
 */
using System; //needed
using Aspose.Email.Mapi;
using Aspose.Email;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using BrightIdeasSoftware;
using System.ComponentModel;
using System.Data.SQLite;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Clients.Imap;

namespace SoltaRio
{
    public class EMLImportProgress : System.Windows.Forms.Form
    {
        /// <summary>
        /// Files found by ScanForFiles, shared by the scan worker, the copy worker and the clear
        /// button. Each added folder appends to it until Clear replaces it, so scanning the same
        /// folder twice lists its files twice.
        /// </summary>
        public List<ImportFileList> MboxFileList;
		/// <summary>
		/// Server folder set by GetFolderInfo during the copy run. When it is null no file is
		/// loaded or appended, and every pending file ends as Failed.
		/// </summary>
		Aspose.Email.Clients.Imap.ImapFolderInfo targetFolder;
        /// <summary>
        /// Folder picked in the browser dialog. It is also the prefix stripped from each full path
        /// to build the short path shown in the file list.
        /// </summary>
        string savetopath;
        string orgNamePath;
        /// <summary>
        /// Set inside the copy loop so that btnCancel_Click only flags cancellation and leaves
        /// closing the form to the worker once the loop stops.
        /// </summary>
        bool CopyingWhileScan;
        bool Canceled;
        List<SavingTaskLog> savingTaskLog;
        /// <summary>
        /// Set in Load from the system temp path, which ends with a directory separator, so
        /// SaveAndAppendMessage can append a file name to it directly.
        /// </summary>
        string tempPath;
        /// <summary>
        /// False until a scan worker finishes. btnCopy_Click refuses to start copying while it is
        /// false, including before any folder has been added.
        /// </summary>
        bool FileListScanned;

        private System.ComponentModel.IContainer components = null;
        private BrightIdeasSoftware.FastObjectListView olvList;
        private BrightIdeasSoftware.OLVColumn olvColumnFilePath;
        private BrightIdeasSoftware.OLVColumn olvColumnSavedCount;
        private BrightIdeasSoftware.OLVColumn olvColumnTotalCount;
        private BrightIdeasSoftware.OLVColumn olvColumnStatus;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ComboBox cbMailbox;
        private System.Windows.Forms.GroupBox grpTargetMailbox;
        private System.Windows.Forms.Label lblMailbox;
        private System.Windows.Forms.Label lblMailboxFolder;
        private System.Windows.Forms.ComboBox cbMailboxFolder;
        protected System.Windows.Forms.Label lblSelectFolder;
        private System.Windows.Forms.GroupBox grpSource;
        private System.Windows.Forms.TextBox txtSavetopath;
        private System.Windows.Forms.Button btnAddfolder;
        private BrightIdeasSoftware.FastObjectListView olvFilelist;
        private BrightIdeasSoftware.OLVColumn olvColumnFile;
        private BrightIdeasSoftware.OLVColumn olvColumnFileStatus;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnClearList;
        protected System.Windows.Forms.CheckBox chkIncludeSubFodlers;

        public string JOBNAME { get; set; }
        /// <summary>
        /// IMAP client used for SelectFolder, SubscribeFolder and AppendMessage. It is expected to
        /// be connected before copying starts.
        /// </summary>
        public ImapClient exservices { get; set; }
        public ImapFolderInfoCollection folderInfoColl { get; set; }
        public SQLiteConnection sqlite_conn { get; set; }
        public List<sourceFileList> sourceFileListData { get; set; }
        public List<clsFolderList> FolderList { get; set; }
        public List<String> MailBoxList { get; set; }
        /// <summary>
        /// Per-user folder lists. Load and cbMailbox_SelectedIndexChanged rewrite each folder's
        /// FolderPath, and GetFolderInfo compares against that rewritten value.
        /// </summary>
        public List<UserMailBox> userMailBox { get; set; }
        /// <summary>
        /// Unless this equals REFLEX, the copy worker stops after 30 loaded messages.
        /// </summary>
        public String SoftwareAs { get; set; }
        public string username { get; set; }
        public EMLImportProgress()
        {
            orgNamePath = "";
            tempPath = "";
            // Required for Windows Form Designer support
            InitializeComponent();
        }
        /// <summary>
        /// Needs at least one entry in MailBoxList. If the first mailbox is found in userMailBox,
        /// it also needs at least one folder, or setting SelectedIndex to 0 throws.
        /// </summary>
        void EMLImportProgress_Load(object sender, EventArgs e)
        {
           
            MboxFileList = new List<ImportFileList>();
            savingTaskLog = new List<SavingTaskLog>();
            tempPath = System.IO.Path.GetTempPath();

            foreach (string userEx in MailBoxList)
            {
                cbMailbox.Items.Add(userEx);
            }
            // Changing the index raises cbMailbox_SelectedIndexChanged, which fills the folder box
            // once. The Clear below discards those entries so the loop refills the box without
            // duplicates.
            cbMailbox.SelectedIndex = 0;
            cbMailboxFolder.Items.Clear();
            string _username = cbMailbox.Text;

            foreach (UserMailBox box in userMailBox)
            {
                if (box.username == _username)
                {
                    List<UserMailBoxFolder> folderList = box.folderList;
                    foreach (UserMailBoxFolder folder in folderList)
                    {
                        folder.FolderPath = folder.FolderNode.FullPath;
                        string folderpath = folder.FolderPath;
                        // Replace removes every occurrence of the user name. For user1, a full
                        // path user1\Inbox becomes \Inbox, and that stripped form is what the
                        // combo shows and GetFolderInfo compares.
                        folderpath = folderpath.Replace(_username, "");
                        folder.FolderPath = folderpath;
                        cbMailboxFolder.Items.Add(folderpath);
                    }
                    cbMailboxFolder.SelectedIndex = 0;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns true only when a target folder is set and SaveAndAppendMessage succeeds. Any
        /// exception is swallowed and reported as false.
        /// </summary>
        private bool AppendMessageToImap(string strContainer, MapiMessage mailMsg)
        {
            try
            {
                if (targetFolder != null)
                {
                    try
                    {
                        if (strContainer == "IPM.Note" || strContainer == "REPORT.IPM.NOTE.IPNNRN")
                        {
                            return SaveAndAppendMessage(mailMsg);
                        }
                        else
                        {
                            return SaveAndAppendMessage(mailMsg);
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
        /// AppendMessage receives the path of a temporary EML file that is written first. The
        /// message goes to the client's current folder, which the copy worker set with
        /// SelectFolder. The temp file is deleted whether the append succeeds or throws. If saving
        /// itself throws, the method returns false and deletes nothing.
        /// </summary>
        private bool SaveAndAppendMessage(MapiMessage mailMsg)
        {
            try
            {
                string saveeml = tempPath + "Outlook_" + GetFormNumber() + ".eml";
                mailMsg.Save(saveeml, SaveOptions.DefaultEml);
                try
                {
                    exservices.AppendMessage(exservices.CurrentFolder.Name, saveeml);
                    File.Delete(saveeml);
                    return true;
                }
                catch (Exception)
                {
                    File.Delete(saveeml);
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Builds an 8-digit uppercase hex tag by XOR-ing the four 32-bit words of a new GUID. For
        /// words 0x1, 0x2, 0x4 and 0x8 the result is 0000000F. SaveAndAppendMessage uses it to give
        /// each temporary file a distinct name.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] buffer = Guid.NewGuid().ToByteArray();
            uint iRoot = BitConverter.ToUInt32(buffer, 0) ^
            BitConverter.ToUInt32(buffer, 4) ^
            BitConverter.ToUInt32(buffer, 8) ^
            BitConverter.ToUInt32(buffer, 12);
            string s = iRoot.ToString("X8");
            return s;
        }

        /// <summary>
        /// Besides returning the match, stores it in targetFolder, which is the value the copy
        /// worker actually uses. On no match it returns null and leaves targetFolder unchanged. The
        /// worker clears the field beforehand, so a miss makes targetFolder.Name throw, and the
        /// catch there keeps the field null.
        /// </summary>
        public ImapFolderInfo GetFolderInfo(string MailboxName, string MailboxFolderName)
        {
            foreach (UserMailBox box in userMailBox)
            {
                if (box.username == MailboxName)
                {
                    List<UserMailBoxFolder> folderList = box.folderList;
                    foreach (UserMailBoxFolder folder in folderList)
                    {
                        if (folder.FolderPath == MailboxFolderName)
                        {
                            targetFolder = folder.folder;
                            return targetFolder;
                        }
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Runs on a BackgroundWorker thread, so every control access goes through Invoke whenever
        /// InvokeRequired is true.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
           
            String Currentfile = "";
            string _username = "";
            string _userfoldername = "";

            // Inputs are disabled and the combo selections are read on the UI thread before any
            // IMAP work, so the chosen mailbox and folder cannot change mid-run.
            if (btnCancel.InvokeRequired)
            {
                btnCancel.Invoke((MethodInvoker)(() =>
                {
                    txtSavetopath.Enabled = false;
                    btnAddfolder.Enabled = false;
                    btnClearList.Enabled = false;
                    cbMailbox.Enabled = false;
                    cbMailboxFolder.Enabled = false;
                    btnCopy.Enabled = false;
                    btnCancel.Enabled = true;
                    olvList.Enabled = true;
                    olvList.ClearObjects();
                    orgNamePath = "";
                    _username = cbMailbox.Text;
                    _userfoldername = cbMailboxFolder.Text;
                }));
            }
            else
            {
                txtSavetopath.Enabled = false;
                btnAddfolder.Enabled = false;
                btnClearList.Enabled = false;
                cbMailbox.Enabled = false;
                cbMailboxFolder.Enabled = false;
                btnCopy.Enabled = false;
                btnCancel.Enabled = true;
                olvList.Enabled = true;
                olvList.ClearObjects();
                orgNamePath = "";
                _username = cbMailbox.Text;
                _userfoldername = cbMailboxFolder.Text;
            }

            // One summary row covers the whole run. TotalCount is the number of listed files,
            // SavedCount is the running count of appended messages, and Status is the final
            // outcome.
            List<SavingTaskLog> aSaveTaskLogList = new List<SavingTaskLog>();
            SavingTaskLog savingResult = new SavingTaskLog();
            savingResult.FilePath = "";
            savingResult.FolderPath="";
            savingResult.SavedCount = "";
            savingResult.TotalCount = "";
            savingResult.Status = "Initilized";
            aSaveTaskLogList.Add(savingResult);

            savingResult.TotalCount = MboxFileList.Count().ToString();
            if (btnCancel.InvokeRequired)
            {
                btnCancel.Invoke((MethodInvoker)(() =>
                {
                    progressBar1.Maximum = MboxFileList.Count();
                    olvList.AddObject(savingResult);
                }));
            }
            else
            {
                progressBar1.Maximum = MboxFileList.Count();
                olvList.AddObject(savingResult);
            }

            // sr counts messages loaded from disk and drives both the progress bar and the
            // 30-message cap. saved counts successful appends.
            int sr = 0;
            int saved = 0;
			targetFolder = null;
            // With no folder chosen, targetFolder stays null and every pending file falls through
            // to Failed.
            if (string.IsNullOrEmpty(_userfoldername) == false)
            {
                GetFolderInfo(_username, _userfoldername);
                try
                {
                    // Selecting the folder makes it the client's CurrentFolder, which
                    // SaveAndAppendMessage appends to. Any failure here, including a null
                    // targetFolder after a lookup miss, leaves no target.
                    exservices.SelectFolder(targetFolder.Name);
                    exservices.SubscribeFolder(exservices.CurrentFolder.Name);
                }
                catch (Exception)
                {
                    targetFolder = null;
                }
            }

            foreach (ImportFileList sourceFilestr in MboxFileList)
            {
                CopyingWhileScan = true;
                if (Canceled)
                {
                    break;
                }
                // Files already marked Copied are skipped; Pending and Failed ones are processed.
                if (sourceFilestr.status != "Copied")
                {
                    Currentfile = sourceFilestr.filePath;
                    sourceFilestr.status = "Copying";
                    // A file that has disappeared since the scan is not opened and ends as Failed
                    // below.
                    if (File.Exists(Currentfile))
                    {
                        try
                        {
                            if (btnCancel.InvokeRequired)
                            {
                                btnCancel.Invoke((MethodInvoker)(() =>
                                {
                                    btnCancel.Enabled = true;
                                    olvList.Enabled = true;
                                    olvList.RefreshObject(sourceFilestr);
                                    orgNamePath = "";
                                }));
                            }
                            else
                            {
                               btnCancel.Enabled = true;
                               olvList.Enabled = true;
                               orgNamePath = "";
                               olvList.RefreshObject(sourceFilestr);
                            }
							if (targetFolder != null)
							{
                                MailMessage message = MailMessage.Load(Currentfile);
                                sr++;
                                if (Canceled)
                                    break;
                                // sr was incremented before this check. The 31st loaded message
                                // therefore breaks out before conversion, so at most 30 are
                                // appended. With SoftwareAs equal to REFLEX there is no cap.
                                if (SoftwareAs !="REFLEX")
                                {
                                    if (sr > 30)
                                    break;
                                }
                                
                                MapiMessage mailMsg = MapiMessage.FromMailMessage(message);
                                // Only a successful append marks the file Copied. Any other
                                // outcome leaves it for the Failed check below.
                                if (AppendMessageToImap(mailMsg.MessageClass, mailMsg))//imap
                                {
                                    savingResult.SavedCount = (++saved).ToString();
                                    sourceFilestr.status = "Copied";
                                }
								if (btnCancel.InvokeRequired)
								{
									btnCancel.Invoke((MethodInvoker)(() =>
									{
										progressBar1.Value = sr;
										olvList.RefreshObject(savingResult);
										lblStatus.Text = message.Subject;
									}));
								}
								else
								{
									progressBar1.Value = sr;
									olvList.RefreshObject(savingResult);
									lblStatus.Text = message.Subject;
								}
                               
							}
                        }
                        catch
                        {
                        }

                    }
                    // Anything not appended is marked Failed here: a missing file, no target, or
                    // an exception during load or conversion.
                    if (sourceFilestr.status != "Copied")
                    {
                        sourceFilestr.status = "Failed";
                    }
                }
            }


            // The summary counts as Copied if at least one message was appended, even when others
            // failed.
            savingResult.Status = (saved > 0) ? "Copied" : "Failed";

            if (btnCancel.InvokeRequired)
            {
                btnCancel.Invoke((MethodInvoker)(() =>
                {
                    olvList.Refresh();
                    txtSavetopath.Enabled = true;
                    btnAddfolder.Enabled = true;
                    btnClearList.Enabled = true;
                    cbMailbox.Enabled = true;
                    cbMailboxFolder.Enabled = true;
                    btnCopy.Enabled = true;
                    progressBar1.Value = 0;
                    btnCancel.Enabled = true;
                    progressBar1.Style = ProgressBarStyle.Blocks;
                    // With orgNamePath empty, the Copy button becomes Finish, so its next click
                    // closes the form instead of starting another run.
                    if (string.IsNullOrEmpty(orgNamePath))
                    {
                        btnCopy.Text = "Finish";
                        lblStatus.Text = "Product activation required.";
                    }
                }));
            }
            else
            {
                olvList.Refresh();
                txtSavetopath.Enabled = true;
                btnAddfolder.Enabled = true;
                btnClearList.Enabled = true;
                cbMailbox.Enabled = true;
                cbMailboxFolder.Enabled = true;
                btnCopy.Enabled = true;
                progressBar1.Value = 0;
                btnCancel.Enabled = true;
                progressBar1.Style = ProgressBarStyle.Blocks;
                olvList.ClearObjects();
                olvList.Enabled = false;
                if (string.IsNullOrEmpty(orgNamePath))
                {
                    btnCopy.Text = "Finish";
                    lblStatus.Text = "Product activation required.";
                }
            }
            // A cancel during the run only set the flag. The form is closed here through Invoke,
            // because Close must run on the UI thread.
            if (Canceled)
            {
                this.Invoke((MethodInvoker)this.Close);
            }
            CopyingWhileScan = false;
        }

        /// <summary>
        /// While a copy loop is running, only the flag is set; the worker stops at its next check
        /// and closes the form. Otherwise the form closes at once.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Canceled = true;
            if (CopyingWhileScan == true)
            {
                return;
            }
            this.Close();
        }
        /// <summary>
        /// Returns true only if the file opens and the mbox reader finds at least one item.
        /// Unreadable files, parse errors and empty mailboxes all give false.
        /// </summary>
        public bool CheckFileMboxType(string filepath)
        {
            try
            {
                using (FileStream stream = new FileStream(filepath, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        using (Aspose.Email.Storage.Mbox.MboxrdStorageReader reader = new Aspose.Email.Storage.Mbox.MboxrdStorageReader(stream, false))
                        {
                            if (reader.GetTotalItemsCount() > 0)
                                return true;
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
        /// Recursively adds every file whose extension is .eml, in any letter case, to MboxFileList
        /// with status Pending, and adds it to the visible list as it goes. The short path drops
        /// the chosen root, so C:\Mail\a\x.eml under root C:\Mail shows as \a\x.eml. An exception
        /// while listing a directory shows a message box and abandons the rest of that directory,
        /// including its subfolders. Sibling folders are still scanned, and files already added
        /// stay listed.
        /// </summary>
        protected virtual void ScanForFiles(string folderPath)
        {
            try
            {
                // The 50 ms pause happens once per directory visited, so scan time grows with the
                // number of folders.
                Thread.Sleep(50);
                System.IO.DirectoryInfo dirInfo = new System.IO.DirectoryInfo(folderPath);
                foreach (FileInfo file in dirInfo.GetFiles())
                {
                    string Extn = file.Extension;
                    if (Extn.ToLower() == ".eml")
                    {
                        try
                        {
                            ImportFileList sourceFileListItem = new ImportFileList();
                            string saveTo = file.FullName;
                            sourceFileListItem.shortFilePath = saveTo.Replace(savetopath, "");
                            sourceFileListItem.filePath = saveTo;
                            sourceFileListItem.status = "Pending";
                            MboxFileList.Add(sourceFileListItem);
                            if (btnCancel.InvokeRequired)
                            {
                                btnCancel.Invoke((MethodInvoker)(() =>
                              {
                                  if (string.IsNullOrEmpty(savetopath) == false)
                                  {
                                  olvFilelist.AddObject(sourceFileListItem);
                                  olvFilelist.Refresh();
                                  }
                              }));

                            }
                            else
                            {

                                if (string.IsNullOrEmpty(savetopath) == false)
                                {
                                    olvFilelist.AddObject(sourceFileListItem);
                                    olvFilelist.Refresh();
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Read from the worker thread. Subfolders are walked only when the box is ticked,
                // which it is by default.
                if (chkIncludeSubFodlers.Checked == true)
                {
                    foreach (DirectoryInfo subDirectories in dirInfo.GetDirectories())
                    {
                        ScanForFiles(subDirectories.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Each chosen folder starts its own scan worker. The earlier list is kept, so files from
        /// several folders accumulate, while savetopath and the short paths follow the latest root.
        /// </summary>
        private void btnAddfolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            DialogResult dr = folderBrowserDialog.ShowDialog();
            if (dr == DialogResult.OK)
            {
                savetopath = folderBrowserDialog.SelectedPath;
                txtSavetopath.Text = savetopath;

                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorkerFileListScan_DoWork);
                backgroundWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// After the recursive scan, the visible list is rebuilt from MboxFileList in one step,
        /// replacing the items added one by one. FileListScanned becomes true only after this
        /// finishes, which gates btnCopy_Click.
        /// </summary>
        private void backgroundWorkerFileListScan_DoWork(object sender, DoWorkEventArgs e)
        {
            FileListScanned = false;
            
            ScanForFiles(savetopath);
            if (btnCancel.InvokeRequired)
            {
                btnCancel.Invoke((MethodInvoker)(() =>
                {
                    if (string.IsNullOrEmpty(savetopath) == false)
                    {
                    olvFilelist.ClearObjects();
                    olvFilelist.AddObjects(MboxFileList);
                    }
                }));
            }
            else
            {
                if (string.IsNullOrEmpty(savetopath) == false)
                {
                    olvFilelist.ClearObjects();
                    olvFilelist.AddObjects(MboxFileList);
                }
            }
            FileListScanned = true;
            MessageBox.Show("File List Scanned");
            
        }
   
        /// <summary>
        /// Starts a fresh list. FileListScanned is left as it was, so Copy stays allowed after
        /// clearing.
        /// </summary>
        private void btnClearList_Click(object sender, EventArgs e)
        {
            MboxFileList = new List<ImportFileList>();
            olvFilelist.ClearObjects();
        }
        /// <summary>
        /// Copying needs a finished scan. The button's caption decides between starting the copy
        /// worker and closing the form after a run has changed the caption to Finish.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {

            if (FileListScanned)
            {
                if (btnCopy.Text == "Copy")
                {
                    lblStatus.Text = "Click Finish to Copy selected Outlook Messages";
                    BackgroundWorker backgroundWorker1 = new BackgroundWorker();
                    backgroundWorker1.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
                    backgroundWorker1.RunWorkerAsync();
                }
                else
                {
                    this.Close();
                }
            }
            else
            {
                lblStatus.Text = "Please wait while File List Scan completed";
            }
            
        }
        
        private void cbMailbox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string _username = cbMailbox.Text;
            cbMailboxFolder.Items.Clear();
            foreach (UserMailBox box in userMailBox)
            {
                if (box.username == _username)
                {
                    List<UserMailBoxFolder> folderList = box.folderList;
                    foreach (UserMailBoxFolder folder in folderList)
                    {
                        folder.FolderPath = folder.FolderNode.FullPath;
                        string folderpath = folder.FolderPath;
                        folderpath = folderpath.Replace(_username, "");
                        folder.FolderPath = folderpath;
                        cbMailboxFolder.Items.Add(folderpath);
                    }
                    cbMailboxFolder.SelectedIndex = 0;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The result list's columns bind by AspectName to FilePath, SavedCount, TotalCount and
        /// Status of the summary rows. The file list's columns bind to shortFilePath and status of
        /// ImportFileList items, so renaming those members leaves the columns blank.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EMLImportProgress));
            this.olvList = new BrightIdeasSoftware.FastObjectListView();
            this.olvColumnFilePath = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnSavedCount = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnTotalCount = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnStatus = new BrightIdeasSoftware.OLVColumn();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblResult = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.cbMailbox = new System.Windows.Forms.ComboBox();
            this.grpTargetMailbox = new System.Windows.Forms.GroupBox();
            this.lblMailboxFolder = new System.Windows.Forms.Label();
            this.cbMailboxFolder = new System.Windows.Forms.ComboBox();
            this.lblMailbox = new System.Windows.Forms.Label();
            this.lblSelectFolder = new System.Windows.Forms.Label();
            this.grpSource = new System.Windows.Forms.GroupBox();
            this.chkIncludeSubFodlers = new System.Windows.Forms.CheckBox();
            this.btnClearList = new System.Windows.Forms.Button();
            this.olvFilelist = new BrightIdeasSoftware.FastObjectListView();
            this.olvColumnFile = new BrightIdeasSoftware.OLVColumn();
            this.olvColumnFileStatus = new BrightIdeasSoftware.OLVColumn();
            this.btnAddfolder = new System.Windows.Forms.Button();
            this.txtSavetopath = new System.Windows.Forms.TextBox();
            this.btnCopy = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.olvList)).BeginInit();
            this.grpTargetMailbox.SuspendLayout();
            this.grpSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvFilelist)).BeginInit();
            this.SuspendLayout();
            // 
            // olvList
            // 
            this.olvList.AllColumns.Add(this.olvColumnFilePath);
            this.olvList.AllColumns.Add(this.olvColumnSavedCount);
            this.olvList.AllColumns.Add(this.olvColumnTotalCount);
            this.olvList.AllColumns.Add(this.olvColumnStatus);
            this.olvList.AllowColumnReorder = true;
            this.olvList.AllowDrop = true;
            this.olvList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.olvList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.olvList.CellEditUseWholeCell = false;
            this.olvList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnFilePath,
            this.olvColumnSavedCount,
            this.olvColumnTotalCount,
            this.olvColumnStatus});
            this.olvList.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvList.FullRowSelect = true;
            this.olvList.GridLines = true;
            this.olvList.HeaderUsesThemes = true;
            this.olvList.HeaderWordWrap = true;
            this.olvList.HideSelection = false;
            this.olvList.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.olvList.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.olvList.IncludeColumnHeadersInCopy = true;
            this.olvList.Location = new System.Drawing.Point(303, 108);
            this.olvList.Name = "olvList";
            this.olvList.RowHeight = 20;
            this.olvList.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.olvList.ShowGroups = false;
            this.olvList.ShowImagesOnSubItems = true;
            this.olvList.Size = new System.Drawing.Size(562, 263);
            this.olvList.TabIndex = 34;
            this.olvList.UseCompatibleStateImageBehavior = false;
            this.olvList.UseSubItemCheckBoxes = true;
            this.olvList.View = System.Windows.Forms.View.Details;
            this.olvList.VirtualMode = true;
            // 
            // olvColumnFilePath
            // 
            this.olvColumnFilePath.AspectName = "FilePath";
            this.olvColumnFilePath.FillsFreeSpace = true;
            this.olvColumnFilePath.Text = "File Path";
            this.olvColumnFilePath.Width = 264;
            // 
            // olvColumnSavedCount
            // 
            this.olvColumnSavedCount.AspectName = "SavedCount";
            this.olvColumnSavedCount.Text = "Saved Count";
            this.olvColumnSavedCount.Width = 100;
            // 
            // olvColumnTotalCount
            // 
            this.olvColumnTotalCount.AspectName = "TotalCount";
            this.olvColumnTotalCount.Text = "Total Count";
            this.olvColumnTotalCount.Width = 100;
            // 
            // olvColumnStatus
            // 
            this.olvColumnStatus.AspectName = "Status";
            this.olvColumnStatus.Text = "Status";
            this.olvColumnStatus.Width = 100;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblStatus.ForeColor = System.Drawing.SystemColors.Highlight;
            this.lblStatus.Location = new System.Drawing.Point(303, 399);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(572, 32);
            this.lblStatus.TabIndex = 31;
            this.lblStatus.Text = "Ready";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblResult
            // 
            this.lblResult.AutoSize = true;
            this.lblResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResult.Location = new System.Drawing.Point(300, 88);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new System.Drawing.Size(64, 17);
            this.lblResult.TabIndex = 35;
            this.lblResult.Text = "Result";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnCancel.Location = new System.Drawing.Point(609, 459);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(119, 35);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(303, 436);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(572, 11);
            this.progressBar1.TabIndex = 30;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblProgress.AutoSize = true;
            this.lblProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblProgress.ForeColor = System.Drawing.Color.Black;
            this.lblProgress.Location = new System.Drawing.Point(304, 377);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(127, 16);
            this.lblProgress.TabIndex = 33;
            this.lblProgress.Text = "Progress";
            // 
            // cbMailbox
            // 
            this.cbMailbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMailbox.FormattingEnabled = true;
            this.cbMailbox.Location = new System.Drawing.Point(148, 19);
            this.cbMailbox.Name = "cbMailbox";
            this.cbMailbox.Size = new System.Drawing.Size(414, 21);
            this.cbMailbox.TabIndex = 36;
            this.cbMailbox.SelectedIndexChanged += new System.EventHandler(this.cbMailbox_SelectedIndexChanged);
            // 
            // grpTargetMailbox
            // 
            this.grpTargetMailbox.Controls.Add(this.lblMailboxFolder);
            this.grpTargetMailbox.Controls.Add(this.cbMailboxFolder);
            this.grpTargetMailbox.Controls.Add(this.lblMailbox);
            this.grpTargetMailbox.Controls.Add(this.cbMailbox);
            this.grpTargetMailbox.Location = new System.Drawing.Point(303, 4);
            this.grpTargetMailbox.Name = "grpTargetMailbox";
            this.grpTargetMailbox.Size = new System.Drawing.Size(572, 81);
            this.grpTargetMailbox.TabIndex = 37;
            this.grpTargetMailbox.TabStop = false;
            // 
            // lblMailboxFolder
            // 
            this.lblMailboxFolder.AutoSize = true;
            this.lblMailboxFolder.Location = new System.Drawing.Point(9, 51);
            this.lblMailboxFolder.Name = "lblMailboxFolder";
            this.lblMailboxFolder.Size = new System.Drawing.Size(116, 13);
            this.lblMailboxFolder.TabIndex = 39;
            this.lblMailboxFolder.Text = "Mailbox Folder";
            // 
            // cbMailboxFolder
            // 
            this.cbMailboxFolder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMailboxFolder.FormattingEnabled = true;
            this.cbMailboxFolder.Location = new System.Drawing.Point(148, 46);
            this.cbMailboxFolder.Name = "cbMailboxFolder";
            this.cbMailboxFolder.Size = new System.Drawing.Size(414, 21);
            this.cbMailboxFolder.TabIndex = 38;
            // 
            // lblMailbox
            // 
            this.lblMailbox.AutoSize = true;
            this.lblMailbox.Location = new System.Drawing.Point(7, 22);
            this.lblMailbox.Name = "lblMailbox";
            this.lblMailbox.Size = new System.Drawing.Size(84, 13);
            this.lblMailbox.TabIndex = 37;
            this.lblMailbox.Text = "Mailbox";
            // 
            // lblSelectFolder
            // 
            this.lblSelectFolder.AutoSize = true;
            this.lblSelectFolder.Location = new System.Drawing.Point(11, 12);
            this.lblSelectFolder.Name = "lblSelectFolder";
            this.lblSelectFolder.Size = new System.Drawing.Size(218, 13);
            this.lblSelectFolder.TabIndex = 38;
            this.lblSelectFolder.Text = "Select folder containing EML files";
            // 
            // grpSource
            // 
            this.grpSource.Controls.Add(this.chkIncludeSubFodlers);
            this.grpSource.Controls.Add(this.btnClearList);
            this.grpSource.Controls.Add(this.olvFilelist);
            this.grpSource.Controls.Add(this.btnAddfolder);
            this.grpSource.Controls.Add(this.txtSavetopath);
            this.grpSource.Controls.Add(this.lblSelectFolder);
            this.grpSource.Location = new System.Drawing.Point(5, 5);
            this.grpSource.Name = "grpSource";
            this.grpSource.Size = new System.Drawing.Size(282, 494);
            this.grpSource.TabIndex = 39;
            this.grpSource.TabStop = false;
            // 
            // chkIncludeSubFodlers
            // 
            this.chkIncludeSubFodlers.AutoSize = true;
            this.chkIncludeSubFodlers.Checked = true;
            this.chkIncludeSubFodlers.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeSubFodlers.Location = new System.Drawing.Point(9, 57);
            this.chkIncludeSubFodlers.Name = "chkIncludeSubFodlers";
            this.chkIncludeSubFodlers.Size = new System.Drawing.Size(190, 17);
            this.chkIncludeSubFodlers.TabIndex = 43;
            this.chkIncludeSubFodlers.Text = "Include sub folders";
            this.chkIncludeSubFodlers.UseVisualStyleBackColor = true;
            // 
            // btnClearList
            // 
            this.btnClearList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearList.Image = ((System.Drawing.Image)(resources.GetObject("btnClearList.Image")));
            this.btnClearList.Location = new System.Drawing.Point(251, 29);
            this.btnClearList.Name = "btnClearList";
            this.btnClearList.Size = new System.Drawing.Size(28, 23);
            this.btnClearList.TabIndex = 42;
            this.btnClearList.UseVisualStyleBackColor = true;
            this.btnClearList.Click += new System.EventHandler(this.btnClearList_Click);
            // 
            // olvFilelist
            // 
            this.olvFilelist.AllColumns.Add(this.olvColumnFile);
            this.olvFilelist.AllColumns.Add(this.olvColumnFileStatus);
            this.olvFilelist.AllowColumnReorder = true;
            this.olvFilelist.AllowDrop = true;
            this.olvFilelist.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.olvFilelist.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.olvFilelist.CellEditUseWholeCell = false;
            this.olvFilelist.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumnFile,
            this.olvColumnFileStatus});
            this.olvFilelist.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvFilelist.FullRowSelect = true;
            this.olvFilelist.GridLines = true;
            this.olvFilelist.HeaderUsesThemes = true;
            this.olvFilelist.HeaderWordWrap = true;
            this.olvFilelist.HideSelection = false;
            this.olvFilelist.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.olvFilelist.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.olvFilelist.IncludeColumnHeadersInCopy = true;
            this.olvFilelist.Location = new System.Drawing.Point(9, 94);
            this.olvFilelist.Name = "olvFilelist";
            this.olvFilelist.RowHeight = 20;
            this.olvFilelist.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.olvFilelist.ShowGroups = false;
            this.olvFilelist.ShowImagesOnSubItems = true;
            this.olvFilelist.Size = new System.Drawing.Size(264, 394);
            this.olvFilelist.TabIndex = 41;
            this.olvFilelist.UseCompatibleStateImageBehavior = false;
            this.olvFilelist.UseSubItemCheckBoxes = true;
            this.olvFilelist.View = System.Windows.Forms.View.Details;
            this.olvFilelist.VirtualMode = true;
            // 
            // olvColumnFile
            // 
            this.olvColumnFile.AspectName = "shortFilePath";
            this.olvColumnFile.Text = "File";
            this.olvColumnFile.Width = 204;
            // 
            // olvColumnFileStatus
            // 
            this.olvColumnFileStatus.AspectName = "status";
            this.olvColumnFileStatus.Text = "Status";
            // 
            // btnAddfolder
            // 
            this.btnAddfolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddfolder.Image = ((System.Drawing.Image)(resources.GetObject("btnAddfolder.Image")));
            this.btnAddfolder.Location = new System.Drawing.Point(223, 29);
            this.btnAddfolder.Name = "btnAddfolder";
            this.btnAddfolder.Size = new System.Drawing.Size(26, 23);
            this.btnAddfolder.TabIndex = 40;
            this.btnAddfolder.UseVisualStyleBackColor = true;
            this.btnAddfolder.Click += new System.EventHandler(this.btnAddfolder_Click);
            // 
            // txtSavetopath
            // 
            this.txtSavetopath.Location = new System.Drawing.Point(9, 31);
            this.txtSavetopath.Name = "txtSavetopath";
            this.txtSavetopath.Size = new System.Drawing.Size(211, 20);
            this.txtSavetopath.TabIndex = 39;
            // 
            // btnCopy
            // 
            this.btnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCopy.BackColor = System.Drawing.Color.Transparent;
            this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCopy.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCopy.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnCopy.Location = new System.Drawing.Point(451, 459);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(140, 34);
            this.btnCopy.TabIndex = 40;
            this.btnCopy.Text = "Copy";
            this.btnCopy.UseVisualStyleBackColor = false;
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // EMLImportProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(877, 502);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.grpSource);
            this.Controls.Add(this.grpTargetMailbox);
            this.Controls.Add(this.olvList);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblProgress);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EMLImportProgress";
            this.Text = "EML Import";
            this.Load += new System.EventHandler(this.EMLImportProgress_Load);
            ((System.ComponentModel.ISupportInitialize)(this.olvList)).EndInit();
            this.grpTargetMailbox.ResumeLayout(false);
            this.grpTargetMailbox.PerformLayout();
            this.grpSource.ResumeLayout(false);
            this.grpSource.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvFilelist)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
