/*
 * Backs up one mailbox from an IMAP connection into a chosen local format: a single PST file, one
 * MBOX file per folder, or one EML, EMLX, HTML or MSG file per message. The radio buttons set
 * exportFormat and Browse sets exportPath. Start checks the path and runs backupWorker_DoWork on a
 * BackgroundWorker. That worker finds the UserMailBox whose username matches the combo text, walks
 * its folders, lists and fetches each folder's messages through exservices and writes them,
 * sending every label and progress update to the UI thread with Invoke. For PST output CreatePST
 * runs first, AddFolder then resolves each folder inside the store held in pstStore, and
 * ReleaseStore closes it at the end.
 */
using Aspose.Email;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;
using MRG.Controls.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SoltaRio
{
    /// <summary>
    /// MailBoxList must be set before the form loads, and exservices and userMailBox before a
    /// backup starts, because each is used without a null check.
    /// </summary>
    public class Backup_MailBox : Form
    {
        private IContainer components;
        private Panel panelExportToLine;
        private Label lblExportTo;
        private TableLayoutPanel tblFormats;
        private PictureBox picHtml;
        private PictureBox picMsg;
        private RadioButton rdoMsg;
        private RadioButton rdoEmlx;
        private PictureBox picMbox;
        private RadioButton rdoHtml;
        private RadioButton rdoMbox;
        private PictureBox picEml;
        private RadioButton rdoEml;
        private PictureBox picEmlx;
        private PictureBox picPst;
        private RadioButton rdoPst;
        private Panel panelLocationLine;
        private Label lblLocation;
        private Button btnBrowse;
        private TextBox txtLocation;
        private Panel panelHistoryLine;
        private Label lblHistory;
        private GroupBox grpHistory;
        private Label lblLocationCaption;
        private Label lblFormatCaption;
        private Label lblFolderCaption;
        private Label lblStatus;
        private Label lblFolderValue;
        private Label lblFormatValue;
        private Label lblLocationValue;
        private ProgressBar progressBar;
        private LoadingCircle loadingCircle;
        private Button btnCancel;
        private Button btnStart;
        private Button btnClose;
        private Label lblMailBox;
        private ComboBox cmbMailBox;

        public string JOBNAME { get; set; }

        /// <summary>
        /// The default exportFormat "PDF" matches rdoPst being checked in the designer, so a backup
        /// started without touching the radio buttons takes the PST path.
        /// </summary>
        public Backup_MailBox()
        {
            this.statusMessage = "";
            this.tempPath = "";
            this.exportPath = "";
            this.exportFormat = "PDF";
            this.InitializeComponent();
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
        /// IMAP client the worker uses from its background thread to list each folder's messages by
        /// folder name and fetch each one by unique id.
        /// </summary>
        public ImapClient exservices { get; set; }

        public SQLiteConnection sqlite_conn { get; set; }

        public List<sourceFileList> sourceFileListData { get; set; }

        public List<clsFolderList> FolderList { get; set; }

        public List<string> MailBoxList { get; set; }

        /// <summary>
        /// The worker exports only entries whose username equals the text selected in cmbMailBox,
        /// so a name in MailBoxList with no matching entry exports nothing and goes straight to the
        /// completed state.
        /// </summary>
        public List<UserMailBox> userMailBox { get; set; }

        /// <summary>
        /// When this is "Demo", the worker stops each folder after its first 30 message positions.
        /// </summary>
        public string SoftwareAs { get; set; }

        public string username { get; set; }

        /// <summary>
        /// Fills the mailbox list from MailBoxList and selects the first entry; an empty list makes
        /// setting SelectedIndex to 0 throw.
        /// </summary>
        private void Backup_MailBox_Load(object sender, EventArgs e)
        {
            this.MboxFileList = new List<ImportFileList>();
            this.taskLogs = new List<SavingTaskLog>();
            this.tempPath = Path.GetTempPath();
            foreach (string mailBox in this.MailBoxList)
            {
                this.cmbMailBox.Items.Add(mailBox);
            }
            this.cmbMailBox.SelectedIndex = 0;
        }
        public List<ImportFileList> MboxFileList;
        private bool isLoaded;
        private Microsoft.Exchange.WebServices.Data.Folder exchangeFolder;
        private string sourceFolderName;
        private string destinationFolderName;
        private string statusMessage;
        private bool isImportMode;
        /// <summary>
        /// Set on the UI thread by Cancel or Close and read by the worker between folders and
        /// messages; the worker resets it when a run starts.
        /// </summary>
        private bool cancelRequested;
        /// <summary>
        /// Set by any caught listing, folder or write failure during a run and turned into "Export
        /// Completed with errors" at the end.
        /// </summary>
        private bool exportFailed;
        private PersonalStorage sourceStore;
        /// <summary>
        /// PST being written, created by CreatePST and closed by ReleaseStore; AddFolder returns
        /// null while it is unset.
        /// </summary>
        private PersonalStorage pstStore;
        /// <summary>
        /// Folder inside pstStore that receives the messages of the folder currently being
        /// exported.
        /// </summary>
        private FolderInfo pstFolder;
        private List<SavingTaskLog> taskLogs;
        private string tempPath;
        private string exportPath;
        /// <summary>
        /// Holds "PDF" (written as PST), "MSG", "MBOX", "EML", "EMLX" or "HTML" as set by the radio
        /// handlers; the worker's string comparisons rely on these exact values.
        /// </summary>
        private string exportFormat;
        private bool isExporting;

        /// <summary>
        /// Walks folderPath one segment at a time from the store's root. It descends into a
        /// subfolder whose DisplayName equals the segment, with the last match winning if several
        /// do, and creates one with FolderType when none matches. For example "Inbox\Work" after
        /// CreatePST descends into the predefined Inbox and adds Work as an IPF.Note folder. It
        /// returns null when no store is open, and returns null with exportFailed set if
        /// enumeration or creation throws partway; folders already created stay in place.
        /// </summary>
        public FolderInfo AddFolder(string folderPath, string FolderType)
        {
            if (this.pstStore != null)
            {
                FolderInfo current = this.pstStore.RootFolder;
                // Splits on the platform separator, which on Windows is the backslash that the
                // worker's normalised paths use.
                string[] parts = folderPath.Split(new char[] { Path.DirectorySeparatorChar });
                if (FolderType == null)
                {
                    FolderType = "IPF.Note";
                }
                // Maps IPM-style and IPF-style container classes onto the IPF classes used for new
                // folders. For example "ipm.calendar" in any letter case becomes
                // "IPF.Appointment". Values not listed pass through unchanged.
                if ((FolderType == "IPF.Contact") || (FolderType.ToLower() == "ipm.contact"))
                {
                    FolderType = "IPF.Contact";
                }
                else if ((FolderType == "IPF.Calendar") || (FolderType.ToLower() == "ipm.calendar"))
                {
                    FolderType = "IPF.Appointment";
                }
                else if ((FolderType == "IPF.Note.Conference") || (FolderType.ToLower() == "ipm.note.conference"))
                {
                    FolderType = "IPF.Note.Conference";
                }
                else if ((FolderType == "IPF.Notes") || (FolderType.ToLower() == "ipm.notes"))
                {
                    FolderType = "IPF.Note";
                }
                else if ((FolderType == "IPF.Task") || (FolderType.ToLower() == "ipm.task"))
                {
                    FolderType = "IPF.Task";
                }
                foreach (string part in parts)
                {
                    if (this.pstStore != null)
                    {
                        try
                        {
                            IEnumerable<FolderInfo> subFolders = current.EnumerateFolders();
                            bool found = false;
                            foreach (FolderInfo subFolder in subFolders)
                            {
                                if (subFolder.DisplayName == part)
                                {
                                    found = true;
                                    current = subFolder;
                                }
                            }
                            if (!found)
                            {
                                // This branch runs only when the caller passes an empty string,
                                // since null was replaced with IPF.Note above. Once a class is
                                // picked from a segment name, it is kept for every later segment.
                                if (FolderType == "")
                                {
                                    if (part == "Inbox")
                                    {
                                        FolderType = "IPF.Note";
                                    }
                                    else if (part == "Contacts")
                                    {
                                        FolderType = "IPF.Task";
                                    }
                                    else if (part == "Calendar")
                                    {
                                        FolderType = "IPF.Contact";
                                    }
                                    else if (part == "Notes")
                                    {
                                        FolderType = "IPF.Appointment";
                                    }
                                    else if (part == "IPF.Notes")
                                    {
                                        FolderType = "IPF.Note";
                                    }
                                    else if (part == "Outbox")
                                    {
                                        FolderType = "IPF.Note.Conference";
                                    }
                                    else
                                    {
                                        FolderType = "IPF.Note";
                                    }
                                }
                                // AddSubFolder returns the new folder, so the walk continues
                                // inside it and deeper segments are created beneath it.
                                current = current.AddSubFolder(part, FolderType);
                            }
                        }
                        catch
                        {
                            this.exportFailed = true;
                            return null;
                        }
                    }
                }
                return current;
            }
            return null;
        }

        /// <summary>
        /// Creates a Unicode PST in the directory Path, named after the mailbox plus a timestamp,
        /// and keeps it in pstStore for AddFolder and ReleaseStore. The timestamp is DateTime.Now
        /// in the current culture's format with colons, slashes, backslashes and spaces removed, so
        /// the name changes every second; if a file of that name already exists it is opened
        /// instead. The parameter Path hides System.IO.Path, which is why File is fully qualified
        /// here.
        /// </summary>
        public void CreatePST(string Path, string PSTStoreName)
        {
            string fileName = Path + @"\" + PSTStoreName + ".pst";
            string timeStamp = System.DateTime.Now.ToString();
            timeStamp = timeStamp.Replace(":", "");
            timeStamp = timeStamp.Replace(@"\", "");
            timeStamp = timeStamp.Replace(@"/", "");
            timeStamp = timeStamp.Replace(" ", "");
            fileName = Path + @"\" + PSTStoreName + "_" + timeStamp + ".pst";
            if (System.IO.File.Exists(fileName) == false)
            {
                this.pstStore = PersonalStorage.Create(fileName, FileFormatVersion.Unicode);
            }
            else
            {
                this.pstStore = PersonalStorage.FromFile(fileName, true);
            }
            // The display name and the predefined folders are set only for a non-empty store name.
            // A failure while adding the predefined folders is ignored, and any folders created
            // before it stay.
            if (PSTStoreName != "")
            {
                this.pstStore.Store.ChangeDisplayName(PSTStoreName);
                try
                {
                    this.pstStore.CreatePredefinedFolder("Calendar", StandardIpmFolder.Appointments);
                    this.pstStore.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                    this.pstStore.CreatePredefinedFolder("Notes", StandardIpmFolder.Notes);
                    this.pstStore.CreatePredefinedFolder("Inbox", StandardIpmFolder.Inbox);
                    this.pstStore.CreatePredefinedFolder("Sent Items", StandardIpmFolder.SentItems);
                    this.pstStore.CreatePredefinedFolder("Deleted Items", StandardIpmFolder.DeletedItems);
                    this.pstStore.CreatePredefinedFolder("Tasks", StandardIpmFolder.Tasks);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Only raises the flag; the worker stops at its next check, after the message in progress.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.cancelRequested = true;
        }

        private void rdoMsg_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoMsg.Checked)
            {
                this.exportFormat = "MSG";
            }
        }

        /// <summary>
        /// Sets the cancel flag before closing so a running worker stops at its next check.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.cancelRequested = true;
            this.Close();
        }

        /// <summary>
        /// PST output is tracked under the value "PDF"; the worker compares against that string to
        /// choose the PST path.
        /// </summary>
        private void rdoPst_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoPst.Checked)
            {
                this.exportFormat = "PDF";
            }
        }

        /// <summary>
        /// Only an OK result changes exportPath. txtLocation is disabled in the designer, so the
        /// dialog is the only way to set the path.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            DialogResult result = dialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.exportPath = dialog.SelectedPath;
                this.txtLocation.Text = this.exportPath;
            }
        }

        private void rdoMbox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoMbox.Checked)
            {
                this.exportFormat = "MBOX";
            }
        }

        private void rdoEml_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoEml.Checked)
            {
                this.exportFormat = "EML";
            }
        }

        private void rdoEmlx_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoEmlx.Checked)
            {
                this.exportFormat = "EMLX";
            }
        }

        private void rdoHtml_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoHtml.Checked)
            {
                this.exportFormat = "HTML";
            }
        }

        /// <summary>
        /// The same button starts a run and, once its text is no longer "Start Backup" (it becomes
        /// "Back" after a run), closes the form. A missing or empty path fails Directory.Exists and
        /// stops here with a message.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            if (this.btnStart.Text == "Start Backup")
            {
                    if (!Directory.Exists(this.exportPath))
                    {
                        this.lblStatus.Text = "Please select the backup location";
                        return;
                    }
                    this.btnStart.Text = "Cancel";
                    this.lblStatus.Text = "Processing..Please Wait...";
                    // The worker runs backupWorker_DoWork on a thread-pool thread. No
                    // RunWorkerCompleted handler is attached, so the worker itself restores the
                    // final UI state.
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += new DoWorkEventHandler(this.backupWorker_DoWork);
                    worker.RunWorkerAsync();
                
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Runs the whole export on the background thread. It reads the selected mailbox through a
        /// synchronous Invoke, so selectedMailBox is filled before the loop starts. For the
        /// matching mailbox it then prepares a target for each folder, exports each message and
        /// finally restores the controls. Folder and message failures are caught and flagged in
        /// exportFailed, and the run carries on.
        /// </summary>
        private void backupWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string selectedMailBox = "";
            this.cancelRequested = false;
            if (this.InvokeRequired)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.loadingCircle.Visible = true;
                    this.btnCancel.Visible = true;
                    this.tblFormats.Enabled = false;
                    this.btnBrowse.Enabled = false;
                    this.btnStart.Enabled = false;
                    this.cmbMailBox.Enabled = false;
                    selectedMailBox = this.cmbMailBox.Text;
                    this.lblLocationValue.Text = this.exportPath;
                    this.lblFormatValue.Text = this.exportFormat.ToUpper();
                }));
            }
            else
            {
                this.loadingCircle.Visible = true;
                this.btnCancel.Visible = true;
                this.tblFormats.Enabled = false;
                this.btnBrowse.Enabled = false;
                this.btnStart.Enabled = false;
                this.cmbMailBox.Enabled = false;
                selectedMailBox = this.cmbMailBox.Text;
                this.lblLocationValue.Text = this.exportPath;
                this.lblFormatValue.Text = this.exportFormat.ToUpper();
            }
            foreach (UserMailBox box in this.userMailBox)
            {
                if (this.cancelRequested)
                {
                    break;
                }
                // Every entry with this username is exported; the comparison is ordinal and
                // case-sensitive.
                if (box.username == selectedMailBox)
                {
                    // For PST output one store is created per matching mailbox, named after it.
                    if (this.exportFormat == "PDF")
                    {
                        this.CreatePST(this.exportPath, box.username);
                    }
                    string path = this.exportPath;
                    MboxrdStorageWriter writer = null;
                    foreach (UserMailBoxFolder folder in box.folderList)
                    {
                        if (this.cancelRequested)
                        {
                            break;
                        }
                        // Turns the folder node's full path into a path relative to the mailbox.
                        // Every occurrence of the username is removed, doubled backslashes are
                        // collapsed, colons and "\/" become backslashes, and leading slashes are
                        // stripped. For example, with username "box1", "box1\Inbox\Work" becomes
                        // "\Inbox\Work" and then "Inbox\Work".
                        string folderPath = folder.FolderNode.FullPath;
                        folderPath = folderPath.Replace(box.username, "");
                        folderPath = folderPath.Replace(@"\\", @"\");
                        folderPath = folderPath.Replace(@"\\", @"\");
                        folderPath = folderPath.Replace(":", @"\");
                        folderPath = folderPath.Replace(@"\/", @"\");
                        folderPath = folderPath.Replace(@"\/", @"\");
                        Regex regex = new Regex(@"^[\\/]+");
                        folderPath = regex.Replace(folderPath, "");
                        // RelativeFolderPath drops empty segments and segments made only of dots
                        // and spaces before the path is joined under exportPath.
                        string folderDirectory = RelativeFolderPath(folderPath);
                        if (this.exportFormat == "PDF")
                        {
                            this.pstFolder = this.AddFolder(folderPath, "IPF.Note");
                        }
                        else if (this.exportFormat == "EML")
                        {
                            // File-per-message formats get one directory per folder, mirroring the
                            // folder tree. CreateDirectory also creates missing parents and does
                            // nothing if the directory exists.
                            path = this.exportPath + @"\" + folderDirectory;
                            Directory.CreateDirectory(path);
                        }
                        else if (this.exportFormat == "EMLX")
                        {
                            path = this.exportPath + @"\" + folderDirectory;
                            Directory.CreateDirectory(path);
                        }
                        else if (this.exportFormat == "HTML")
                        {
                            path = this.exportPath + @"\" + folderDirectory;
                            Directory.CreateDirectory(path);
                        }
                        else if (this.exportFormat == "MSG")
                        {
                            path = this.exportPath + @"\" + folderDirectory;
                            Directory.CreateDirectory(path);
                        }
                        else
                        {
                            // The remaining format, MBOX, gets one .mbox file per folder inside
                            // the folder's directory, with ".mbox" removed from the directory
                            // path.
                            path = this.exportPath + @"\" + folderDirectory;
                            path = path.Replace(".mbox", "");
                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }
                            // The file name is the folder name with separators, colons, asterisks,
                            // spaces, "<", ".mbox" and "MBOX" removed; for example "Sent Items"
                            // gives "SentItems.mbox".
                            string name = folder.folder.Name;
                            name = name.Replace(@"\/", "");
                            name = name.Replace(@"\/", "");
                            name = name.Replace(":", "");
                            name = name.Replace(":", "");
                            name = name.Replace(@"/", "");
                            name = name.Replace(@"\", "");
                            name = name.Replace("*", "");
                            name = name.Replace(" ", "");
                            name = name.Replace("<", "");
                            name = name.Replace(".mbox", "");
                            name = name.Replace("MBOX", "");
                            string mboxFile = path + @"\" + name + ".mbox";
                            // A writer is opened for each folder and disposed after that folder's
                            // messages, even when listing them failed.
                            writer = new MboxrdStorageWriter(mboxFile, true);
                        }
                        // On the worker thread InvokeRequired is true, so these updates go through
                        // Invoke; the else branch covers a direct call on the UI thread.
                        if (this.lblStatus.InvokeRequired)
                        {
                            this.lblStatus.Invoke(new MethodInvoker(delegate {
                                this.lblFolderValue.Text = folderPath;
                                this.lblStatus.Text = "Exporting folder : " + folderPath;
                            }));
                        }
                        else
                        {
                            this.lblFolderValue.Text = folderPath;
                            this.lblStatus.Text = "Exporting folder : " + folderPath;
                        }
                        // A listing failure marks the run as failed and skips this folder's
                        // messages, but the following folders are still exported.
                        ImapMessageInfoCollection messages = null;
                        try
                        {
                            messages = this.exservices.ListMessages(folder.folder.Name);
                        }
                        catch (Exception)
                        {
                            this.exportFailed = true;
                        }
                        if (messages != null)
                        {
                            int totalMessages = messages.Count;
                            int processedMessages = 0;
                            if (this.lblStatus.InvokeRequired)
                            {
                                this.lblStatus.Invoke(new MethodInvoker(delegate {
                                    // Maximum is the count plus one while Value runs from 0 to the
                                    // count minus one, so the bar stays short of full within a
                                    // folder; an empty folder gives Maximum 1.
                                    this.progressBar.Maximum = totalMessages + 1;
                                }));
                            }
                            else
                            {
                                this.progressBar.Maximum = totalMessages + 1;
                            }
                            foreach (ImapMessageInfo messageInfo in messages)
                            {
                                MailMessage message = null;
                                MapiMessage mapiMessage = null;
                                try
                                {
                                    // A fetch or conversion failure leaves mapiMessage null, so
                                    // the message is skipped below without setting exportFailed.
                                    message = this.exservices.FetchMessage(messageInfo.UniqueId);
                                    mapiMessage = MapiMessage.FromMailMessage(message);
                                }
                                catch
                                {
                                }
                                // This check comes after the fetch. In Demo mode processedMessages
                                // reaches 30 after thirty iterations, so positions 0 to 29 are
                                // handled and the loop stops on the 31st.
                                if (this.cancelRequested || ((this.SoftwareAs == "Demo") && (processedMessages >= 30)))
                                {
                                    break;
                                }
                                string subject = "";
                                // Appointments and items of class "IPM.nte" are not written, but
                                // they still count towards processedMessages.
                                if ((mapiMessage != null) && !(mapiMessage.MessageClass == "IPM.Appointment") && !(mapiMessage.MessageClass == "IPM.nte"))
                                {
                                    try
                                    {
                                        if (this.exportFormat == "PDF")
                                        {
                                            this.pstFolder.AddMessage(mapiMessage);
                                        }
                                        else if (this.exportFormat == "EML")
                                        {
                                            // Files are named by processedMessages, so in a folder
                                            // whose third message was skipped the files are 0.eml,
                                            // 1.eml and 3.eml.
                                            mapiMessage.Save(path + @"\" + processedMessages.ToString() + ".eml", SaveOptions.DefaultEml);
                                        }
                                        else if (this.exportFormat == "EMLX")
                                        {
                                            mapiMessage.Save(path + @"\" + processedMessages.ToString() + ".emlx", SaveOptions.CreateSaveOptions(MailMessageSaveType.EmlxFormat));
                                        }
                                        else if (this.exportFormat == "HTML")
                                        {
                                            mapiMessage.Save(path + @"\" + processedMessages.ToString() + ".html", SaveOptions.DefaultHtml);
                                        }
                                        else
                                        {
                                            if (this.exportFormat == "MSG")
                                            {
                                                mapiMessage.Save(path + @"\" + processedMessages.ToString() + ".msg", SaveOptions.DefaultMsg);
                                            }
                                            else
                                            {
                                                // MBOX stores the fetched MailMessage rather than
                                                // the MAPI conversion, although the conversion must
                                                // still have succeeded to reach this line.
                                                writer.WriteMessage(message);
                                            }
                                        }
                                        subject = mapiMessage.Subject;
                                        mapiMessage = null;
                                    }
                                    catch
                                    {
                                        this.exportFailed = true;
                                    }
                                }
                                // Status and progress are set on the UI thread, and errors from
                                // either are swallowed so that a display error does not end the
                                // export.
                                if (this.lblStatus.InvokeRequired)
                                {
                                    this.lblStatus.Invoke(new MethodInvoker(delegate {
                                        try
                                        {
                                            this.lblStatus.Text = "Exporting Message No: " + processedMessages.ToString() + @"/" + totalMessages.ToString() + " " + subject + " Please Wait";
                                            this.progressBar.Value = processedMessages;
                                        }
                                        catch
                                        {
                                        }
                                    }));
                                }
                                else
                                {
                                    try
                                    {
                                        this.lblStatus.Text = "Exporting Message No: " + processedMessages.ToString() + @"/" + totalMessages.ToString() + " " + subject + " Please Wait";
                                        this.progressBar.Value = processedMessages;
                                    }
                                    catch
                                    {
                                    }
                                }
                                // Counts every position, written or not; this count drives the
                                // file names, the status text and the Demo limit.
                                processedMessages++;
                            }
                        }
                        if (this.exportFormat == "MBOX")
                        {
                            writer.Dispose();
                        }
                    }
                    // Closing the store after the last folder finishes this run's PST; the next
                    // run creates a new file.
                    if (this.exportFormat == "PDF")
                    {
                        this.ReleaseStore();
                    }
                }
            }
            // Restores the controls, shows the final status and tries to open exportPath in the
            // shell; a failure to open it is ignored.
            if (this.InvokeRequired)
            {
                base.Invoke(new MethodInvoker(this.ShowBackupCompleted));
            }
            else
            {
                try { Process.Start(this.exportPath); } catch { }
                this.btnStart.Text = "Back";
                this.lblStatus.Text = this.exportFailed ? "Export Completed with errors" : "Export Completed";
                this.btnStart.Enabled = true;
                this.loadingCircle.Visible = false;
                this.btnCancel.Visible = false;
                this.tblFormats.Enabled = true;
                this.btnBrowse.Enabled = true;
                this.btnStart.Enabled = true;
                this.cmbMailBox.Enabled = true;
            }
        }

        /// <summary>
        /// Splits on both slash kinds, drops empty segments and segments made only of dots and
        /// spaces, and rejoins with backslashes. For example "Inbox\..\ \Work" becomes
        /// "Inbox\Work", so no segment of the result is "." or "..".
        /// </summary>
        private static string RelativeFolderPath(string folderPath)
        {
            string[] parts = folderPath.Split(new char[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries);
            List<string> kept = new List<string>();
            foreach (string part in parts)
            {
                if (part.TrimEnd('.', ' ').Length > 0)
                {
                    kept.Add(part);
                }
            }
            return string.Join(@"\", kept);
        }

        /// <summary>
        /// UI-thread completion step that the worker calls through Invoke. It re-enables the
        /// controls the worker disabled at the start and leaves the button text as "Back", so a
        /// further click closes the form.
        /// </summary>
        private void ShowBackupCompleted()
        {
            try { Process.Start(this.exportPath); } catch { }
            this.btnStart.Text = "Back";
            this.lblStatus.Text = this.exportFailed ? "Export Completed with errors" : "Export Completed";
            this.loadingCircle.Visible = false;
            this.btnCancel.Visible = false;
            this.tblFormats.Enabled = true;
            this.btnBrowse.Enabled = true;
            this.btnStart.Enabled = true;
            this.cmbMailBox.Enabled = true;
        }

        /// <summary>
        /// Disposes pstStore to finish and release the PST file, ignoring any error, including the
        /// one raised when no store was created.
        /// </summary>
        public void ReleaseStore()
        {
            try
            {
                this.pstStore.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Designer layout: six icon and radio-button pairs in a four-column, three-row table
        /// select the format, with rdoPst checked by default, and the location, status and progress
        /// controls sit below. Only the radio buttons, the four buttons and Load are wired to
        /// handlers here.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Backup_MailBox));
            this.panelExportToLine = new Panel();
            this.lblExportTo = new Label();
            this.tblFormats = new TableLayoutPanel();
            this.picHtml = new PictureBox();
            this.picMsg = new PictureBox();
            this.rdoMsg = new RadioButton();
            this.rdoEmlx = new RadioButton();
            this.picMbox = new PictureBox();
            this.rdoHtml = new RadioButton();
            this.rdoMbox = new RadioButton();
            this.picEml = new PictureBox();
            this.rdoEml = new RadioButton();
            this.picEmlx = new PictureBox();
            this.picPst = new PictureBox();
            this.rdoPst = new RadioButton();
            this.panelLocationLine = new Panel();
            this.lblLocation = new Label();
            this.btnBrowse = new Button();
            this.txtLocation = new TextBox();
            this.panelHistoryLine = new Panel();
            this.lblHistory = new Label();
            this.grpHistory = new GroupBox();
            this.lblLocationCaption = new Label();
            this.lblFormatCaption = new Label();
            this.lblFolderCaption = new Label();
            this.lblStatus = new Label();
            this.lblFolderValue = new Label();
            this.lblFormatValue = new Label();
            this.lblLocationValue = new Label();
            this.progressBar = new ProgressBar();
            this.loadingCircle = new LoadingCircle();
            this.btnCancel = new Button();
            this.btnStart = new Button();
            this.btnClose = new Button();
            this.lblMailBox = new Label();
            this.cmbMailBox = new ComboBox();
            this.tblFormats.SuspendLayout();
            ((ISupportInitialize) this.picHtml).BeginInit();
            ((ISupportInitialize) this.picMsg).BeginInit();
            ((ISupportInitialize) this.picMbox).BeginInit();
            ((ISupportInitialize) this.picEml).BeginInit();
            ((ISupportInitialize) this.picEmlx).BeginInit();
            ((ISupportInitialize) this.picPst).BeginInit();
            this.grpHistory.SuspendLayout();
            base.SuspendLayout();
            this.panelExportToLine.BackColor = Color.Black;
            this.panelExportToLine.Location = new Point(14, 0x4a);
            this.panelExportToLine.Name = "panelExportToLine";
            this.panelExportToLine.Size = new Size(0x90, 1);
            this.panelExportToLine.TabIndex = 0x49;
            this.lblExportTo.AutoSize = true;
            this.lblExportTo.Enabled = false;
            this.lblExportTo.Font = new Font("Microsoft Sans Serif", 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblExportTo.ForeColor = Color.Gray;
            this.lblExportTo.Location = new Point(12, 0x31);
            this.lblExportTo.Name = "lblExportTo";
            this.lblExportTo.Size = new Size(120, 0x11);
            this.lblExportTo.TabIndex = 0x48;
            this.lblExportTo.Text = "Export Mail Box To";
            this.tblFormats.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tblFormats.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tblFormats.ColumnCount = 4;
            this.tblFormats.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 16.59193f));
            this.tblFormats.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 83.40807f));
            this.tblFormats.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 42f));
            this.tblFormats.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 234f));
            this.tblFormats.Controls.Add(this.picHtml, 2, 2);
            this.tblFormats.Controls.Add(this.picMsg, 2, 1);
            this.tblFormats.Controls.Add(this.rdoMsg, 3, 1);
            this.tblFormats.Controls.Add(this.rdoEmlx, 1, 2);
            this.tblFormats.Controls.Add(this.picMbox, 2, 0);
            this.tblFormats.Controls.Add(this.rdoHtml, 3, 2);
            this.tblFormats.Controls.Add(this.rdoMbox, 3, 0);
            this.tblFormats.Controls.Add(this.picEml, 0, 1);
            this.tblFormats.Controls.Add(this.rdoEml, 1, 1);
            this.tblFormats.Controls.Add(this.picEmlx, 0, 2);
            this.tblFormats.Controls.Add(this.picPst, 0, 0);
            this.tblFormats.Controls.Add(this.rdoPst, 1, 0);
            this.tblFormats.ForeColor = Color.Black;
            this.tblFormats.Location = new Point(12, 0x55);
            this.tblFormats.Name = "tblFormats";
            this.tblFormats.RowCount = 3;
            this.tblFormats.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.tblFormats.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.tblFormats.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
            this.tblFormats.Size = new Size(510, 0x5e);
            this.tblFormats.TabIndex = 0x47;
            this.picHtml.Dock = DockStyle.Fill;
            this.picHtml.Image = (Image) resources.GetObject("picHtml.Image");
            this.picHtml.Location = new Point(0xea, 0x44);
            this.picHtml.Name = "picHtml";
            this.picHtml.Size = new Size(0x24, 0x16);
            this.picHtml.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picHtml.TabIndex = 12;
            this.picHtml.TabStop = false;
            this.picMsg.Dock = DockStyle.Fill;
            this.picMsg.Image = (Image) resources.GetObject("picMsg.Image");
            this.picMsg.Location = new Point(0xea, 0x24);
            this.picMsg.Name = "picMsg";
            this.picMsg.Size = new Size(0x24, 0x19);
            this.picMsg.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picMsg.TabIndex = 11;
            this.picMsg.TabStop = false;
            this.rdoMsg.AutoSize = true;
            this.rdoMsg.Dock = DockStyle.Fill;
            this.rdoMsg.Location = new Point(0x115, 0x24);
            this.rdoMsg.Name = "rdoMsg";
            this.rdoMsg.Size = new Size(0xe5, 0x19);
            this.rdoMsg.TabIndex = 4;
            this.rdoMsg.Text = "Outlook MSG Format";
            this.rdoMsg.UseVisualStyleBackColor = true;
            this.rdoMsg.CheckedChanged += new EventHandler(this.rdoMsg_CheckedChanged);
            this.rdoEmlx.AutoSize = true;
            this.rdoEmlx.Dock = DockStyle.Fill;
            this.rdoEmlx.Location = new Point(0x2a, 0x44);
            this.rdoEmlx.Name = "rdoEmlx";
            this.rdoEmlx.Size = new Size(0xb9, 0x16);
            this.rdoEmlx.TabIndex = 2;
            this.rdoEmlx.Text = "EMLX Format";
            this.rdoEmlx.UseVisualStyleBackColor = true;
            this.rdoEmlx.CheckedChanged += new EventHandler(this.rdoEmlx_CheckedChanged);
            this.picMbox.Dock = DockStyle.Fill;
            this.picMbox.Image = (Image) resources.GetObject("picMbox.Image");
            this.picMbox.Location = new Point(0xea, 4);
            this.picMbox.Name = "picMbox";
            this.picMbox.Size = new Size(0x24, 0x19);
            this.picMbox.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picMbox.TabIndex = 10;
            this.picMbox.TabStop = false;
            this.rdoHtml.AutoSize = true;
            this.rdoHtml.Dock = DockStyle.Fill;
            this.rdoHtml.Location = new Point(0x115, 0x44);
            this.rdoHtml.Name = "rdoHtml";
            this.rdoHtml.Size = new Size(0xe5, 0x16);
            this.rdoHtml.TabIndex = 5;
            this.rdoHtml.Text = "HTML With images";
            this.rdoHtml.UseVisualStyleBackColor = true;
            this.rdoHtml.CheckedChanged += new EventHandler(this.rdoHtml_CheckedChanged);
            this.rdoMbox.AutoSize = true;
            this.rdoMbox.Dock = DockStyle.Fill;
            this.rdoMbox.Location = new Point(0x115, 4);
            this.rdoMbox.Name = "rdoMbox";
            this.rdoMbox.Size = new Size(0xe5, 0x19);
            this.rdoMbox.TabIndex = 3;
            this.rdoMbox.Text = "MBOX Format";
            this.rdoMbox.UseVisualStyleBackColor = true;
            this.rdoMbox.CheckedChanged += new EventHandler(this.rdoMbox_CheckedChanged);
            this.picEml.Dock = DockStyle.Fill;
            this.picEml.Image = (Image) resources.GetObject("picEml.Image");
            this.picEml.Location = new Point(4, 0x24);
            this.picEml.Name = "picEml";
            this.picEml.Size = new Size(0x1f, 0x19);
            this.picEml.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picEml.TabIndex = 8;
            this.picEml.TabStop = false;
            this.rdoEml.AutoSize = true;
            this.rdoEml.Dock = DockStyle.Fill;
            this.rdoEml.Location = new Point(0x2a, 0x24);
            this.rdoEml.Name = "rdoEml";
            this.rdoEml.Size = new Size(0xb9, 0x19);
            this.rdoEml.TabIndex = 6;
            this.rdoEml.Text = "Outlook EML format";
            this.rdoEml.UseVisualStyleBackColor = true;
            this.rdoEml.CheckedChanged += new EventHandler(this.rdoEml_CheckedChanged);
            this.picEmlx.Dock = DockStyle.Fill;
            this.picEmlx.Image = (Image) resources.GetObject("picEmlx.Image");
            this.picEmlx.Location = new Point(4, 0x44);
            this.picEmlx.Name = "picEmlx";
            this.picEmlx.Size = new Size(0x1f, 0x16);
            this.picEmlx.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picEmlx.TabIndex = 9;
            this.picEmlx.TabStop = false;
            this.picPst.Dock = DockStyle.Fill;
            this.picPst.Image = (Image) resources.GetObject("picPst.Image");
            this.picPst.Location = new Point(4, 4);
            this.picPst.Name = "picPst";
            this.picPst.Size = new Size(0x1f, 0x19);
            this.picPst.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picPst.TabIndex = 7;
            this.picPst.TabStop = false;
            this.rdoPst.AutoSize = true;
            this.rdoPst.Checked = true;
            this.rdoPst.Dock = DockStyle.Fill;
            this.rdoPst.Location = new Point(0x2a, 4);
            this.rdoPst.Name = "rdoPst";
            this.rdoPst.Size = new Size(0xb9, 0x19);
            this.rdoPst.TabIndex = 1;
            this.rdoPst.TabStop = true;
            this.rdoPst.Text = "Outlook PST Format";
            this.rdoPst.UseVisualStyleBackColor = true;
            this.rdoPst.CheckedChanged += new EventHandler(this.rdoPst_CheckedChanged);
            this.panelLocationLine.BackColor = Color.Black;
            this.panelLocationLine.Location = new Point(11, 210);
            this.panelLocationLine.Name = "panelLocationLine";
            this.panelLocationLine.Size = new Size(0xa5, 1);
            this.panelLocationLine.TabIndex = 0x4e;
            this.lblLocation.AutoSize = true;
            this.lblLocation.Enabled = false;
            this.lblLocation.Font = new Font("Microsoft Sans Serif", 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblLocation.ForeColor = Color.Gray;
            this.lblLocation.Location = new Point(9, 0xbc);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new Size(0xa7, 0x11);
            this.lblLocation.TabIndex = 0x4d;
            this.lblLocation.Text = "Staging messages to export";
            this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowse.FlatStyle = FlatStyle.Flat;
            this.btnBrowse.Image = (Image) resources.GetObject("btnBrowse.Image");
            this.btnBrowse.Location = new Point(0x1c0, 0xd5);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(0x4a, 0x18);
            this.btnBrowse.TabIndex = 0x4c;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.txtLocation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtLocation.Enabled = false;
            this.txtLocation.Location = new Point(11, 0xd6);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.Size = new Size(0x1af, 0x14);
            this.txtLocation.TabIndex = 0x4b;
            this.panelHistoryLine.BackColor = Color.Black;
            this.panelHistoryLine.Location = new Point(10, 0x10f);
            this.panelHistoryLine.Name = "panelHistoryLine";
            this.panelHistoryLine.Size = new Size(200, 1);
            this.panelHistoryLine.TabIndex = 80;
            this.lblHistory.AutoSize = true;
            this.lblHistory.Enabled = false;
            this.lblHistory.Font = new Font("Microsoft Sans Serif", 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblHistory.ForeColor = Color.Gray;
            this.lblHistory.Location = new Point(8, 0xf6);
            this.lblHistory.Name = "lblHistory";
            this.lblHistory.Size = new Size(0xae, 0x11);
            this.lblHistory.TabIndex = 0x4f;
            this.lblHistory.Text = "Export History";
            this.grpHistory.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grpHistory.Controls.Add(this.lblLocationCaption);
            this.grpHistory.Controls.Add(this.lblFormatCaption);
            this.grpHistory.Controls.Add(this.lblFolderCaption);
            this.grpHistory.Controls.Add(this.lblStatus);
            this.grpHistory.Controls.Add(this.lblFolderValue);
            this.grpHistory.Controls.Add(this.lblFormatValue);
            this.grpHistory.Controls.Add(this.lblLocationValue);
            this.grpHistory.FlatStyle = FlatStyle.Flat;
            this.grpHistory.Location = new Point(11, 278);
            this.grpHistory.Name = "grpHistory";
            this.grpHistory.Size = new Size(0x1f9, 0x98);
            this.grpHistory.TabIndex = 0x51;
            this.grpHistory.TabStop = false;
            this.lblLocationCaption.AutoSize = true;
            this.lblLocationCaption.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0xfe);
            this.lblLocationCaption.Location = new Point(6, 0x1a);
            this.lblLocationCaption.Name = "lblLocationCaption";
            this.lblLocationCaption.Size = new Size(0x71, 13);
            this.lblLocationCaption.TabIndex = 0x37;
            this.lblLocationCaption.Text = "Archive Record File:";
            this.lblFormatCaption.AutoSize = true;
            this.lblFormatCaption.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0xfe);
            this.lblFormatCaption.Location = new Point(8, 60);
            this.lblFormatCaption.Name = "lblFormatCaption";
            this.lblFormatCaption.Size = new Size(0x5e, 13);
            this.lblFormatCaption.TabIndex = 0x38;
            this.lblFormatCaption.Text = "Export location:";
            this.lblFolderCaption.AutoSize = true;
            this.lblFolderCaption.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0xfe);
            this.lblFolderCaption.Location = new Point(8, 0x5b);
            this.lblFolderCaption.Name = "lblFolderCaption";
            this.lblFolderCaption.Size = new Size(0x63, 13);
            this.lblFolderCaption.TabIndex = 0x39;
            this.lblFolderCaption.Text = "Export status:";
            this.lblStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblStatus.Location = new Point(12, 0x73);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(0x1e7, 0x1c);
            this.lblStatus.TabIndex = 0x3b;
            this.lblStatus.Text = "Ready";
            this.lblStatus.TextAlign = ContentAlignment.MiddleLeft;
            this.lblFolderValue.AutoSize = true;
            this.lblFolderValue.Location = new Point(0x8d, 0x5b);
            this.lblFolderValue.Name = "lblFolderValue";
            this.lblFolderValue.Size = new Size(0x16, 13);
            this.lblFolderValue.TabIndex = 60;
            this.lblFolderValue.Text = "___";
            this.lblFormatValue.AutoSize = true;
            this.lblFormatValue.Location = new Point(0x8d, 60);
            this.lblFormatValue.Name = "lblFormatValue";
            this.lblFormatValue.Size = new Size(0x16, 13);
            this.lblFormatValue.TabIndex = 0x3d;
            this.lblFormatValue.Text = "___";
            this.lblLocationValue.AutoSize = true;
            this.lblLocationValue.Location = new Point(0x8d, 0x1a);
            this.lblLocationValue.Name = "lblLocationValue";
            this.lblLocationValue.Size = new Size(0x16, 13);
            this.lblLocationValue.TabIndex = 0x3e;
            this.lblLocationValue.Text = "___";
            this.progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar.Location = new Point(10, 0x1b4);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(0x1fa, 0x11);
            this.progressBar.TabIndex = 0x52;
            this.loadingCircle.Active = true;
            this.loadingCircle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.loadingCircle.BackColor = Color.Transparent;
            this.loadingCircle.Color = Color.Black;
            this.loadingCircle.ForeColor = SystemColors.HotTrack;
            this.loadingCircle.InnerCircleRadius = 5;
            this.loadingCircle.Location = new Point(0x175, 0xf3);
            this.loadingCircle.Name = "loadingCircle";
            this.loadingCircle.NumberSpoke = 12;
            this.loadingCircle.OuterCircleRadius = 11;
            this.loadingCircle.RotationSpeed = 80;
            this.loadingCircle.Size = new Size(0x24, 0x1f);
            this.loadingCircle.SpokeThickness = 2;
            this.loadingCircle.StylePreset = LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle.TabIndex = 0x53;
            this.loadingCircle.Text = "loadingCircle";
            this.loadingCircle.Visible = false;
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new Point(0x19e, 0xf6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x66, 0x1b);
            this.btnCancel.TabIndex = 0x54;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnStart.FlatStyle = FlatStyle.Flat;
            this.btnStart.Image = (Image) resources.GetObject("btnStart.Image");
            this.btnStart.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnStart.Location = new Point(0x6a, 0x1d5);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new Size(0xa6, 0x23);
            this.btnStart.TabIndex = 0x55;
            this.btnStart.Text = "Start Backup";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new EventHandler(this.btnStart_Click);
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Image = (Image) resources.GetObject("btnClose.Image");
            this.btnClose.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnClose.Location = new Point(0x116, 0x1d5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0x60, 0x23);
            this.btnClose.TabIndex = 0x56;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.lblMailBox.AutoSize = true;
            this.lblMailBox.Enabled = false;
            this.lblMailBox.Font = new Font("Microsoft Sans Serif", 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblMailBox.ForeColor = Color.Gray;
            this.lblMailBox.Location = new Point(9, 0x14);
            this.lblMailBox.Name = "lblMailBox";
            this.lblMailBox.Size = new Size(0x9d, 0x11);
            this.lblMailBox.TabIndex = 0x57;
            this.lblMailBox.Text = "Select Mail Box to Export";
            this.cmbMailBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMailBox.FormattingEnabled = true;
            this.cmbMailBox.Location = new Point(0xac, 20);
            this.cmbMailBox.Name = "cmbMailBox";
            this.cmbMailBox.Size = new Size(0x15e, 0x15);
            this.cmbMailBox.TabIndex = 0x58;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(528, 523);
            base.Controls.Add(this.cmbMailBox);
            base.Controls.Add(this.lblMailBox);
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnStart);
            base.Controls.Add(this.loadingCircle);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.progressBar);
            base.Controls.Add(this.grpHistory);
            base.Controls.Add(this.panelHistoryLine);
            base.Controls.Add(this.lblHistory);
            base.Controls.Add(this.panelLocationLine);
            base.Controls.Add(this.lblLocation);
            base.Controls.Add(this.btnBrowse);
            base.Controls.Add(this.txtLocation);
            base.Controls.Add(this.panelExportToLine);
            base.Controls.Add(this.lblExportTo);
            base.Controls.Add(this.tblFormats);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "Backup_MailBox";
            this.Text = "Export History";
            base.Load += new EventHandler(this.Backup_MailBox_Load);
            this.tblFormats.ResumeLayout(false);
            this.tblFormats.PerformLayout();
            ((ISupportInitialize) this.picHtml).EndInit();
            ((ISupportInitialize) this.picMsg).EndInit();
            ((ISupportInitialize) this.picMbox).EndInit();
            ((ISupportInitialize) this.picEml).EndInit();
            ((ISupportInitialize) this.picEmlx).EndInit();
            ((ISupportInitialize) this.picPst).EndInit();
            this.grpHistory.ResumeLayout(false);
            this.grpHistory.PerformLayout();
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
