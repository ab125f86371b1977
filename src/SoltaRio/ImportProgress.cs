/*
 * Copies messages from local PST files into folders of a connected IMAP account, showing progress
 * and recording the job in an SQLite database. Loading the form starts ImportPST on a
 * BackgroundWorker. ImportPST first writes job, source, folder and mailbox rows. Then, for each
 * pending source, it opens the PST, builds a folder list, resolves or creates the matching IMAP
 * folder, and appends each message through a temporary EML file. The worker reaches controls only
 * through Invoke and shares _CancelRequested and _IsRunning with the Cancel button; at the end,
 * CreateJobReport reads the same tables back into an HTML file and opens it.
 */
namespace SoltaRio
{
    using Aspose.Email;
    using Aspose.Email.Clients.Imap;
    using Aspose.Email.Mapi;
    using Aspose.Email.Storage.Pst;
    using Microsoft.Exchange.WebServices.Data;
    using BrightIdeasSoftware;
    using StringLookup;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SQLite;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// One instance runs one job. _CancelRequested starts false and is only ever set to true, so
    /// after a cancel the worker closes the form rather than leaving it ready for another run.
    /// </summary>
    public class ImportProgress : Form
    {
        private bool _IsProcessStarted;
        /// <summary>
        /// IMAP folder chosen for the PST folder now being copied. ImportPST sets it once per
        /// folder and sets it to null when selecting that folder fails. While it is null,
        /// __ProcessMessageItem appends nothing.
        /// </summary>
        private ImapFolderInfo _MailFolderInfo = null;
        private string _UploadFileName;
        /// <summary>
        /// Error text for the current source file. Folders are only copied while it is empty. When
        /// an exception message or the missing-file text is stored here, it becomes the source's
        /// status and database value; it is cleared again when the next existing file is opened.
        /// </summary>
        private string jobStatus;
        /// <summary>
        /// Set at the start of each pass of the source loop and cleared as ImportPST ends. While it
        /// is true, the Cancel button only raises the flag and leaves closing the form to the
        /// worker.
        /// </summary>
        private bool _IsRunning;
        /// <summary>
        /// Raised by the Cancel button and polled by the worker before each source, folder and
        /// message, and again inside the UI delegates.
        /// </summary>
        private bool _CancelRequested = false;
        /// <summary>
        /// PST opened for the current source. It is disposed in the finally block once that
        /// source's folder loop ends.
        /// </summary>
        private PersonalStorage _InputPST;
        private PersonalStorage _ErrorPst;
        private FolderInfo _ErrorPSTFolder;
        /// <summary>
        /// Directory for temporary EML files. The constructor leaves it empty and
        /// ImportProgress_Load replaces it with the system temp path, which ends with a directory
        /// separator, so file names can be appended to it directly.
        /// </summary>
        private string _ErrorTempFiles;
        private IContainer components;
        private FastObjectListView listProgress;
        private OLVColumn colSourceFilePath;
        private OLVColumn colCountTotal;
        private OLVColumn colCountSaved;
        private OLVColumn colStatus;
        private Label lblSaveCount;
        private Label lblItemsStatus;
        private Button btnCancel;
        private ProgressBar barProgress;
        private Label lblProgress;
        /// <summary>
        /// Inputs the caller fills before showing the form. JOBNAME is bound into each database
        /// statement, exservices must be a connected IMAP client, sqlite_conn must be open for its
        /// commands to run, and sourceFileListData lists the PST files to import.
        /// </summary>
        public string JOBNAME { get; set; }
        public ImapClient exservices { get; set; }
        /// <summary>
        /// Last folder listing from the server. __ReturnFolderInfo refreshes it and searches this
        /// cached copy when a later lookup throws.
        /// </summary>
        public ImapFolderInfoCollection folderInfoColl { get; set; }
        public SQLiteConnection sqlite_conn { get; set; }
        public List<sourceFileList> sourceFileListData { get; set; }
        /// <summary>
        /// Working list of folders for the current source. ImportPST reassigns it several times: to
        /// each source's saved folders while writing folder rows, to a fresh traversal of the PST,
        /// or to the saved selection before copying.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        /// <summary>
        /// Optional; when it is null, no mailbox rows are written.
        /// </summary>
        public List<string> MailBoxList { get; set; }
        /// <summary>
        /// Compared with the 1100 text in the message loop; any other value limits each folder to
        /// its first 30 messages.
        /// </summary>
        public string SoftwareAs { get; set; }
        /// <summary>
        /// Stored with the job row only when that row is first inserted.
        /// </summary>
        public string username { get; set; }

        /// <summary>
        /// Both strings start empty rather than null, so the IsNullOrEmpty tests and path
        /// concatenation work before Load has run.
        /// </summary>
        public ImportProgress()
        {
            this.jobStatus = "";
            this._ErrorTempFiles = "";
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs on the UI thread when the form first shows. The temp path must be set before the
        /// worker starts, because every append builds its file name from it. ImportPST then runs on
        /// a thread-pool thread, which is why it reaches controls through Invoke.
        /// </summary>
        private void ImportProgress_Load(object sender, EventArgs e)
        {
            this._ErrorTempFiles = Path.GetTempPath();
            this.lblProgress.Text = ResourceTable.ResolveString(4064);
            // No completion or progress handlers are attached; the worker updates the form itself
            // and, after a cancel, closes it.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(this.ImportPST);
            worker.RunWorkerAsync();
        }
        /// <summary>
        /// Counts the rows a query returns by loading the whole result into a DataTable, so the
        /// count costs a full read. The query is given as alternating statement texts and values,
        /// as for _SetCommandText. A null connection or any failure yields 0, and a failure also
        /// shows its message in a message box; a failing existence check therefore makes ImportPST
        /// treat the row as missing and attempt an insert.
        /// </summary>
        private int _GetRowCount(SQLiteConnection conn, params object[] Sqlquery)
        {
            int ContCount = 0;
            try
            {
                if (conn != null)
                {
                    DataTable dt = new DataTable();
                    SQLiteCommand cmd = conn.CreateCommand();
                    _SetCommandText(cmd, Sqlquery);
                    SQLiteDataReader sr = cmd.ExecuteReader();
                    dt.Load(sr);
                    sr.Dispose();
                    cmd.Dispose();
                    // An empty result falls through with the initial 0, which is the same value
                    // returned on a failure.
                    if (dt.Rows.Count > 0)
                    {
                        ContCount = dt.Rows.Count;
                        dt.Clear();
                    }
                }
            }
            catch (Exception ex2)
            {
                MessageBox.Show(ex2.Message);
            }
            return ContCount;
        }

        // The statement of the string table's texts with the values between them: each value is bound
        // as a parameter in place of the quoted literal that the texts around it open and close.
        private static void _SetCommandText(SQLiteCommand cmd, params object[] textsAndValues)
        {
            StringBuilder sql = new StringBuilder();
            // Worked example with the texts "abc" and "def" around a value v: index 0 keeps "ab",
            // index 1 appends "@p1 " and binds v, and index 2 drops its first character to give
            // "ef". The command text is therefore "ab@p1 ef".
            for (int i = 0; i < textsAndValues.Length; i++)
            {
                // Convert.ToString turns every value, including bools, numbers and dates, into
                // text before binding, and turns a null value into an empty string.
                string part = Convert.ToString(textsAndValues[i]);
                if (i % 2 == 1)
                {
                    // Parameter names come from the index, giving @p1, @p3, @p5 and so on. Each
                    // call fills a fresh command, so names never repeat within one statement.
                    sql.Append("@p" + i + " ");
                    cmd.Parameters.AddWithValue("@p" + i, part);
                    continue;
                }
                // A text between two values loses both its first and last character, so it needs
                // at least two characters or Substring throws. The first text keeps its start and
                // the last text keeps its end.
                if (i > 0)
                {
                    part = part.Substring(1);
                }
                if (i < textsAndValues.Length - 1)
                {
                    part = part.Substring(0, part.Length - 1);
                }
                sql.Append(part);
            }
            cmd.CommandText = sql.ToString();
        }
        
        
        /// <summary>
        /// Fills FolderList with the folders under the PST root, parents before their children. It
        /// handles the root's direct subfolders here and hands each one to checksubfolders for the
        /// deeper levels. FolderList must already exist. Each entry holds the FolderInfo, its
        /// content count, a rewritten path and folderFilter set to true, so a fresh traversal
        /// selects all the folders it lists.
        /// </summary>
        private void TraverseFolder(PersonalStorage InputPST)
        {
            foreach (FolderInfo InputFolder in InputPST.RootFolder.GetSubFolders())
            {
                // Any failure on one folder drops that folder and its whole subtree, and the loop
                // continues with the next sibling.
                try
                {
                    int itmCount = InputFolder.ContentCount;
                    clsFolderList folder = new clsFolderList();
                    folder.folderInfo = InputFolder;
                    folder.folderPath = InputFolder.RetrieveFullPath();
                    // The replacements run in this order, and each one sees the output of the ones
                    // before it, so reordering them can change the resulting path. That path later
                    // serves as the IMAP target name and as the key for matching saved selections
                    // and database rows.
                    folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(554), "");
                    folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(560), "");
                    folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(612), "");
                    folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(666), "");
                    folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(700), "");
                    folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(728), "");
                    folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(760), "");
                    folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(796), ResourceTable.ResolveString(804));
                    folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(810), "");
                    folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(816), ResourceTable.ResolveString(804));
                    folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(824), ResourceTable.ResolveString(804));
                    folder.itemCount = itmCount;
                    folder.folderFilter = true;
                    // A folder whose path rewrites to empty is not listed, but its subfolders are
                    // still visited below.
                    if (!string.IsNullOrEmpty(folder.folderPath))
                    {
                        this.FolderList.Add(folder);
                    }
                    this.checksubfolders(InputPST, InputFolder);
                }
                catch
                {
                }
                
            }
        }
        /// <summary>
        /// Recursive step of TraverseFolder. It lists InputFolder's subfolders depth first with
        /// nearly the same path rewriting, adding each one before descending into it, so recursion
        /// depth equals folder nesting depth. If GetSubFolders itself throws, the outer catch
        /// leaves this branch without entries; a failure on one child skips only that child's
        /// subtree.
        /// </summary>
        private void checksubfolders(PersonalStorage InputPST, FolderInfo InputFolder)
        {
            try
            {
                FolderInfoCollection coll = InputFolder.GetSubFolders();
                foreach (FolderInfo InputSubFolder in coll)
                {
                    try
                    {
                        int itmCount = InputSubFolder.ContentCount;
                        clsFolderList folder = new clsFolderList();
                        folder.folderInfo = InputSubFolder;
                        folder.folderPath = InputSubFolder.RetrieveFullPath();
                        folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(554), "");
                        folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(560), "");
                        // The 554 text is removed a second time after the 560 removal, so an
                        // occurrence formed by that removal is also taken out. TraverseFolder has
                        // no such second pass, so top-level and nested paths are not rewritten
                        // identically.
                        folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(554), "");
                        folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(612), "");
                        folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(666), "");
                        folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(700), "");
                        folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(728), "");
                        folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(760), "");
                        folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(796), ResourceTable.ResolveString(804));
                        folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(810), "");
                        folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(816), ResourceTable.ResolveString(804));
                        folder.folderPath = folder.folderPath.Replace(ResourceTable.ResolveString(824), ResourceTable.ResolveString(804));
                        folder.itemCount = itmCount;
                        folder.folderFilter = true;
                        if (!string.IsNullOrEmpty(folder.folderPath))
                        {
                            this.FolderList.Add(folder);
                        }
                        this.checksubfolders(InputPST, InputSubFolder);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Inclusive on both ends: a delivery time equal to either bound counts as in range. The
        /// comparison uses the DateTime values as given, without converting between local time and
        /// UTC.
        /// </summary>
        private bool CheckInRange(DateTime dtMessageDelvDateTime, DateTime dtRangeLowEnd, DateTime dtRangeHighEnd)
        {
            return ((dtRangeLowEnd <= dtMessageDelvDateTime) && (dtMessageDelvDateTime <= dtRangeHighEnd));
        }
        /// <summary>
        /// Looks up a saved folder path in a fresh traversal by exact, case-sensitive string
        /// equality and returns the first match. A null list gives null, but a list with no match
        /// gives a new, empty FolderInfo instead of null.
        /// </summary>
        private FolderInfo FindFolder(List<clsFolderList> lstFolderInfo, string strFolderToFind)
        {
            FolderInfo fldrReturnObj = new FolderInfo();
            if (lstFolderInfo != null)
            {
                foreach (clsFolderList obj in lstFolderInfo)
                {
                    if (obj.folderPath == strFolderToFind)
                    {
                        fldrReturnObj = obj.folderInfo;
                        break;
                    }
                }
                return fldrReturnObj;
            }
            return null;
        }
        /// <summary>
        /// Turns a rewritten PST folder path into the IMAP name and returns that folder, creating
        /// it first when the server reports it missing. The renaming has three steps: the 554 text
        /// becomes the 832 text, a leading character equal to the 804 text is dropped, and the
        /// remaining 804 texts become the 554 text. Any exception in these steps or in the server
        /// calls returns null, and __ReturnFolderInfo then falls back to a listing.
        /// </summary>
        private ImapFolderInfo __SearchFolderInIMAP(string Foldername, string MessageClass)
        {
            try
            {
                ImapFolderInfo foldinfo = null;
                Foldername = Foldername.Replace(ResourceTable.ResolveString(554), ResourceTable.ResolveString(832));
                // Only names longer than two characters can lose their first character. For
                // example, a three-character name starting with the 804 text keeps its last two
                // characters, while a two-character name is left whole.
                if (Foldername.Length > 2)
                {
                    string rootStr = Foldername.Substring(0, 1);
                    if (rootStr == ResourceTable.ResolveString(804))
                    {
                        Foldername = Foldername.Substring(1);
                    }
                }
                Foldername = Foldername.Replace(ResourceTable.ResolveString(804), ResourceTable.ResolveString(554));
                // ExistFolder, CreateFolder and GetFolderInfo all receive the same final name, so
                // a newly created folder is read back under that name.
                if (this.exservices.ExistFolder(Foldername))
                {
                    foldinfo = this.exservices.GetFolderInfo(Foldername);
                    return foldinfo;
                }
                this.exservices.CreateFolder(Foldername);
                foldinfo = this.exservices.GetFolderInfo(Foldername);
                return foldinfo;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Resolves the IMAP folder for one PST folder path. After mapping the 838 and 874 texts to
        /// the 852 text, it asks __SearchFolderInIMAP for the folder. When that gives null, it
        /// lists the server's folders, caches the listing in folderInfoColl and takes the first
        /// folder whose Name equals the 838 text. If anything throws, the cached listing is
        /// searched the same way; with no cache or no match the result is null, and ImportPST then
        /// takes its no-folder path.
        /// </summary>
        private ImapFolderInfo __ReturnFolderInfo(string FolderName, string MessageClass)
        {
            ImapFolderInfo foldinfo = null;
            try
            {
                FolderName = FolderName.Replace(ResourceTable.ResolveString(838), ResourceTable.ResolveString(852));
                FolderName = FolderName.Replace(ResourceTable.ResolveString(874), ResourceTable.ResolveString(852));
                foldinfo = this.__SearchFolderInIMAP(FolderName, MessageClass);
                if (foldinfo == null)
                {
                    // The listing replaces folderInfoColl, so a later call that throws searches
                    // the newest listing taken.
                    this.folderInfoColl = this.exservices.ListFolders();
                    if (this.folderInfoColl != null)
                    {
                        foreach (ImapFolderInfo obj in this.folderInfoColl)
                        {
                            if (obj.Name == ResourceTable.ResolveString(838))
                            {
                                foldinfo = obj;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                if (this.folderInfoColl != null)
                {
                    foreach (ImapFolderInfo obj in this.folderInfoColl)
                    {
                        if (obj.Name == ResourceTable.ResolveString(838))
                        {
                            foldinfo = obj;
                            break;
                        }
                    }
                }
            }
            return foldinfo;
        }
        /// <summary>
        /// Only the message class is lowercased, so the prefix it is compared with must already be
        /// lowercase to match. ToLower and StartsWith both use the current culture.
        /// </summary>
        private static bool __IsRegularEmailMessage(string messageClass)
        {
            return messageClass.ToLower().StartsWith(ResourceTable.ResolveString(888));
        }
        /// <summary>
        /// Copies one extracted message into the selected IMAP folder and reports whether it was
        /// saved. Nothing is attempted while _MailFolderInfo is null, and any exception counts as
        /// not saved, so the caller's saved count only grows on a true result.
        /// </summary>
        private bool __ProcessMessageItem(string strMsgClass, MapiMessage item)
        {
            try
            {
                if (this._MailFolderInfo != null)
                {
                    try
                    {
                        if ((strMsgClass == ResourceTable.ResolveString(908)) || (strMsgClass == ResourceTable.ResolveString(928)))
                        {
                            return this._AppendMessageToImap(item);
                        }
                        else
                        {
                            return this._AppendMessageToImap(item);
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
        /// Saves the message as an EML file in the temp directory, appends that file to the
        /// client's currently selected folder, then deletes the file whether or not the append
        /// worked. ImportPST must select the folder first, because the target comes from
        /// exservices.CurrentFolder and not from _MailFolderInfo. Returns true only when the append
        /// completed; if saving the file fails, it returns false and removes no file.
        /// </summary>
        private bool _AppendMessageToImap(MapiMessage item)
        {
            try
            {
                // The middle of the file name comes from GetFormNumber, so repeated saves normally
                // get distinct names, though that is not guaranteed.
                String eml_file = _ErrorTempFiles + ResourceTable.ResolveString(948) + GetFormNumber() + ResourceTable.ResolveString(962);
                item.Save(eml_file, SaveOptions.DefaultEml);
                try
                {
                   // The destination is the name of the current folder, set by the SelectFolder
                   // call in ImportPST for this PST folder.
                   exservices.AppendMessage(exservices.CurrentFolder.Name, eml_file);
                    File.Delete(eml_file);
                    return true;
                }
                catch (Exception)
                {
                    // The temp file is also removed after a failed append, so a failure leaves no
                    // EML file behind.
                    File.Delete(eml_file);
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Produces a random label by folding a new GUID's sixteen bytes into one 32-bit value. The
        /// four 4-byte words are XORed together, then formatted with the 974 format text. Only 2^32
        /// values exist, so two calls can collide.
        /// </summary>
        public string GetFormNumber()
        {            
            byte[] guidBytes = System.Guid.NewGuid().ToByteArray();
            uint uintGuid = BitConverter.ToUInt32(guidBytes, 0) ^
                            BitConverter.ToUInt32(guidBytes, 4) ^
                            BitConverter.ToUInt32(guidBytes, 8) ^
                            BitConverter.ToUInt32(guidBytes, 12);
            return (uintGuid.ToString(ResourceTable.ResolveString(974)));
        }
        private void DoAppendMessageo105(FolderId DestFldr, MapiMessage item)
        {
        }
        private void DoAppendMessageo910(FolderId DestFldr, MapiMessage item)
        {

        }
        private void DoAppendMessageo(FolderId DestFldr, MapiMessage item)
        {
        }
        private static void DoAppendMessageoVerInstr(ExchangeService orgService, FolderId DestFldr, MapiMessage item)
        {
        }
        private void doAppendMessageo2010(FolderId DestFldr, MapiMessage item)
        {
        }
        
        /// <summary>
        /// Worker body of the job, run as two passes over sourceFileListData. The first pass
        /// records the job, each source, its saved folders and the mailbox names, inserting rows
        /// that an existence query does not find and updating the others; the second pass copies
        /// the pending sources. Each database write sits in a catch that discards its error, so a
        /// failed write does not stop the copy. Invoke waits for its delegate, so values read
        /// inside a delegate are current, and the shared connection is used by one thread at a
        /// time.
        /// </summary>
        private void ImportPST(object sender, DoWorkEventArgs e)
        {
            string UploadPath = "";
            string MailBoxName = "";
            // Invoke runs the reset on the UI thread and blocks until it finishes; the else branch
            // covers a call made on the UI thread itself.
            if (this.barProgress.InvokeRequired)
            {
                this.barProgress.Invoke((MethodInvoker)delegate
                {
                    this.listProgress.Enabled = (true);
                    this.btnCancel.Enabled = (true);
                    listProgress.ClearObjects();
                    this.jobStatus = "";
                });
            }
            else
            {
                this.btnCancel.Enabled = (true);
                this.listProgress.Enabled = (true);
                listProgress.ClearObjects();
                this.jobStatus = "";
            }
            // The job row is inserted only when the existence query finds none, so rerunning a job
            // name keeps its first timestamp and user.
            if (this._GetRowCount(this.sqlite_conn, ResourceTable.ResolveString(2682), JOBNAME, ResourceTable.ResolveString(13064)) == 0)
            {
                try
                {
                    SQLiteCommand cred = sqlite_conn.CreateCommand();
                    // DateTime.Now.ToString uses the current culture's format, so the stored text
                    // depends on the machine's regional settings.
                    _SetCommandText(cred, ResourceTable.ResolveString(13126), JOBNAME, ResourceTable.ResolveString(13276), DateTime.Now.ToString(), ResourceTable.ResolveString(13286), username, ResourceTable.ResolveString(13316));
                    cred.ExecuteNonQuery();
                }
                catch
                {

                }
            }
            // First pass: register each source and its folders. An existing source row only gets
            // its mailbox updated, so status and filter values written earlier stay as they were.
            foreach (sourceFileList source in sourceFileListData)
            {
                try
                {
                    // Existence is checked by job and file path. A failed check counts as 0 and
                    // leads to an insert attempt.
                    if (this._GetRowCount(this.sqlite_conn, ResourceTable.ResolveString(3184), JOBNAME, ResourceTable.ResolveString(13324), source.FilePath, ResourceTable.ResolveString(13358)) == 0)
                    {
                        SQLiteCommand cmd = sqlite_conn.CreateCommand();
                        _SetCommandText(cmd, ResourceTable.ResolveString(13414), JOBNAME, ResourceTable.ResolveString(13276), source.FilePath, ResourceTable.ResolveString(13276), source.Mailbox, ResourceTable.ResolveString(13276), source.Status, ResourceTable.ResolveString(13276), source.skipempty, ResourceTable.ResolveString(13276), source.applyfilter, ResourceTable.ResolveString(13276), source.datefilter, ResourceTable.ResolveString(13276), source.clsDateFiler.startdate, ResourceTable.ResolveString(13276), source.clsDateFiler.enddate, ResourceTable.ResolveString(13316));
                        cmd.ExecuteNonQuery();
                    }
                    else
                    {
                        SQLiteCommand cmd = sqlite_conn.CreateCommand();
                        _SetCommandText(cmd, ResourceTable.ResolveString(13694), source.Mailbox, ResourceTable.ResolveString(13772), JOBNAME, ResourceTable.ResolveString(13324), source.FilePath, ResourceTable.ResolveString(13358));
                        cmd.ExecuteNonQuery();
                    }
                    // FolderList points at this source's saved folder objects here; the second
                    // pass replaces it.
                    this.FolderList = source.Folder;
                    foreach(clsFolderList clss in FolderList)
                    {
                        // Folder rows are matched by job, file path and rewritten folder path. A
                        // new row stores the item count and the selection flag as text; an
                        // existing row only gets the selection flag.
                        if (this._GetRowCount(this.sqlite_conn, ResourceTable.ResolveString(3420), JOBNAME, ResourceTable.ResolveString(13324), source.FilePath, ResourceTable.ResolveString(13810), clss.folderPath, ResourceTable.ResolveString(810)) == 0)
                        {
                            SQLiteCommand cmd = sqlite_conn.CreateCommand();
                            _SetCommandText(cmd, ResourceTable.ResolveString(13848), JOBNAME, ResourceTable.ResolveString(13276), source.FilePath, ResourceTable.ResolveString(13276), clss.folderPath, ResourceTable.ResolveString(13286), clss.itemCount.ToString(), ResourceTable.ResolveString(13276), clss.folderFilter.ToString(), ResourceTable.ResolveString(13316));
                            cmd.ExecuteNonQuery();
                        }
                        else
                        {
                            SQLiteCommand cmd = sqlite_conn.CreateCommand();
                            _SetCommandText(cmd, ResourceTable.ResolveString(14054), clss.folderFilter.ToString(), ResourceTable.ResolveString(13772), JOBNAME, ResourceTable.ResolveString(13324), source.FilePath, ResourceTable.ResolveString(13358));
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                catch
                {

                }
            }
            // Each mailbox name is recorded once per job; names already present are left alone.
            if(MailBoxList != null)
            {
                try
                {
                    foreach (string boxname in MailBoxList)
                    {
                        if (this._GetRowCount(this.sqlite_conn, ResourceTable.ResolveString(3800), JOBNAME, ResourceTable.ResolveString(14130), boxname, ResourceTable.ResolveString(810)) == 0)
                        {
                            try
                            {
                                SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                _SetCommandText(cmd, ResourceTable.ResolveString(14168), JOBNAME, ResourceTable.ResolveString(13276), boxname, ResourceTable.ResolveString(13316));
                                cmd.ExecuteNonQuery();
                            }
                            catch
                            {

                            }
                        }
                    }
                }
                catch
                {

                }
            }
            // Second pass: copies each source whose status is not the 1054 text. The end of a
            // successful copy sets that status, so a source finished earlier is passed over if the
            // list is processed again. A cancel stops the loop before the next source.
            foreach (sourceFileList sourceFile in sourceFileListData)
            {
                this._IsRunning = true;
                if (_CancelRequested)
                {
                    break;
                }
                if (sourceFile.Status != ResourceTable.ResolveString(1054))
                {
                    // taskLogs collects this source's per-folder log entries and becomes
                    // sourceFile.TaskLog after the folder loop.
                    List<SavingTaskLog> taskLogs = new List<SavingTaskLog>();
                    UploadPath = sourceFile.FilePath;
                    _UploadFileName = sourceFile.FileName;
                    // The source is marked with the 1076 status, in memory and in its database
                    // row, before any file work starts.
                    sourceFile.Status = ResourceTable.ResolveString(1076);
                    MailBoxName = sourceFile.Mailbox;
                    try
                    {
                        SQLiteCommand cmd = sqlite_conn.CreateCommand();
                        _SetCommandText(cmd, ResourceTable.ResolveString(14290), sourceFile.Status, ResourceTable.ResolveString(13772), JOBNAME, ResourceTable.ResolveString(13324), sourceFile.FilePath, ResourceTable.ResolveString(810));
                        cmd.ExecuteNonQuery();
                    }
                    catch(Exception)
                    {

                    }                    
                    // A missing file skips all folder work and goes straight to the failure
                    // handling below, with the 32100 text as jobStatus.
                    if (File.Exists(UploadPath))
                    {
                        try
                        {
                            // Clearing jobStatus here, on the UI thread, starts each existing file
                            // with no error, so a failure from an earlier source does not carry
                            // over.
                            if (barProgress.InvokeRequired)
                            {
                                this.barProgress.Invoke((MethodInvoker)delegate
                                {
                                    this.listProgress.Enabled = (true);
                                    this.btnCancel.Enabled = (true);
                                    listProgress.ClearObjects();
                                    this.jobStatus = "";
                                    listProgress.RefreshObject(sourceFile);
                                });
                            }
                            else
                            {
                                this.btnCancel.Enabled = (true);
                                this.listProgress.Enabled = (true);
                                listProgress.ClearObjects();
                                this.jobStatus = "";
                                listProgress.RefreshObject(sourceFile);
                            }
                            // FromFile runs before the try that owns the finally, so if opening
                            // fails there is nothing to dispose and the outer catch stores the
                            // error.
                            this._InputPST = PersonalStorage.FromFile(UploadPath);
                            try
                            {
                                this._IsProcessStarted = false;
                                if (_CancelRequested)
                                {
                                    break;
                                }

                                // The folder list comes from one of three places. Without
                                // applyfilter, every folder found by a fresh traversal is copied.
                                // With applyfilter and reloaded, the saved selection is kept but
                                // each entry's folderInfo is replaced by the folder with the same
                                // path in this file. With applyfilter alone, the saved entries are
                                // used as they are.
                                if (!sourceFile.applyfilter) {
                                    FolderList = new List<clsFolderList>();
                                    this.TraverseFolder(_InputPST);
                                }
                                else
                                {
                                    if (sourceFile.reloaded) {
                                        FolderList = new List<clsFolderList>();
                                        List<clsFolderList> fldrLst = new List<clsFolderList>();
                                        try
                                        {
                                            this.TraverseFolder(_InputPST);
                                            fldrLst = FolderList;
                                            FolderList = new List<clsFolderList>();
                                            
                                            // A saved entry whose path does not appear in the
                                            // traversal gets an empty FolderInfo from FindFolder.
                                            FolderList = sourceFile.Folder;
                                            foreach (clsFolderList clss in FolderList)
                                            {
                                                try
                                                {
                                                    clss.folderInfo = FindFolder(fldrLst, clss.folderPath);
                                                }
                                                catch
                                                {

                                                }
                                                
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }
                                    else
                                    {
                                        FolderList = sourceFile.Folder;
                                    }
                                }
                                Boolean blnSkipFolder;
                                // Per folder: unselected folders only get a database update;
                                // selected folders are skipped when empty and skipempty is set,
                                // and otherwise copied message by message.
                                foreach (clsFolderList clss in FolderList)
                                {
                                    if (_CancelRequested)
                                    {
                                        break;
                                    }
                                    if (clss.folderFilter) {
                                        if (string.IsNullOrEmpty(jobStatus))
                                        {
                                            SavingTaskLog taskLog = new SavingTaskLog();
                                            taskLog.FilePath = UploadPath;
                                            try
                                            {
                                                blnSkipFolder = false;
                                                // With skipempty set, a folder whose itemCount is 0
                                                // gets a database update and is not copied. The
                                                // count is the one stored when the folder list was
                                                // built, not a fresh count.
                                                if (sourceFile.skipempty && clss.itemCount == 0) {
                                                    try
                                                    {
                                                        SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                        _SetCommandText(cmd, ResourceTable.ResolveString(14358), JOBNAME, ResourceTable.ResolveString(13324), sourceFile.FilePath, ResourceTable.ResolveString(14510), clss.folderPath, ResourceTable.ResolveString(810));
                                                        cmd.ExecuteNonQuery();
                                                    }
                                                    catch
                                                    {

                                                    }
                                                    blnSkipFolder = true;
                                                }
                                                if (!blnSkipFolder)
                                                {
                                                    // The PST folder is fetched again by EntryId from
                                                    // the file opened for this pass, so a saved entry
                                                    // works only while its folderInfo belongs to this
                                                    // file.
                                                    FolderInfo pstFolder = this._InputPST.GetFolderById(clss.folderInfo.EntryId);
                                                    // The rewritten PST path is both the IMAP target
                                                    // name and the key of the task-log row.
                                                    string strFolderNameInImap = clss.folderPath;
                                                    if (!string.IsNullOrEmpty(strFolderNameInImap))
                                                    {
                                                        try
                                                        {
                                                            // A task-log row is inserted once per job, file and
                                                            // folder. On a rerun the existing row is reused by
                                                            // the updates that follow.
                                                            object[] taskLogQuery = { ResourceTable.ResolveString(3620), JOBNAME, ResourceTable.ResolveString(14554), sourceFile.FilePath, ResourceTable.ResolveString(14510), strFolderNameInImap, ResourceTable.ResolveString(810) };
                                                            if (this._GetRowCount(sqlite_conn, taskLogQuery) == 0)
                                                            {
                                                                SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                                _SetCommandText(cmd, ResourceTable.ResolveString(14592), JOBNAME, ResourceTable.ResolveString(13276), sourceFile.FilePath, ResourceTable.ResolveString(13276), strFolderNameInImap, ResourceTable.ResolveString(14766), MailBoxName, ResourceTable.ResolveString(13316));
                                                                cmd.ExecuteNonQuery();
                                                            }
                                                        }
                                                        catch (Exception)
                                                        {

                                                        }
                                                        // Selecting and subscribing must happen before any
                                                        // append, because _AppendMessageToImap writes to the
                                                        // client's current folder. A null result from
                                                        // __ReturnFolderInfo fails on .Name and is caught
                                                        // here, so both a failed lookup and a failed
                                                        // selection leave _MailFolderInfo null.
                                                        this._MailFolderInfo = __ReturnFolderInfo(strFolderNameInImap, pstFolder.ContainerClass);
                                                        try
                                                        {
                                                            this.exservices.SelectFolder(_MailFolderInfo.Name);
                                                            this.exservices.SubscribeFolder(exservices.CurrentFolder.Name);
                                                        }
                                                        catch (Exception)
                                                        {
                                                            this._MailFolderInfo = null;
                                                        }
                                                        if (!string.IsNullOrEmpty(this.jobStatus))
                                                        {
                                                            sourceFile.Status = jobStatus;
                                                        }                                                                                                                                 
                                                        if (_MailFolderInfo != null)
                                                        {
                                                            // The log entry joins the list view and its status
                                                            // is written once the folder is ready. If a cancel
                                                            // is seen inside the delegate, the entry is left out
                                                            // of the list.
                                                            taskLog.FolderPath = strFolderNameInImap;
                                                            try
                                                            {
                                                                if (lblProgress.InvokeRequired)
                                                                {
                                                                    this.lblProgress.Invoke((MethodInvoker)delegate
                                                                    {
                                                                        if (_CancelRequested) { return; }
                                                                        this.lblProgress.Text = ResourceTable.ResolveString(14800);
                                                                        taskLog.Status = ResourceTable.ResolveString(14834);
                                                                        barProgress.Style = ProgressBarStyle.Continuous;
                                                                        listProgress.AddObject(taskLog);
                                                                        listProgress.SelectedObject = (taskLog);
                                                                        listProgress.Items[listProgress.Items.Count - 1].EnsureVisible();
                                                                        try
                                                                        {
                                                                            SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                                            _SetCommandText(cmd, ResourceTable.ResolveString(14852), taskLog.Status, ResourceTable.ResolveString(13772), JOBNAME, ResourceTable.ResolveString(14554), sourceFile.FilePath, ResourceTable.ResolveString(14510), strFolderNameInImap, ResourceTable.ResolveString(810));
                                                                            cmd.ExecuteNonQuery();
                                                                        }
                                                                        catch (Exception)
                                                                        {

                                                                        }
                                                                    });
                                                                }
                                                                else
                                                                {
                                                                    // Here break leaves the folder loop, since the
                                                                    // message loop has not started yet.
                                                                    if (_CancelRequested)
                                                                    {
                                                                        break;
                                                                    }
                                                                    lblProgress.Text = ResourceTable.ResolveString(14800);
                                                                    taskLog.Status = ResourceTable.ResolveString(14834);                                                                        
                                                                    this.barProgress.Style = ProgressBarStyle.Continuous;
                                                                    listProgress.AddObject(taskLog);
                                                                    listProgress.SelectedObject = (taskLog);
                                                                    listProgress.Items[listProgress.Items.Count - 1].EnsureVisible();
                                                                    try
                                                                    {
                                                                        SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                                        _SetCommandText(cmd, ResourceTable.ResolveString(14852), taskLog.Status, ResourceTable.ResolveString(13772), JOBNAME, ResourceTable.ResolveString(14554), sourceFile.FilePath, ResourceTable.ResolveString(14510), strFolderNameInImap, ResourceTable.ResolveString(810));
                                                                        cmd.ExecuteNonQuery();
                                                                    }
                                                                    catch (Exception)
                                                                    {

                                                                    }
                                                                }
                                                                // The progress maximum is the message count plus
                                                                // one, and Value runs from 1 up to the count, so it
                                                                // stays in range. For example, with 5 messages
                                                                // Maximum is 6 and Value ends at 5; an empty folder
                                                                // still gets Maximum 1.
                                                                MessageInfoCollection msgInfoColls = pstFolder.GetContents();
                                                                if (barProgress.InvokeRequired)
                                                                {
                                                                    this.barProgress.Invoke((MethodInvoker)delegate
                                                                    {
                                                                        if (_CancelRequested) { return; }
                                                                        this.barProgress.Style = ProgressBarStyle.Continuous;
                                                                        barProgress.Maximum = msgInfoColls.Count + 1;
                                                                        this.lblProgress.Text = ResourceTable.ResolveString(14800);
                                                                        try
                                                                        {
                                                                            SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                                            _SetCommandText(cmd, ResourceTable.ResolveString(14910), msgInfoColls.Count.ToString(), ResourceTable.ResolveString(14976), JOBNAME, ResourceTable.ResolveString(14554), sourceFile.FilePath, ResourceTable.ResolveString(14510), strFolderNameInImap, ResourceTable.ResolveString(810));
                                                                            cmd.ExecuteNonQuery();
                                                                        }
                                                                        catch (Exception)
                                                                        {

                                                                        }
                                                                    });
                                                                }
                                                                else
                                                                {
                                                                    this.barProgress.Style = ProgressBarStyle.Continuous;
                                                                    barProgress.Maximum = msgInfoColls.Count + 1;
                                                                    this.lblProgress.Text = ResourceTable.ResolveString(14800);
                                                                    try
                                                                    {
                                                                        SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                                        _SetCommandText(cmd, ResourceTable.ResolveString(14910), msgInfoColls.Count.ToString(), ResourceTable.ResolveString(14976), JOBNAME, ResourceTable.ResolveString(14554), sourceFile.FilePath, ResourceTable.ResolveString(14510), strFolderNameInImap, ResourceTable.ResolveString(810));
                                                                        cmd.ExecuteNonQuery();
                                                                    }
                                                                    catch (Exception)
                                                                    {

                                                                    }
                                                                }
                                                                // TotalCount shows all messages in the folder, even
                                                                // when the 30-message cap or the date filter means
                                                                // fewer are tried.
                                                                taskLog.TotalCount = msgInfoColls.Count.ToString();
                                                                taskLog.Status = ResourceTable.ResolveString(15016);

                                                                if (msgInfoColls.Count > 0)
                                                                {
                                                                    int iMsgCounter = 0;
                                                                    int iSavedCount = 0;
                                                                    // iMsgCounter counts every message reached,
                                                                    // including skipped ones; iSavedCount counts only
                                                                    // successful appends.
                                                                    foreach (MessageInfo item in msgInfoColls)
                                                                    {
                                                                        // The counter moves before the checks, so under the
                                                                        // cap the 31st message raises it to 31 and breaks.
                                                                        // At most 30 messages per folder are tried.
                                                                        iMsgCounter++;
                                                                        if (this._CancelRequested)
                                                                        {
                                                                            break;
                                                                        }
                                                                        if (SoftwareAs != ResourceTable.ResolveString(1100))
                                                                        {
                                                                            if (iMsgCounter > 30)
                                                                            {
                                                                                break;
                                                                            }
                                                                        }
                                                                        try
                                                                        {
                                                                            Boolean blnSkipMessage = false;
                                                                            // ExtractMessage loads the full message from the
                                                                            // current PST. A failure here or later in this
                                                                            // iteration is caught below, and the loop continues
                                                                            // with the next message.
                                                                            MapiMessage nmessage = _InputPST.ExtractMessage(item);
                                                                            // With datefilter on, messages delivered outside the
                                                                            // inclusive start and end dates are not copied but
                                                                            // still advance the progress.
                                                                            if (sourceFile.datefilter)
                                                                            {
                                                                                if (!CheckInRange(nmessage.DeliveryTime, sourceFile.clsDateFiler.startdate, sourceFile.clsDateFiler.enddate))
                                                                                {
                                                                                    blnSkipMessage = true;
                                                                                }
                                                                            }
                                                                            // A message whose lowercased class contains the
                                                                            // 15038 text is never appended.
                                                                            if (!blnSkipMessage && !nmessage.MessageClass.ToLower().Contains(ResourceTable.ResolveString(15038)))
                                                                            {                                                                                   
                                                                                if (__ProcessMessageItem(nmessage.MessageClass, nmessage))
                                                                                {
                                                                                    iSavedCount++;
                                                                                }
                                                                            }                                                                                
                                                                            // The closure reads iMsgCounter, iSavedCount and
                                                                            // nmessage; because Invoke waits for the delegate,
                                                                            // it sees this message's values rather than later
                                                                            // ones. The saved count is written to the task-log
                                                                            // row after each message, so an interrupted run
                                                                            // leaves the last count in the database.
                                                                            if (barProgress.InvokeRequired)
                                                                            {
                                                                                this.barProgress.Invoke((MethodInvoker)delegate
                                                                                {
                                                                                    try
                                                                                    {
                                                                                        this.barProgress.Value = iMsgCounter;
                                                                                        taskLog.SavedCount = iSavedCount.ToString();
                                                                                        listProgress.RefreshObject(taskLog);
                                                                                        if (nmessage.Subject != null)
                                                                                        {
                                                                                            // The progress text is the message number, the 554
                                                                                            // text, the folder total, then the subject between
                                                                                            // two resource texts. A null subject leaves the
                                                                                            // previous text in place.
                                                                                            this.lblProgress.Text = ResourceTable.ResolveString(15058) + iMsgCounter + ResourceTable.ResolveString(554) + msgInfoColls.Count + ResourceTable.ResolveString(15092) + nmessage.Subject + ResourceTable.ResolveString(15104);
                                                                                        }
                                                                                        try
                                                                                        {
                                                                                            SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                                                            _SetCommandText(cmd, ResourceTable.ResolveString(15112), iSavedCount.ToString(), ResourceTable.ResolveString(14976), JOBNAME, ResourceTable.ResolveString(14554), sourceFile.FilePath, ResourceTable.ResolveString(14510), strFolderNameInImap, ResourceTable.ResolveString(810));
                                                                                            cmd.ExecuteNonQuery();
                                                                                        }
                                                                                        catch (Exception)
                                                                                        {

                                                                                        }
                                                                                    }
                                                                                    catch (Exception)
                                                                                    {
                                                                                    }
                                                                                });
                                                                            }
                                                                            else
                                                                            {                                                                                    
                                                                                try
                                                                                {
                                                                                    taskLog.SavedCount = iSavedCount.ToString();
                                                                                    listProgress.RefreshObject(taskLog);
                                                                                    if (nmessage.Subject != null)
                                                                                    {
                                                                                        this.lblProgress.Text = ResourceTable.ResolveString(15058) + iMsgCounter + ResourceTable.ResolveString(554) + msgInfoColls.Count + ResourceTable.ResolveString(15092) + nmessage.Subject + ResourceTable.ResolveString(15104);
                                                                                    }
                                                                                    SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                                                    _SetCommandText(cmd, ResourceTable.ResolveString(15112), iSavedCount.ToString(), ResourceTable.ResolveString(14976), JOBNAME, ResourceTable.ResolveString(14554), sourceFile.FilePath, ResourceTable.ResolveString(14510), strFolderNameInImap, ResourceTable.ResolveString(810));
                                                                                    cmd.ExecuteNonQuery();
                                                                                }
                                                                                catch (Exception)
                                                                                {

                                                                                }
                                                                            }
                                                                        }
                                                                        catch
                                                                        {
                                                                        }
                                                                    }
                                                                    // After the loop ends, whether normally, by cancel
                                                                    // or by the cap, the entry gets the 15178 status in
                                                                    // memory and two closing statements run for its
                                                                    // task-log and folder rows.
                                                                    taskLog.Status = ResourceTable.ResolveString(15178);
                                                                    try
                                                                    {
                                                                        SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                                        _SetCommandText(cmd, ResourceTable.ResolveString(15196), JOBNAME, ResourceTable.ResolveString(14554), sourceFile.FilePath, ResourceTable.ResolveString(14510), strFolderNameInImap, ResourceTable.ResolveString(810));
                                                                        cmd.ExecuteNonQuery();
                                                                    }
                                                                    catch
                                                                    {

                                                                    }
                                                                    try
                                                                    {
                                                                        SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                                        _SetCommandText(cmd, ResourceTable.ResolveString(15302), JOBNAME, ResourceTable.ResolveString(13324), sourceFile.FilePath, ResourceTable.ResolveString(14510), clss.folderPath, ResourceTable.ResolveString(810));
                                                                        cmd.ExecuteNonQuery();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // An empty folder skips the loop but gets the same
                                                                    // closing status and statements, with the saved
                                                                    // count set to the 1024 text.
                                                                    taskLog.TotalCount = msgInfoColls.Count.ToString();
                                                                    taskLog.SavedCount = ResourceTable.ResolveString(1024);
                                                                    taskLog.Status = ResourceTable.ResolveString(15178);
                                                                    try
                                                                    {
                                                                        SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                                        _SetCommandText(cmd, ResourceTable.ResolveString(15196), JOBNAME, ResourceTable.ResolveString(14554), sourceFile.FilePath, ResourceTable.ResolveString(14510), strFolderNameInImap, ResourceTable.ResolveString(810));
                                                                        cmd.ExecuteNonQuery();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                    try
                                                                    {
                                                                        SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                                        _SetCommandText(cmd, ResourceTable.ResolveString(15302), JOBNAME, ResourceTable.ResolveString(13324), sourceFile.FilePath, ResourceTable.ResolveString(14510), clss.folderPath, ResourceTable.ResolveString(810));
                                                                        cmd.ExecuteNonQuery();
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }
                                                                // The bar returns to marquee style between folders,
                                                                // and the entry joins taskLogs only here, after its
                                                                // folder is done. A folder that throws before this
                                                                // point leaves no entry in taskLogs, though it may
                                                                // already show in the list view.
                                                                if (lblProgress.InvokeRequired)
                                                                {
                                                                    this.lblProgress.Invoke((MethodInvoker)delegate
                                                                    {
                                                                        this.lblProgress.Text = ResourceTable.ResolveString(14800);
                                                                        this.barProgress.Style = ProgressBarStyle.Marquee;
                                                                        taskLogs.Add(taskLog);
                                                                        listProgress.RefreshObject(taskLog);
                                                                    });
                                                                }
                                                                else
                                                                {
                                                                    this.lblProgress.Text = ResourceTable.ResolveString(14800);
                                                                    this.barProgress.Style = ProgressBarStyle.Marquee;
                                                                    taskLogs.Add(taskLog);
                                                                    listProgress.RefreshObject(taskLog);
                                                                }
                                                                
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Reached when no IMAP folder could be selected;
                                                            // this database statement is the only record of the
                                                            // folder.
                                                            try
                                                            {
                                                                SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                                                _SetCommandText(cmd, ResourceTable.ResolveString(15418), JOBNAME, ResourceTable.ResolveString(14554), sourceFile.FilePath, ResourceTable.ResolveString(14510), strFolderNameInImap, ResourceTable.ResolveString(810));
                                                                cmd.ExecuteNonQuery();
                                                            }
                                                            catch (Exception)
                                                            {

                                                            } 
                                                        }
                                                    }
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Folders with folderFilter false are not copied; this
                                        // statement is the only work done for them.
                                        try
                                        {
                                            SQLiteCommand cmd = sqlite_conn.CreateCommand();
                                            _SetCommandText(cmd, ResourceTable.ResolveString(15554), JOBNAME, ResourceTable.ResolveString(13324), sourceFile.FilePath, ResourceTable.ResolveString(14510), clss.folderPath, ResourceTable.ResolveString(810));
                                            cmd.ExecuteNonQuery();
                                        }
                                        catch
                                        {

                                        }
                                    }
                                     
                                }
                                // Reached when the folder loop ends normally or by cancel. An
                                // exception jumps to the outer catch, and the source keeps its
                                // earlier TaskLog.
                                sourceFile.TaskLog = taskLogs;
                            }
                            finally
                            {
                                // Runs after each source, including a cancel break, so the PST
                                // file is released before the next one is opened.
                                if (this._InputPST != null)
                                {
                                    this._InputPST.Dispose();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure while opening or walking the file becomes the source's
                            // error text instead of stopping the job.
                            this.jobStatus = ex.Message;
                        }
                    }
                    else
                    {
                        this.jobStatus = ResourceTable.ResolveString(32100);
                    }
                    // Failure path: the error text becomes the source's status, the label text and
                    // its database value, and the loop moves on to the next source.
                    if (!string.IsNullOrEmpty(jobStatus)){
                        sourceFile.Status = jobStatus;
                        if (barProgress.InvokeRequired)
                        {
                            this.barProgress.Invoke((MethodInvoker)delegate
                            {
                                this.lblProgress.Text = jobStatus;
                            });
                        }
                        else
                        {
                            this.lblProgress.Text = jobStatus;
                        }
                        try
                        {
                            SQLiteCommand cmd = sqlite_conn.CreateCommand();
                            _SetCommandText(cmd, ResourceTable.ResolveString(14290), jobStatus, ResourceTable.ResolveString(13772), JOBNAME, ResourceTable.ResolveString(13324), sourceFile.FilePath, ResourceTable.ResolveString(810));
                            cmd.ExecuteNonQuery();
                        }
                        catch(Exception)
                        {

                        }                            
                        continue;
                    }
                    else
                    {
                        // Success path: a cancelled source gets the 15678 status, and a finished
                        // one gets the 1054 status that the check at the top of this loop passes
                        // over.
                        if (_CancelRequested)
                        {
                            sourceFile.Status = ResourceTable.ResolveString(15678);
                        }
                        else
                        {
                            sourceFile.Status = ResourceTable.ResolveString(1054);
                        }
                        try
                        {
                            SQLiteCommand cmd = sqlite_conn.CreateCommand();
                            _SetCommandText(cmd, ResourceTable.ResolveString(15692), JOBNAME, ResourceTable.ResolveString(13324), sourceFile.FilePath, ResourceTable.ResolveString(810));
                            cmd.ExecuteNonQuery();
                        }
                        catch(Exception)
                        {

                        }
                    }
                }
            }
            // The job's finishing timestamp is written even when the run was cancelled or every
            // source failed.
            try
            {
                SQLiteCommand cmd = sqlite_conn.CreateCommand();
                _SetCommandText(cmd, ResourceTable.ResolveString(15812), DateTime.Now.ToString(), ResourceTable.ResolveString(13772), JOBNAME, ResourceTable.ResolveString(810));
                cmd.ExecuteNonQuery();
            }
            catch(Exception)
            {

            }
            // Final UI reset. The completion text is shown only when the last recorded error text
            // is empty.
            if (this.barProgress.InvokeRequired)
            {
                this.barProgress.Invoke((MethodInvoker)delegate
                {
                    this.barProgress.Value = (0);
                    this.btnCancel.Enabled = (true);
                    this.btnCancel.Text = ResourceTable.ResolveString(7056);
                    this.barProgress.Style = ProgressBarStyle.Blocks;
                    if (string.IsNullOrEmpty(jobStatus))
                    {
                        this.lblProgress.Text = ResourceTable.ResolveString(1134);
                    }
                    // The report is built only in the Invoke branch, so its file and database work
                    // runs on the UI thread; the direct branch instead clears and disables the
                    // list.
                    CreateJobReport(JOBNAME);
                });
            }
            else
            {
                this.barProgress.Value = (0);
                this.btnCancel.Enabled = (true);
                this.btnCancel.Text = ResourceTable.ResolveString(7056);
                this.barProgress.Style = ProgressBarStyle.Blocks;
                this.listProgress.ClearObjects();
                this.listProgress.Enabled = (false);
                if (string.IsNullOrEmpty(jobStatus))
                {
                    this.lblProgress.Text = ResourceTable.ResolveString(1134);
                }
            }
            // After a cancel the worker closes the form itself, since the Cancel button left the
            // form open while _IsRunning was true. _IsRunning is cleared only after this.
            if (this._CancelRequested)
            {
                this.Invoke((MethodInvoker)this.Close);
            }
            this._IsRunning = false;
        }


        /// <summary>
        /// Writes an HTML summary of the job to a file at the root of the drive holding the
        /// application, then opens it with the shell. It reads five tables back with the same
        /// leading statement texts that ImportPST uses for its existence checks, each limited to
        /// JOBNAME, and emits one HTML table per result with header cells from fixed column names.
        /// Query and file errors are not caught here and reach the caller; only deleting the old
        /// file and opening the new one ignore failures.
        /// </summary>
        private void CreateJobReport(string JOBNAME)
        {
            FileStream fs = null;
            var root = Path.GetPathRoot(Application.StartupPath);
            // The path is the drive root, the 804 text, the job name and the 1196 text.
            var filelocation = root + ResourceTable.ResolveString(804) + JOBNAME + ResourceTable.ResolveString(1196);
            try
            {
                // An older report for the same job is removed first, because FileMode.OpenOrCreate
                // does not truncate and would otherwise keep the trailing bytes of a longer old
                // file.
                if (File.Exists(filelocation))
                {
                    File.Delete(filelocation);
                }
            }
            catch
            {

            }

            fs = new FileStream(filelocation, FileMode.OpenOrCreate);
            // The writer uses a 512-byte buffer and owns fs, closing it when the writer is closed
            // or disposed.
            using (StreamWriter file = new StreamWriter(fs, Encoding.UTF8, 512))
            {
                StringBuilder html = new StringBuilder();
                // tab is prepended one to three times to indent the generated markup; it only
                // affects the layout of the file.
                string tab = ResourceTable.ResolveString(1210);
                string HTML = "";
                html.AppendLine(ResourceTable.ResolveString(1216));
                html.AppendLine(tab + ResourceTable.ResolveString(1232));
                html.AppendLine(tab + ResourceTable.ResolveString(1248));
                html.AppendLine(tab + ResourceTable.ResolveString(1452));
                html.AppendLine(tab + ResourceTable.ResolveString(1688));
                html.AppendLine(tab + ResourceTable.ResolveString(1868));
                html.AppendLine(tab + ResourceTable.ResolveString(2054));
                html.AppendLine(tab + ResourceTable.ResolveString(2072));
                html.AppendLine(tab + ResourceTable.ResolveString(2088) + JOBNAME + ResourceTable.ResolveString(2152));
                html.AppendLine(tab + tab + ResourceTable.ResolveString(2166));
                html.Append(tab + tab + tab + ResourceTable.ResolveString(2388));
                html.Append(tab + tab + tab + ResourceTable.ResolveString(2406));

                // Header cells use the 2544 format and data cells the 2752 or 3272 format. Each
                // row opens with the 2406 text and closes with the 2648 text.
                foreach (string str in (new string[] { ResourceTable.ResolveString(2418), ResourceTable.ResolveString(2436), ResourceTable.ResolveString(2454), ResourceTable.ResolveString(2492), ResourceTable.ResolveString(2514) }))
                {
                    html.AppendFormat(ResourceTable.ResolveString(2544), str);
                }
                html.AppendLine(ResourceTable.ResolveString(2648));
                html.AppendLine(ResourceTable.ResolveString(2662));

                // First table: job rows, read with the same leading statement text as the job
                // existence check in ImportPST, limited to this job name.
                DataTable dt = new DataTable();
                using (SQLiteCommand cmd = sqlite_conn.CreateCommand())
                {
                    _SetCommandText(cmd, ResourceTable.ResolveString(2682), JOBNAME, ResourceTable.ResolveString(810));
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        dt.Load(reader);
                        foreach (DataRow row in dt.Rows)
                        {
                            // Looking up a column by name throws if that column is missing from
                            // the result.
                            String[] rowval = new string[] { row[ResourceTable.ResolveString(2418)].ToString(), row[ResourceTable.ResolveString(2436)].ToString(), row[ResourceTable.ResolveString(2454)].ToString(), row[ResourceTable.ResolveString(2492)].ToString(), row[ResourceTable.ResolveString(2514)].ToString() };
                            html.AppendLine(ResourceTable.ResolveString(2406));
                            foreach (string hRow in (rowval))
                            {
                                html.AppendFormat(ResourceTable.ResolveString(2752), hRow);
                            }
                            html.AppendLine(ResourceTable.ResolveString(2648));
                        }
                        html.AppendLine(tab + tab + ResourceTable.ResolveString(2780));
                        html.AppendLine(tab + ResourceTable.ResolveString(2800));

                        html.AppendLine(tab + tab + ResourceTable.ResolveString(2858));
                        html.Append(tab + tab + tab + ResourceTable.ResolveString(2388));
                        html.Append(tab + tab + tab + ResourceTable.ResolveString(2406));

                        foreach (string str2 in (new string[] { ResourceTable.ResolveString(2418), ResourceTable.ResolveString(3124), ResourceTable.ResolveString(3142), ResourceTable.ResolveString(3168) }))
                        {
                            html.AppendFormat(ResourceTable.ResolveString(2544), str2);
                        }
                        html.AppendLine(ResourceTable.ResolveString(2648));
                        html.AppendLine(ResourceTable.ResolveString(2662));

                        // Each later query runs inside the using blocks of the earlier ones, so
                        // earlier readers stay open while later queries run on the same
                        // connection.
                        dt = new DataTable();
                        // Second table: source rows, read with the source existence statement
                        // text.
                        using (SQLiteCommand cmd2 = sqlite_conn.CreateCommand())
                        {
                            _SetCommandText(cmd2, ResourceTable.ResolveString(3184), JOBNAME, ResourceTable.ResolveString(810));
                            using (SQLiteDataReader reader2 = cmd2.ExecuteReader())
                            {
                                dt.Load(reader2);
                                foreach (DataRow row in dt.Rows)
                                {
                                    String[] rowval = new string[] { row[ResourceTable.ResolveString(2418)].ToString(), row[ResourceTable.ResolveString(3124)].ToString(), row[ResourceTable.ResolveString(3142)].ToString(), row[ResourceTable.ResolveString(3168)].ToString() };
                                    html.AppendLine(ResourceTable.ResolveString(2406));
                                    foreach (string hRow in (rowval))
                                    {
                                        html.AppendFormat(ResourceTable.ResolveString(3272), hRow);
                                    }
                                    html.AppendLine(ResourceTable.ResolveString(2648));
                                }
                                html.AppendLine(tab + tab + ResourceTable.ResolveString(2780));
                                html.AppendLine(tab + ResourceTable.ResolveString(3302));

                                html.AppendLine(tab + tab + ResourceTable.ResolveString(2858));
                                html.Append(tab + tab + tab + ResourceTable.ResolveString(2388));
                                html.Append(tab + tab + tab + ResourceTable.ResolveString(2406));

                                foreach (string str3 in (new string[] { ResourceTable.ResolveString(2418), ResourceTable.ResolveString(3124), ResourceTable.ResolveString(3374), ResourceTable.ResolveString(3398), ResourceTable.ResolveString(3168) }))
                                {
                                    html.AppendFormat(ResourceTable.ResolveString(2544), str3);
                                }
                                html.AppendLine(ResourceTable.ResolveString(2648));
                                html.AppendLine(ResourceTable.ResolveString(2662));

                                dt = new DataTable();
                                // Third table: folder rows, read with the folder existence
                                // statement text.
                                using (SQLiteCommand cmd3 = sqlite_conn.CreateCommand())
                                {
                                    _SetCommandText(cmd3, ResourceTable.ResolveString(3420), JOBNAME, ResourceTable.ResolveString(810));
                                    using (SQLiteDataReader reader3 = cmd3.ExecuteReader())
                                    {
                                        dt.Load(reader3);
                                        foreach (DataRow row in dt.Rows)
                                        {
                                            String[] rowval = (new string[] { row[ResourceTable.ResolveString(2418)].ToString(), row[ResourceTable.ResolveString(3124)].ToString(), row[ResourceTable.ResolveString(3374)].ToString(), row[ResourceTable.ResolveString(3398)].ToString(), row[ResourceTable.ResolveString(3168)].ToString() });
                                            html.AppendLine(ResourceTable.ResolveString(2406));
                                            foreach (string hRow in (rowval))
                                            {
                                                html.AppendFormat(ResourceTable.ResolveString(3272), hRow);
                                            }
                                            html.AppendLine(ResourceTable.ResolveString(2648));
                                        }
                                        html.AppendLine(tab + tab + ResourceTable.ResolveString(2780));
                                        html.AppendLine(tab + ResourceTable.ResolveString(3504));

                                        html.AppendLine(tab + tab + ResourceTable.ResolveString(2858));
                                        html.Append(tab + tab + tab + ResourceTable.ResolveString(2388));
                                        html.Append(tab + tab + tab + ResourceTable.ResolveString(2406));

                                        // The first part of the page is written and flushed here,
                                        // and the builder is restarted, so the remaining tables go
                                        // out as a second chunk.
                                        HTML = html.ToString();
                                        file.WriteLine(HTML);
                                        file.Flush();

                                        html = new StringBuilder();

                                        foreach (string str4 in (new string[] { ResourceTable.ResolveString(2418), ResourceTable.ResolveString(3554), ResourceTable.ResolveString(3374), ResourceTable.ResolveString(3142), ResourceTable.ResolveString(3572), ResourceTable.ResolveString(3596), ResourceTable.ResolveString(3168) }))
                                        {
                                            html.AppendFormat(ResourceTable.ResolveString(2544), str4);
                                        }
                                        html.AppendLine(ResourceTable.ResolveString(2648));
                                        html.AppendLine(ResourceTable.ResolveString(2662));

                                        // Fourth table: task-log rows with seven columns. Two of
                                        // its column names are the same texts the list view uses
                                        // as aspect names for its count columns.
                                        dt = new DataTable();
                                        using (SQLiteCommand cmd4 = sqlite_conn.CreateCommand())
                                        {
                                            _SetCommandText(cmd4, ResourceTable.ResolveString(3620), JOBNAME, ResourceTable.ResolveString(810));
                                            using (SQLiteDataReader reader4 = cmd4.ExecuteReader())
                                            {
                                                dt.Load(reader4);
                                                foreach (DataRow row in dt.Rows)
                                                {
                                                    String[] rowval = (new string[] { row[ResourceTable.ResolveString(2418)].ToString(), row[ResourceTable.ResolveString(3554)].ToString(), row[ResourceTable.ResolveString(3374)].ToString(), row[ResourceTable.ResolveString(3142)].ToString(), row[ResourceTable.ResolveString(3572)].ToString(), row[ResourceTable.ResolveString(3596)].ToString(), row[ResourceTable.ResolveString(3168)].ToString() });
                                                    html.AppendLine(ResourceTable.ResolveString(2406));
                                                    foreach (string hRow in (rowval))
                                                    {
                                                        html.AppendFormat(ResourceTable.ResolveString(3272), hRow);
                                                    }
                                                    html.AppendLine(ResourceTable.ResolveString(2648));
                                                }
                                                html.AppendLine(tab + tab + ResourceTable.ResolveString(2780));
                                                html.AppendLine(tab + ResourceTable.ResolveString(3698));
                                                html.AppendLine(tab + tab + ResourceTable.ResolveString(2858));
                                                html.Append(tab + tab + tab + ResourceTable.ResolveString(2388));
                                                html.Append(tab + tab + tab + ResourceTable.ResolveString(2406));

                                                foreach (string str6 in (new string[] { ResourceTable.ResolveString(2418), ResourceTable.ResolveString(3782) }))
                                                {
                                                    html.AppendFormat(ResourceTable.ResolveString(2544), str6);
                                                }
                                                html.AppendLine(ResourceTable.ResolveString(2648));
                                                html.AppendLine(ResourceTable.ResolveString(2662));

                                                // Fifth table: the mailbox names recorded in the
                                                // first pass.
                                                dt = new DataTable();
                                                using (SQLiteCommand cmd5 = sqlite_conn.CreateCommand())
                                                {
                                                    _SetCommandText(cmd5, ResourceTable.ResolveString(3800), JOBNAME, ResourceTable.ResolveString(810));
                                                    using (SQLiteDataReader reader5 = cmd5.ExecuteReader())
                                                    {
                                                        dt.Load(reader5);
                                                        foreach (DataRow row in dt.Rows)
                                                        {
                                                            String[] v = new string[] { row[ResourceTable.ResolveString(2418)].ToString(), row[ResourceTable.ResolveString(3782)].ToString() };
                                                            html.AppendLine(ResourceTable.ResolveString(2406));
                                                            foreach (string hRow in (v))
                                                            {
                                                                html.AppendFormat(ResourceTable.ResolveString(3272), hRow);
                                                            }
                                                            html.AppendLine(ResourceTable.ResolveString(2648));
                                                        }
                                                        html.AppendLine(tab + tab + ResourceTable.ResolveString(2780));
                                                        html.AppendLine(tab + ResourceTable.ResolveString(3898));
                                                        html.AppendLine(ResourceTable.ResolveString(3916));
                                                        HTML = html.ToString();
                                                        file.WriteLine(HTML);
                                                        file.Flush();
                                                        // Closing before Process.Start lets the viewer open
                                                        // a complete file; failures to open it are ignored.
                                                        file.Close();
                                                        try { Process.Start(filelocation); } catch { }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // fs was already closed through the writer, so this call only repeats that close.
            fs.Close();
        }

        /// <summary>
        /// Raises the cancel flag for the worker. While the worker runs, the form stays open and
        /// the worker closes it once its loops stop; otherwise the click closes the form at once.
        /// After a job ends, the button stays enabled with new text, so this same handler then
        /// closes the form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this._CancelRequested = true;
            if (_IsRunning)
            {
                return;
            }
            this.Close();
        }

        #region [Windows Form Designer generated code]
        /// <summary>
        /// Designer disposal: releases the components container when disposing explicitly, then
        /// lets the base form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: builds the list view and its four columns, the labels, the progress bar
        /// and the Cancel button, and hooks Cancel's Click and the form's Load. The AspectName
        /// texts name the properties each column reads from the objects ImportPST adds. VirtualMode
        /// lets the FastObjectListView build only the rows it displays.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportProgress));
            listProgress = new FastObjectListView();
            colSourceFilePath = new OLVColumn();
            colCountTotal = new OLVColumn();
            colCountSaved = new OLVColumn();
            colStatus = new OLVColumn();
            lblProgress = new Label();
            lblItemsStatus = new Label();
            btnCancel = new Button();
            barProgress = new ProgressBar();
            lblSaveCount = new Label();
            ((ISupportInitialize)listProgress).BeginInit();
            this.SuspendLayout();

            listProgress.AllColumns.Add(colSourceFilePath);
            listProgress.AllColumns.Add(colCountTotal);
            listProgress.AllColumns.Add(colCountSaved);
            listProgress.AllColumns.Add(colStatus);
            listProgress.AllowColumnReorder = true;
            listProgress.AllowDrop = true;
            listProgress.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            listProgress.BorderStyle = BorderStyle.FixedSingle;
            listProgress.CellEditUseWholeCell = false;
            listProgress.Columns.AddRange(new ColumnHeader[] { colSourceFilePath, colCountTotal, colCountSaved, colStatus });
            listProgress.Cursor = Cursors.Default;
            listProgress.FullRowSelect = true;
            listProgress.GridLines = true;
            listProgress.HeaderUsesThemes = true;
            listProgress.HeaderWordWrap = true;
            listProgress.HideSelection = false;
            listProgress.HighlightBackgroundColor = Color.Empty;
            listProgress.HighlightForegroundColor = Color.Empty;
            listProgress.IncludeColumnHeadersInCopy = true;
            listProgress.Location = new Point(5, 36);
            listProgress.Name = ResourceTable.ResolveString(4236);
            listProgress.RowHeight = 20;
            listProgress.SelectColumnsOnRightClickBehaviour = ObjectListView.ColumnSelectBehaviour.Submenu;
            listProgress.ShowGroups = false;
            listProgress.ShowImagesOnSubItems = true;
            listProgress.Size = new Size(518, 262);
            listProgress.TabIndex = 34;
            listProgress.UseCompatibleStateImageBehavior = false;
            listProgress.UseSubItemCheckBoxes = true;
            listProgress.View = View.Details;
            listProgress.VirtualMode = true;

            colSourceFilePath.AspectName = ResourceTable.ResolveString(4270);
            colSourceFilePath.FillsFreeSpace = true;
            colSourceFilePath.Text = ResourceTable.ResolveString(4294);
            colSourceFilePath.Width = 264;
            
            colCountTotal.AspectName = ResourceTable.ResolveString(3572);
            colCountTotal.Text = ResourceTable.ResolveString(4320);
            colCountTotal.Width = 100;
            
            colCountSaved.AspectName = ResourceTable.ResolveString(3596);
            colCountSaved.Text = ResourceTable.ResolveString(4350);
            colCountSaved.Width = 100;
            
            colStatus.AspectName = ResourceTable.ResolveString(4376);
            colStatus.Text = ResourceTable.ResolveString(4376);
            colStatus.Width = 100;
            
            lblProgress.Anchor = (((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            lblProgress.BorderStyle = BorderStyle.FixedSingle;
            lblProgress.FlatStyle = FlatStyle.Flat;
            lblProgress.ForeColor = SystemColors.Highlight;
            lblProgress.Location = new Point(5, 332);
            lblProgress.Name = ResourceTable.ResolveString(4392);
            lblProgress.Size = new Size(518, 35);
            lblProgress.TabIndex = 31;
            lblProgress.Text = ResourceTable.ResolveString(4412);
            lblProgress.TextAlign = ContentAlignment.MiddleCenter;
            
            lblItemsStatus.AutoSize = true;
            lblItemsStatus.Font = new Font(ResourceTable.ResolveString(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblItemsStatus.Location = new Point(6, 16);
            lblItemsStatus.Name = ResourceTable.ResolveString(4446);
            lblItemsStatus.Size = new Size(182, 17);
            lblItemsStatus.TabIndex = 35;
            lblItemsStatus.Text = ResourceTable.ResolveString(15928);

            btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            btnCancel.BackColor = Color.Transparent;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new Font(ResourceTable.ResolveString(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btnCancel.ForeColor = SystemColors.MenuHighlight;
            btnCancel.Location = new Point(247, 392);
            btnCancel.Name = ResourceTable.ResolveString(4488);
            btnCancel.Size = new Size(78, 26);
            btnCancel.TabIndex = 32;
            btnCancel.Text = ResourceTable.ResolveString(4516);
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new EventHandler(this.btnCancel_Click);
            
            barProgress.Anchor = (((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            barProgress.Location = new Point(5, 375);
            barProgress.Name = ResourceTable.ResolveString(4532);
            barProgress.Size = new Size(518, 11);
            barProgress.TabIndex = 30;
            
            lblSaveCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lblSaveCount.AutoSize = true;
            lblSaveCount.BackColor = System.Drawing.Color.Transparent;
            lblSaveCount.Font = new System.Drawing.Font(ResourceTable.ResolveString(0), 12.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSaveCount.ForeColor = System.Drawing.Color.Black;
            lblSaveCount.Location = new System.Drawing.Point(5, 305);
            lblSaveCount.Name = ResourceTable.ResolveString(4560);
            lblSaveCount.Size = new System.Drawing.Size(161, 20);
            lblSaveCount.TabIndex = 33;
            lblSaveCount.Text = ResourceTable.ResolveString(4578);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(525, 421);
            this.Controls.Add(this.listProgress);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblItemsStatus);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.barProgress);
            this.Controls.Add(this.lblSaveCount);
            this.Icon = ((Icon)(resources.GetObject(ResourceTable.ResolveString(456))));
            this.Name = ResourceTable.ResolveString(15986);
            this.Text = ResourceTable.ResolveString(16018);
            this.Load += new EventHandler(this.ImportProgress_Load);
            ((ISupportInitialize)listProgress).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
   }
}
