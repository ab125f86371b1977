/*
 * Main window of a mail import tool. On load it queues an activation check, installs an embedded
 * library license, opens a SQLite status connection and shows a modal login dialog. That dialog's
 * close callback copies the IMAP client, mailbox names and mailbox trees into this form's fields
 * and sets the connection flag. Source files the user picks are kept in sourceFileListData and, in
 * step, in listViewSourceFile. Each file is mapped to a mailbox by name or through a mapping
 * dialog. The import and backup handlers hand the same shared objects (job name, IMAP client,
 * SQLite connection, file list, mailbox lists, activation text) to separate progress dialogs, and
 * most of them open the login dialog instead while no connection is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Storage.Pst;

namespace SoltaRio
{
    /// <summary>
    /// Holds both the designer-built layout and the session state every handler below reads. Only
    /// the login dialog's close callback sets the connection flag to true, and only
    /// Tsbimapswitch_Click clears it, so any new entry point that needs a server must check
    /// connecting_thread first.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        //string delegate for binding value to target table's control
        private delegate void ControlTextSetter(Control target, string value);

        /// <summary>
        /// Container for components created with it (contextMenuStrip1 and imageList1), so that
        /// Dispose can release them along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.PictureBox pictureBoxBanner;
        private System.Windows.Forms.Panel pnlmigplan;
        private System.Windows.Forms.Label lblfooter;
        private System.Windows.Forms.Panel pnlheader;
        private System.Windows.Forms.Panel pnlfooter;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Panel pnltoolbar;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbLogin;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbimapswitch;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripDropDownButton tsbimport;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportMbox;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportEml;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportMsg;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportPst;
        private System.Windows.Forms.ToolStripMenuItem tsmiImportPstAlt;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbbackup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton tsbhelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbabout;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tsbbuy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tsbactivate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton tsbexit;
        private System.Windows.Forms.Panel pnlline;
        private System.Windows.Forms.Label lblmailboxes;
        private System.Windows.Forms.GroupBox groupBox1;
        private BrightIdeasSoftware.FastObjectListView listViewSourceFile;
        private BrightIdeasSoftware.OLVColumn olvColumn1;
        private BrightIdeasSoftware.OLVColumn olvColumn2;
        private BrightIdeasSoftware.OLVColumn olvColumn3;
        private System.Windows.Forms.Button btnclear;
        private System.Windows.Forms.Button btnremove;
        private System.Windows.Forms.Button btnfolder;
        private System.Windows.Forms.Button btnadd;
        private System.Windows.Forms.Label lblselected;
        private System.Windows.Forms.Label lblmigtype;
        private System.Windows.Forms.Label lblsourcefiles;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem cmsImportMbox;
        private System.Windows.Forms.ToolStripMenuItem cmsImportEml;
        private System.Windows.Forms.ToolStripMenuItem cmsImportMsg;
        private System.Windows.Forms.ToolStripMenuItem cmsImportPst;
        private System.Windows.Forms.ToolStripMenuItem cmsMigratePst;
        private System.Windows.Forms.ToolStripMenuItem cmsBackup;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpContentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;

        /// <summary>
        /// Salt passed with the password into Rfc2898DeriveBytes in DecryptString. Both the AES key
        /// and the IV are derived from it, so any change to these bytes makes every existing
        /// ciphertext fail to decrypt.
        /// </summary>
        private static readonly byte[] DecryptionSalt = Encoding.ASCII.GetBytes("YOUR_SALT_HERE");

        /// <summary>
        /// Source-kind selector. It is compared with resource entries to choose the file-dialog
        /// filter and the mapping dialog. LoadPSTFilesFromDir also compares it with
        /// FileInfo.Extension after lowercasing, so for that match it must hold a lowercase
        /// extension that includes the leading dot.
        /// </summary>
        private string selecteditemval = StringLookup.ResourceTable.ResolveString(12092);
        /// <summary>
        /// Activation text. It starts with the same entry UpdateActivationState writes on failure.
        /// The import handlers compare it with entry 1100 to decide whether to warn, and they pass
        /// it on to each progress dialog.
        /// </summary>
        private string softwareAs = StringLookup.ResourceTable.ResolveString(12810);
        /// <summary>
        /// Filled from the registry by software_activation. It holds the encrypted, compressed
        /// license XML that is decrypted into pkey.
        /// </summary>
        private string machine_id = "";
        /// <summary>
        /// Filled from the decrypted license XML. Its STATUS decides software_activation's result,
        /// and the same instance is shared with the evaluation, About and activation dialogs.
        /// </summary>
        public Lisense license = new Lisense();
        /// <summary>
        /// Product details parsed from the stored serial XML. The buy and help handlers open its
        /// URLs, and the login and other dialogs receive the same instance.
        /// </summary>
        private Product pd = new Product();
        /// <summary>
        /// File name appended to a server base path when software_activation downloads a signature.
        /// </summary>
        private string signature_file = StringLookup.ResourceTable.ResolveString(5710);
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER that software_activation reads and SaveSignature creates
        /// or writes.
        /// </summary>
        private string registry_path = StringLookup.ResourceTable.ResolveString(5768);
        /// <summary>
        /// Opened once in createDBForStatus and passed to every progress dialog. disconnectsqlite
        /// closes it only before the restart path in the PST handlers.
        /// </summary>
        private SQLiteConnection sqlite_conn;
        /// <summary>
        /// Folder list held as shared public state; this form does not fill it.
        /// </summary>
        public List<UserMailBoxFolder> userMailBoxFolder = new List<UserMailBoxFolder>();
        /// <summary>
        /// Mailbox trees taken from the login dialog. Their RootNode objects are added straight
        /// into treeView1 and passed to the EML, MSG, MBOX and backup dialogs.
        /// </summary>
        public List<UserMailBox> userMailBox = new List<UserMailBox>();
        /// <summary>
        /// Copied from the login dialog when it closes.
        /// </summary>
        public string usertype = "";
        /// <summary>
        /// Set from the login dialog only when a connection was made; passed to every progress
        /// dialog.
        /// </summary>
        public string username = "";
        public string exchange_version = "";
        public string domain_name = "";
        public string foldername = "";
        /// <summary>
        /// Reset to empty at the start of the PST and backup handlers.
        /// </summary>
        public string errormessage = "";
        /// <summary>
        /// Mailbox names from the login dialog. AutoPSTFileMapping and the mapping dialogs choose
        /// from it, and an empty list turns off both ChangeMappingField and ColumnMapping.
        /// </summary>
        public List<string> MailBoxList = new List<string>();
        /// <summary>
        /// Client handed over by the login dialog. Tsbimapswitch_Click disposes it and replaces it
        /// with a new, unconnected client.
        /// </summary>
        private ImapClient imapclientservices;
        private ImapFolderInfoCollection folderInfoCol;
        /// <summary>
        /// PST store opened or created by CreatePST. AddFolder builds folders inside it, and
        /// ReleaseStore disposes it.
        /// </summary>
        private PersonalStorage pstx;
        /// <summary>
        /// Per-session identifier built in Form1_Load and passed to each progress dialog as
        /// JOBNAME.
        /// </summary>
        private string jobName = "";
        /// <summary>
        /// Backing list for listViewSourceFile. The add, remove and clear handlers change both
        /// together, so the two hold the same items in the same order.
        /// </summary>
        private List<sourceFileList> sourceFileListData = new List<sourceFileList>();
        /// <summary>
        /// Backing field for connecting_thread.
        /// </summary>
        private bool isConnected;

        /// <summary>
        /// Disposes the designer container, and with it the context menu and image list, before the
        /// base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every event. The toolbar, context menu and menu bar reach
        /// the same handlers; for example, backup is reached from tsbbackup and cmsBackup.
        /// listViewSourceFile is a virtual FastObjectListView whose columns read sourceFileList
        /// properties through their AspectName strings, so those names must match property names.
        /// The SuspendLayout, BeginInit, EndInit and ResumeLayout pairs keep layout from running
        /// until every child is placed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.pictureBoxBanner = new System.Windows.Forms.PictureBox();
            this.pnlmigplan = new System.Windows.Forms.Panel();
            this.lblfooter = new System.Windows.Forms.Label();
            this.pnlheader = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblselected = new System.Windows.Forms.Label();
            this.lblsourcefiles = new System.Windows.Forms.Label();
            this.listViewSourceFile = new BrightIdeasSoftware.FastObjectListView();
            this.olvColumn1 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn2 = new BrightIdeasSoftware.OLVColumn();
            this.olvColumn3 = new BrightIdeasSoftware.OLVColumn();
            this.btnclear = new System.Windows.Forms.Button();
            this.btnremove = new System.Windows.Forms.Button();
            this.btnfolder = new System.Windows.Forms.Button();
            this.btnadd = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsImportMbox = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsImportEml = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsImportMsg = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsImportPst = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsMigratePst = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lblmailboxes = new System.Windows.Forms.Label();
            this.pnlline = new System.Windows.Forms.Panel();
            this.pnlfooter = new System.Windows.Forms.Panel();
            this.pnltoolbar = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbLogin = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbimapswitch = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbimport = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiImportMbox = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImportEml = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImportMsg = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImportPst = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiImportPstAlt = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbbackup = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbhelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbabout = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbbuy = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbactivate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbexit = new System.Windows.Forms.ToolStripButton();
            this.lblmigtype = new System.Windows.Forms.Label();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBanner)).BeginInit();
            this.pnlheader.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewSourceFile)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.pnlfooter.SuspendLayout();
            this.pnltoolbar.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.AutoSize = false;
            this.menuStrip1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = StringLookup.ResourceTable.ResolveString(16098);
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.menuStrip1.Size = new System.Drawing.Size(907, 28);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = StringLookup.ResourceTable.ResolveString(16098);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.BackColor = System.Drawing.Color.Transparent;
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpContentsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(16122))));
            this.helpToolStripMenuItem.Name = StringLookup.ResourceTable.ResolveString(16180);
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(102, 28);
            this.helpToolStripMenuItem.Text = StringLookup.ResourceTable.ResolveString(16226);
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(16266))));
            this.pictureBoxLogo.Location = new System.Drawing.Point(22, 10);
            this.pictureBoxLogo.Name = StringLookup.ResourceTable.ResolveString(16304);
            this.pictureBoxLogo.Size = new System.Drawing.Size(267, 50);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLogo.TabIndex = 3;
            this.pictureBoxLogo.TabStop = false;
            // 
            // pictureBoxBanner
            // 
            this.pictureBoxBanner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxBanner.BackColor = System.Drawing.Color.White;
            this.pictureBoxBanner.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(16330))));
            this.pictureBoxBanner.Location = new System.Drawing.Point(502, 3);
            this.pictureBoxBanner.Name = StringLookup.ResourceTable.ResolveString(16368);
            this.pictureBoxBanner.Size = new System.Drawing.Size(396, 62);
            this.pictureBoxBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxBanner.TabIndex = 4;
            this.pictureBoxBanner.TabStop = false;
            // 
            // pnlmigplan
            // 
            this.pnlmigplan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlmigplan.BackColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.pnlmigplan.ForeColor = System.Drawing.Color.DarkRed;
            this.pnlmigplan.Location = new System.Drawing.Point(-2, 97);
            this.pnlmigplan.Name = StringLookup.ResourceTable.ResolveString(16394);
            this.pnlmigplan.Size = new System.Drawing.Size(908, 1);
            this.pnlmigplan.TabIndex = 6;
            // 
            // lblfooter
            // 
            this.lblfooter.BackColor = System.Drawing.Color.PaleVioletRed;
            this.lblfooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblfooter.Font = new System.Drawing.Font(StringLookup.ResourceTable.ResolveString(0), 12.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(254)));
            this.lblfooter.ForeColor = System.Drawing.Color.White;
            this.lblfooter.Location = new System.Drawing.Point(0, 3);
            this.lblfooter.Name = StringLookup.ResourceTable.ResolveString(16410);
            this.lblfooter.Size = new System.Drawing.Size(907, 27);
            this.lblfooter.TabIndex = 11;
            this.lblfooter.Text = StringLookup.ResourceTable.ResolveString(16428);
            this.lblfooter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlheader
            // 
            this.pnlheader.BackColor = System.Drawing.Color.White;
            this.pnlheader.Controls.Add(this.pictureBoxLogo);
            this.pnlheader.Controls.Add(this.pictureBoxBanner);
            this.pnlheader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlheader.Location = new System.Drawing.Point(0, 28);
            this.pnlheader.Name = StringLookup.ResourceTable.ResolveString(106);
            this.pnlheader.Size = new System.Drawing.Size(907, 68);
            this.pnlheader.TabIndex = 12;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lblselected);
            this.groupBox1.Controls.Add(this.lblsourcefiles);
            this.groupBox1.Controls.Add(this.listViewSourceFile);
            this.groupBox1.Controls.Add(this.btnclear);
            this.groupBox1.Controls.Add(this.btnremove);
            this.groupBox1.Controls.Add(this.btnfolder);
            this.groupBox1.Controls.Add(this.btnadd);
            this.groupBox1.Location = new System.Drawing.Point(251, 176);
            this.groupBox1.Name = StringLookup.ResourceTable.ResolveString(4898);
            this.groupBox1.Size = new System.Drawing.Size(647, 441);
            this.groupBox1.TabIndex = 73;
            this.groupBox1.TabStop = false;
            // 
            // lblselected
            // 
            this.lblselected.AutoSize = true;
            this.lblselected.Location = new System.Drawing.Point(6, 16);
            this.lblselected.Name = StringLookup.ResourceTable.ResolveString(44);
            this.lblselected.Size = new System.Drawing.Size(0, 13);
            this.lblselected.TabIndex = 12;
            // 
            // lblsourcefiles
            // 
            this.lblsourcefiles.AutoSize = true;
            this.lblsourcefiles.Enabled = false;
            this.lblsourcefiles.Font = new System.Drawing.Font(StringLookup.ResourceTable.ResolveString(0), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblsourcefiles.ForeColor = System.Drawing.Color.Gray;
            this.lblsourcefiles.Location = new System.Drawing.Point(6, 16);
            this.lblsourcefiles.Name = StringLookup.ResourceTable.ResolveString(4666);
            this.lblsourcefiles.Size = new System.Drawing.Size(304, 17);
            this.lblsourcefiles.TabIndex = 74;
            this.lblsourcefiles.Text = StringLookup.ResourceTable.ResolveString(16586);
            // 
            // listViewSourceFile
            // 
            this.listViewSourceFile.AllColumns.Add(this.olvColumn1);
            this.listViewSourceFile.AllColumns.Add(this.olvColumn2);
            this.listViewSourceFile.AllColumns.Add(this.olvColumn3);
            this.listViewSourceFile.AllowColumnReorder = true;
            this.listViewSourceFile.AllowDrop = true;
            this.listViewSourceFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewSourceFile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewSourceFile.CellEditUseWholeCell = false;
            this.listViewSourceFile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvColumn1,
            this.olvColumn2,
            this.olvColumn3});
            this.listViewSourceFile.Cursor = System.Windows.Forms.Cursors.Default;
            this.listViewSourceFile.FullRowSelect = true;
            this.listViewSourceFile.GridLines = true;
            this.listViewSourceFile.HeaderUsesThemes = true;
            this.listViewSourceFile.HeaderWordWrap = true;
            this.listViewSourceFile.HideSelection = false;
            this.listViewSourceFile.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.listViewSourceFile.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.listViewSourceFile.IncludeColumnHeadersInCopy = true;
            this.listViewSourceFile.Location = new System.Drawing.Point(6, 42);
            this.listViewSourceFile.Name = StringLookup.ResourceTable.ResolveString(4236);
            this.listViewSourceFile.RowHeight = 20;
            this.listViewSourceFile.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.listViewSourceFile.ShowGroups = false;
            this.listViewSourceFile.ShowImagesOnSubItems = true;
            this.listViewSourceFile.Size = new System.Drawing.Size(594, 393);
            this.listViewSourceFile.TabIndex = 11;
            this.listViewSourceFile.UseCompatibleStateImageBehavior = false;
            this.listViewSourceFile.UseSubItemCheckBoxes = true;
            this.listViewSourceFile.View = System.Windows.Forms.View.Details;
            this.listViewSourceFile.VirtualMode = true;
            this.listViewSourceFile.Click += new System.EventHandler(this.lvColumnMapping_Click);
            // 
            // olvColumn1
            // 
            this.olvColumn1.AspectName = StringLookup.ResourceTable.ResolveString(16684);
            this.olvColumn1.Text = StringLookup.ResourceTable.ResolveString(16704);
            this.olvColumn1.Width = 264;
            // 
            // olvColumn2
            // 
            this.olvColumn2.AspectName = StringLookup.ResourceTable.ResolveString(16726);
            this.olvColumn2.Text = StringLookup.ResourceTable.ResolveString(16726);
            this.olvColumn2.Width = 243;
            // 
            // olvColumn3
            // 
            this.olvColumn3.AspectName = StringLookup.ResourceTable.ResolveString(4376);
            this.olvColumn3.Text = StringLookup.ResourceTable.ResolveString(4376);
            // 
            // btnclear
            // 
            this.btnclear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnclear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnclear.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btnclear.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(11978))));
            this.btnclear.Location = new System.Drawing.Point(606, 129);
            this.btnclear.Name = StringLookup.ResourceTable.ResolveString(330);
            this.btnclear.Size = new System.Drawing.Size(31, 26);
            this.btnclear.TabIndex = 7;
            this.btnclear.UseVisualStyleBackColor = true;
            this.btnclear.Click += new System.EventHandler(this.btnclear_Click);
            // 
            // btnremove
            // 
            this.btnremove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnremove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnremove.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btnremove.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(16744))));
            this.btnremove.Location = new System.Drawing.Point(606, 100);
            this.btnremove.Name = StringLookup.ResourceTable.ResolveString(16774);
            this.btnremove.Size = new System.Drawing.Size(31, 26);
            this.btnremove.TabIndex = 6;
            this.btnremove.UseVisualStyleBackColor = true;
            this.btnremove.Click += new System.EventHandler(this.btnremove_Click);
            // 
            // btnfolder
            // 
            this.btnfolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnfolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnfolder.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btnfolder.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(16792))));
            this.btnfolder.Location = new System.Drawing.Point(606, 71);
            this.btnfolder.Name = StringLookup.ResourceTable.ResolveString(16822);
            this.btnfolder.Size = new System.Drawing.Size(31, 26);
            this.btnfolder.TabIndex = 5;
            this.btnfolder.UseVisualStyleBackColor = true;
            this.btnfolder.Click += new System.EventHandler(this.btnfolder_Click);
            // 
            // btnadd
            // 
            this.btnadd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnadd.AutoSize = true;
            this.btnadd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnadd.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btnadd.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(16840))));
            this.btnadd.Location = new System.Drawing.Point(606, 42);
            this.btnadd.Name = StringLookup.ResourceTable.ResolveString(16870);
            this.btnadd.Size = new System.Drawing.Size(31, 26);
            this.btnadd.TabIndex = 4;
            this.btnadd.UseVisualStyleBackColor = true;
            this.btnadd.Click += new System.EventHandler(this.btnadd_Click);
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.treeView1.CheckBoxes = true;
            this.treeView1.ContextMenuStrip = this.contextMenuStrip1;
            this.treeView1.FullRowSelect = true;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(15, 183);
            this.treeView1.Name = StringLookup.ResourceTable.ResolveString(16888);
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(230, 428);
            this.treeView1.TabIndex = 51;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsImportMbox,
            this.cmsImportEml,
            this.cmsImportMsg,
            this.cmsImportPst,
            this.cmsMigratePst,
            this.cmsBackup});
            this.contextMenuStrip1.Name = StringLookup.ResourceTable.ResolveString(16924);
            this.contextMenuStrip1.Size = new System.Drawing.Size(241, 136);
            // 
            // cmsImportMbox
            // 
            this.cmsImportMbox.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(16962))));
            this.cmsImportMbox.Name = StringLookup.ResourceTable.ResolveString(17048);
            this.cmsImportMbox.Size = new System.Drawing.Size(240, 22);
            this.cmsImportMbox.Text = StringLookup.ResourceTable.ResolveString(17122);
            this.cmsImportMbox.Click += new System.EventHandler(this.ImportFromMBOX);
            // 
            // cmsImportEml
            // 
            this.cmsImportEml.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(17168))));
            this.cmsImportEml.Name = StringLookup.ResourceTable.ResolveString(17252);
            this.cmsImportEml.Size = new System.Drawing.Size(240, 22);
            this.cmsImportEml.Text = StringLookup.ResourceTable.ResolveString(17324);
            this.cmsImportEml.Click += new System.EventHandler(this.ImportFromEML);
            // 
            // cmsImportMsg
            // 
            this.cmsImportMsg.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(17368))));
            this.cmsImportMsg.Name = StringLookup.ResourceTable.ResolveString(17466);
            this.cmsImportMsg.Size = new System.Drawing.Size(240, 22);
            this.cmsImportMsg.Text = StringLookup.ResourceTable.ResolveString(17552);
            this.cmsImportMsg.Click += new System.EventHandler(this.ImportFromMSG);
            // 
            // cmsImportPst
            // 
            this.cmsImportPst.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(17612))));
            this.cmsImportPst.Name = StringLookup.ResourceTable.ResolveString(17700);
            this.cmsImportPst.Size = new System.Drawing.Size(240, 22);
            this.cmsImportPst.Text = StringLookup.ResourceTable.ResolveString(17776);
            this.cmsImportPst.Click += new System.EventHandler(this.cmsImportPst_Click);
            // 
            // cmsMigratePst
            // 
            this.cmsMigratePst.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(17826))));
            this.cmsMigratePst.Name = StringLookup.ResourceTable.ResolveString(17878);
            this.cmsMigratePst.Size = new System.Drawing.Size(240, 22);
            this.cmsMigratePst.Text = StringLookup.ResourceTable.ResolveString(17918);
            this.cmsMigratePst.Click += new System.EventHandler(this.cmsMigratePst_Click);
            // 
            // cmsBackup
            // 
            this.cmsBackup.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(17980))));
            this.cmsBackup.Name = StringLookup.ResourceTable.ResolveString(18056);
            this.cmsBackup.Size = new System.Drawing.Size(240, 22);
            this.cmsBackup.Text = StringLookup.ResourceTable.ResolveString(18120);
            this.cmsBackup.Click += new System.EventHandler(this.TSBPSTBackup_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringLookup.ResourceTable.ResolveString(18152))));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, StringLookup.ResourceTable.ResolveString(18200));
            this.imageList1.Images.SetKeyName(1, StringLookup.ResourceTable.ResolveString(18224));
            this.imageList1.Images.SetKeyName(2, StringLookup.ResourceTable.ResolveString(18256));
            this.imageList1.Images.SetKeyName(3, StringLookup.ResourceTable.ResolveString(18278));
            this.imageList1.Images.SetKeyName(4, StringLookup.ResourceTable.ResolveString(18306));
            this.imageList1.Images.SetKeyName(5, StringLookup.ResourceTable.ResolveString(18334));
            this.imageList1.Images.SetKeyName(6, StringLookup.ResourceTable.ResolveString(18360));
            this.imageList1.Images.SetKeyName(7, StringLookup.ResourceTable.ResolveString(18382));
            this.imageList1.Images.SetKeyName(8, StringLookup.ResourceTable.ResolveString(18408));
            this.imageList1.Images.SetKeyName(9, StringLookup.ResourceTable.ResolveString(18436));
            this.imageList1.Images.SetKeyName(10, StringLookup.ResourceTable.ResolveString(18458));
            this.imageList1.Images.SetKeyName(11, StringLookup.ResourceTable.ResolveString(18482));
            this.imageList1.Images.SetKeyName(12, StringLookup.ResourceTable.ResolveString(18506));
            this.imageList1.Images.SetKeyName(13, StringLookup.ResourceTable.ResolveString(18534));
            this.imageList1.Images.SetKeyName(14, StringLookup.ResourceTable.ResolveString(18554));
            this.imageList1.Images.SetKeyName(15, StringLookup.ResourceTable.ResolveString(18584));
            // 
            // lblmailboxes
            // 
            this.lblmailboxes.AutoSize = true;
            this.lblmailboxes.Enabled = false;
            this.lblmailboxes.Font = new System.Drawing.Font(StringLookup.ResourceTable.ResolveString(0), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblmailboxes.ForeColor = System.Drawing.Color.Gray;
            this.lblmailboxes.Location = new System.Drawing.Point(12, 151);
            this.lblmailboxes.Name = StringLookup.ResourceTable.ResolveString(18610);
            this.lblmailboxes.Size = new System.Drawing.Size(93, 17);
            this.lblmailboxes.TabIndex = 67;
            this.lblmailboxes.Text = StringLookup.ResourceTable.ResolveString(18628);
            // 
            // pnlline
            // 
            this.pnlline.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlline.BackColor = System.Drawing.Color.Black;
            this.pnlline.Location = new System.Drawing.Point(14, 174);
            this.pnlline.Name = StringLookup.ResourceTable.ResolveString(18660);
            this.pnlline.Size = new System.Drawing.Size(226, 1);
            this.pnlline.TabIndex = 68;
            // 
            // pnlfooter
            // 
            this.pnlfooter.BackColor = System.Drawing.Color.FromArgb(41, 140, 207);
            this.pnlfooter.Controls.Add(this.lblfooter);
            this.pnlfooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlfooter.Location = new System.Drawing.Point(0, 617);
            this.pnlfooter.Name = StringLookup.ResourceTable.ResolveString(18676);
            this.pnlfooter.Size = new System.Drawing.Size(907, 30);
            this.pnlfooter.TabIndex = 16;
            // 
            // pnltoolbar
            // 
            this.pnltoolbar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnltoolbar.Controls.Add(this.toolStrip1);
            this.pnltoolbar.Location = new System.Drawing.Point(0, 99);
            this.pnltoolbar.Name = StringLookup.ResourceTable.ResolveString(18692);
            this.pnltoolbar.Size = new System.Drawing.Size(907, 42);
            this.pnltoolbar.TabIndex = 17;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbLogin,
            this.toolStripSeparator1,
            this.tsbimapswitch,
            this.toolStripSeparator2,
            this.tsbimport,
            this.toolStripSeparator3,
            this.tsbbackup,
            this.toolStripSeparator4,
            this.tsbhelp,
            this.toolStripSeparator5,
            this.tsbabout,
            this.toolStripSeparator6,
            this.tsbbuy,
            this.toolStripSeparator7,
            this.tsbactivate,
            this.toolStripSeparator8,
            this.tsbexit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = StringLookup.ResourceTable.ResolveString(18710);
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(907, 42);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = StringLookup.ResourceTable.ResolveString(18710);
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // tsbLogin
            // 
            this.tsbLogin.Font = new System.Drawing.Font(StringLookup.ResourceTable.ResolveString(18734), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.tsbLogin.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(18752))));
            this.tsbLogin.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbLogin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLogin.Name = StringLookup.ResourceTable.ResolveString(18800);
            this.tsbLogin.Size = new System.Drawing.Size(77, 39);
            this.tsbLogin.Text = StringLookup.ResourceTable.ResolveString(18836);
            this.tsbLogin.Click += new System.EventHandler(this.tsbLogin_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = StringLookup.ResourceTable.ResolveString(18854);
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 42);
            // 
            // tsbimapswitch
            // 
            this.tsbimapswitch.Enabled = false;
            this.tsbimapswitch.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(18896))));
            this.tsbimapswitch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbimapswitch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbimapswitch.Name = StringLookup.ResourceTable.ResolveString(18944);
            this.tsbimapswitch.Size = new System.Drawing.Size(71, 39);
            this.tsbimapswitch.Text = StringLookup.ResourceTable.ResolveString(18980);
            this.tsbimapswitch.Click += new System.EventHandler(this.Tsbimapswitch_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = StringLookup.ResourceTable.ResolveString(19000);
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 42);
            // 
            // tsbimport
            // 
            this.tsbimport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiImportMbox,
            this.tsmiImportEml,
            this.tsmiImportMsg,
            this.tsmiImportPst,
            this.tsmiImportPstAlt});
            this.tsbimport.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(19042))));
            this.tsbimport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbimport.Name = StringLookup.ResourceTable.ResolveString(19090);
            this.tsbimport.Size = new System.Drawing.Size(88, 39);
            this.tsbimport.Text = StringLookup.ResourceTable.ResolveString(19126);
            this.tsbimport.Click += new System.EventHandler(this.tsbimport_Click);
            // 
            // tsmiImportMbox
            // 
            this.tsmiImportMbox.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(19148))));
            this.tsmiImportMbox.Name = StringLookup.ResourceTable.ResolveString(19228);
            this.tsmiImportMbox.Size = new System.Drawing.Size(214, 22);
            this.tsmiImportMbox.Text = StringLookup.ResourceTable.ResolveString(19296);
            this.tsmiImportMbox.Click += new System.EventHandler(this.TSBMBX_Click);
            // 
            // tsmiImportEml
            // 
            this.tsmiImportEml.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(19334))));
            this.tsmiImportEml.Name = StringLookup.ResourceTable.ResolveString(19412);
            this.tsmiImportEml.Size = new System.Drawing.Size(214, 22);
            this.tsmiImportEml.Text = StringLookup.ResourceTable.ResolveString(19478);
            this.tsmiImportEml.Click += new System.EventHandler(this.TSBEML_Click);
            // 
            // tsmiImportMsg
            // 
            this.tsmiImportMsg.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(19514))));
            this.tsmiImportMsg.Name = StringLookup.ResourceTable.ResolveString(19592);
            this.tsmiImportMsg.Size = new System.Drawing.Size(214, 22);
            this.tsmiImportMsg.Text = StringLookup.ResourceTable.ResolveString(19658);
            this.tsmiImportMsg.Click += new System.EventHandler(this.TSBMSG_Click);
            // 
            // tsmiImportPst
            // 
            this.tsmiImportPst.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(19694))));
            this.tsmiImportPst.Name = StringLookup.ResourceTable.ResolveString(19786);
            this.tsmiImportPst.Size = new System.Drawing.Size(214, 22);
            this.tsmiImportPst.Text = StringLookup.ResourceTable.ResolveString(19866);
            this.tsmiImportPst.Click += new System.EventHandler(this.PSTFileMigration);
            // 
            // tsmiImportPstAlt
            // 
            this.tsmiImportPstAlt.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(19918))));
            this.tsmiImportPstAlt.Name = StringLookup.ResourceTable.ResolveString(20012);
            this.tsmiImportPstAlt.Size = new System.Drawing.Size(214, 22);
            this.tsmiImportPstAlt.Text = StringLookup.ResourceTable.ResolveString(20094);
            this.tsmiImportPstAlt.Click += new System.EventHandler(this.PSTFileMigrationAlt);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = StringLookup.ResourceTable.ResolveString(20148);
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 42);
            // 
            // tsbbackup
            // 
            this.tsbbackup.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(20190))));
            this.tsbbackup.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbbackup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbbackup.Name = StringLookup.ResourceTable.ResolveString(20238);
            this.tsbbackup.Size = new System.Drawing.Size(128, 39);
            this.tsbbackup.Text = StringLookup.ResourceTable.ResolveString(18120);
            this.tsbbackup.Click += new System.EventHandler(this.TSBPSTBackup_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = StringLookup.ResourceTable.ResolveString(20274);
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 42);
            // 
            // tsbhelp
            // 
            this.tsbhelp.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(20316))));
            this.tsbhelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbhelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbhelp.Name = StringLookup.ResourceTable.ResolveString(20364);
            this.tsbhelp.Size = new System.Drawing.Size(68, 39);
            this.tsbhelp.Text = StringLookup.ResourceTable.ResolveString(20400);
            this.tsbhelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = StringLookup.ResourceTable.ResolveString(20412);
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 42);
            // 
            // tsbabout
            // 
            this.tsbabout.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(20454))));
            this.tsbabout.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbabout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbabout.Name = StringLookup.ResourceTable.ResolveString(20502);
            this.tsbabout.Size = new System.Drawing.Size(82, 39);
            this.tsbabout.Text = StringLookup.ResourceTable.ResolveString(20538);
            this.tsbabout.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = StringLookup.ResourceTable.ResolveString(20556);
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 42);
            // 
            // tsbbuy
            // 
            this.tsbbuy.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(20598))));
            this.tsbbuy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbbuy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbbuy.Name = StringLookup.ResourceTable.ResolveString(20646);
            this.tsbbuy.Size = new System.Drawing.Size(107, 39);
            this.tsbbuy.Text = StringLookup.ResourceTable.ResolveString(20682);
            this.tsbbuy.Click += new System.EventHandler(this.tsbbuy_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = StringLookup.ResourceTable.ResolveString(20708);
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 42);
            // 
            // tsbactivate
            // 
            this.tsbactivate.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(20750))));
            this.tsbactivate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbactivate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbactivate.Name = StringLookup.ResourceTable.ResolveString(20798);
            this.tsbactivate.Size = new System.Drawing.Size(92, 39);
            this.tsbactivate.Text = StringLookup.ResourceTable.ResolveString(20834);
            this.tsbactivate.Click += new System.EventHandler(this.tsbactivate_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = StringLookup.ResourceTable.ResolveString(20858);
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 42);
            // 
            // tsbexit
            // 
            this.tsbexit.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(20900))));
            this.tsbexit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbexit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbexit.Name = StringLookup.ResourceTable.ResolveString(20948);
            this.tsbexit.Size = new System.Drawing.Size(72, 39);
            this.tsbexit.Text = StringLookup.ResourceTable.ResolveString(7056);
            this.tsbexit.Click += new System.EventHandler(this.tsbexit_Click);
            // 
            // lblmigtype
            // 
            this.lblmigtype.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblmigtype.AutoSize = true;
            this.lblmigtype.ForeColor = System.Drawing.Color.Chocolate;
            this.lblmigtype.Location = new System.Drawing.Point(742, 155);
            this.lblmigtype.Name = StringLookup.ResourceTable.ResolveString(20984);
            this.lblmigtype.Size = new System.Drawing.Size(79, 13);
            this.lblmigtype.TabIndex = 12;
            this.lblmigtype.Text = StringLookup.ResourceTable.ResolveString(21014);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(21044))));
            this.fileToolStripMenuItem.Name = StringLookup.ResourceTable.ResolveString(21102);
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(74, 28);
            this.fileToolStripMenuItem.Text = StringLookup.ResourceTable.ResolveString(21148);
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(21174))));
            this.connectToolStripMenuItem.Name = StringLookup.ResourceTable.ResolveString(21234);
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.connectToolStripMenuItem.Text = StringLookup.ResourceTable.ResolveString(21282);
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(21296))));
            this.exitToolStripMenuItem.Name = StringLookup.ResourceTable.ResolveString(21354);
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitToolStripMenuItem.Text = StringLookup.ResourceTable.ResolveString(21400);
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpContentsToolStripMenuItem
            // 
            this.helpContentsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(21412))));
            this.helpContentsToolStripMenuItem.Name = StringLookup.ResourceTable.ResolveString(21472);
            this.helpContentsToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.helpContentsToolStripMenuItem.Text = StringLookup.ResourceTable.ResolveString(21520);
            this.helpContentsToolStripMenuItem.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.ResourceTable.ResolveString(21534))));
            this.aboutToolStripMenuItem.Name = StringLookup.ResourceTable.ResolveString(21616);
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.aboutToolStripMenuItem.Text = StringLookup.ResourceTable.ResolveString(21686);
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(907, 647);
            this.Controls.Add(this.pnltoolbar);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblmigtype);
            this.Controls.Add(this.pnlfooter);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.lblmailboxes);
            this.Controls.Add(this.pnlline);
            this.Controls.Add(this.pnlheader);
            this.Controls.Add(this.pnlmigplan);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringLookup.ResourceTable.ResolveString(456))));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(742, 665);
            this.Name = StringLookup.ResourceTable.ResolveString(21724);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = StringLookup.ResourceTable.ResolveString(21738);
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBanner)).EndInit();
            this.pnlheader.ResumeLayout(false);
            this.pnlheader.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewSourceFile)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.pnlfooter.ResumeLayout(false);
            this.pnltoolbar.ResumeLayout(false);
            this.pnltoolbar.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region "File Connection"
        /// <summary>
        /// Connection flag. It is true after a login dialog closes with a connection, and it gates
        /// the add, import, backup and connect handlers.
        /// </summary>
        public bool connecting_thread
        {
            get
            {
                return isConnected;
            }
            set
            {
                isConnected = value;
            }
        }
        #endregion

        /// <summary>
        /// The TLS setting is made before Run and before any network call, so the WebClient
        /// download in software_activation also uses it. Assigning SecurityProtocol replaces the
        /// whole set of allowed protocols for the process rather than adding one.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            Run();
        }

        /// <summary>
        /// Adds ValidateServerCertificate to whatever process-wide callback already exists. When a
        /// multicast delegate returns a value, the caller gets the return value of the last
        /// delegate invoked, so this handler's verdict is the one used.
        /// </summary>
        public void Run()
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (System.Net.Security.RemoteCertificateValidationCallback)Delegate.Combine(System.Net.ServicePointManager.ServerCertificateValidationCallback, new System.Net.Security.RemoteCertificateValidationCallback(ValidateServerCertificate));
        }

        /// <summary>
        /// Accepts a certificate only when the platform reports no policy errors. Any error (name
        /// mismatch, untrusted chain, missing certificate) shows a warning and rejects the
        /// connection. The box is shown on whatever thread performs the TLS handshake.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }

            // Tell the user why the connection is refused
            MessageBox.Show(StringLookup.ResourceTable.ResolveString(21842), StringLookup.ResourceTable.ResolveString(21934),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return false;
        }

        /// <summary>
        /// The steps run in this order: queue the activation check, install the library license,
        /// open the status database, then show the login dialog. The queued check is marshalled to
        /// the UI thread, so it cannot run until this method reaches a message loop, such as the
        /// modal login dialog.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // Starts each session with an empty source list, separate from whatever
            // listViewSourceFile was given by the designer.
            sourceFileListData = new List<sourceFileList>();

            StartActivationCheck();

            Activation_check();

            createDBForStatus();

            ShowLoginForm();

            // jobName is set only after the login dialog has closed, because ShowLoginForm blocks
            // until then.
            long ticks = DateTime.Now.Ticks;
            byte[] bytes = BitConverter.GetBytes(ticks);
            // The 8 tick bytes encode to 12 Base64 characters ending in one '='. Trimming leaves
            // 11 characters, '+' and '/' are swapped for characters usable in names, and then
            // everything is upper-cased.
            string id = Convert.ToBase64String(bytes)
                                    .Replace('+', '_')
                                    .Replace('/', '-')
                                    .TrimEnd('=');
            jobName = id.ToUpper();
        }

        /// <summary>
        /// Opens the login dialog modally and reads its results in its FormClosed callback, which
        /// runs before ShowDialog returns. The fields are copied whether or not a connection was
        /// made. The tree is filled and the buttons switched only when the dialog reports a
        /// connection.
        /// </summary>
        private void ShowLoginForm()
        {
            LoginOffice365 lf = null;
            if (lf == null)
            {
                lf = new LoginOffice365();
                lf.Owner = this;
                lf.ProductInfo = pd;
                lf.StartPosition = FormStartPosition.CenterScreen;
                lf.FormClosed += new FormClosedEventHandler(delegate (object o, FormClosedEventArgs arg)
                {
                    if (lf != null)
                    {
                        imapclientservices = lf.imapclientservices;
                        MailBoxList = lf.MailBoxList;
                        usertype = lf.usertype;
                        connecting_thread = lf.connecting_thread;
                        MailBoxList = lf.MailBoxList;
                        if (connecting_thread)
                        {
                            // Changes the label above the list once connected.
                            lblmigtype.Text = StringLookup.ResourceTable.ResolveString(31570);
                            username = lf.username;
                            pnlmigplan.Enabled = true;
                            // Login is disabled and the switch button enabled, so a second login
                            // cannot append duplicate roots to treeView1 until Tsbimapswitch_Click
                            // clears it.
                            tsbLogin.Enabled = false;
                            tsbimapswitch.Enabled = true;
                            userMailBox = lf.userMailBox;
                            foreach (UserMailBox node in userMailBox)
                            {
                                // Adds each mailbox's own RootNode object, so tree changes are
                                // visible through userMailBox as well.
                                this.treeView1.Nodes.Add(node.RootNode);
                            }
                            foreach (TreeNode tn in treeView1.Nodes)
                            {
                                // Checking each root raises AfterCheck, which cascades the check
                                // to all descendants, so every mailbox folder starts selected.
                                tn.Checked = true;
                            }
                        }
                    }
                    lf = null;
                });
                lf.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the connection described by a resource string and runs one setup statement from
        /// another. On any failure the message is shown and sqlite_conn may stay assigned but not
        /// open; the progress dialogs receive it in that state.
        /// </summary>
        private void createDBForStatus()
        {
            try
            {
                sqlite_conn = new SQLiteConnection(StringLookup.ResourceTable.ResolveString(21982));
                sqlite_conn.Open();
                new SQLiteCommand(StringLookup.ResourceTable.ResolveString(32000), sqlite_conn).ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Only the wait happens on the worker thread. DoWork immediately Invokes
        /// UpdateActivationState back onto the UI thread, so the registry, WMI and download work,
        /// and any evaluation dialog, run on the UI thread.
        /// </summary>
        private void StartActivationCheck()
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(backgroundWorker1_DoWork);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on a pool thread, where InvokeRequired is true, so Invoke blocks this worker until
        /// the UI thread has finished UpdateActivationState.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(UpdateActivationState));
            }
            else
            {
                UpdateActivationState();
            }
        }

        /// <summary>
        /// Sets softwareAs and the window title from software_activation's result. When activation
        /// fails it also shows the evaluation dialog modally, passing the shared pd and license.
        /// Exceptions are shown but leave softwareAs as already assigned.
        /// </summary>
        private void UpdateActivationState()
        {
            if (software_activation())
            {
                try
                {
                    softwareAs = StringLookup.ResourceTable.ResolveString(1100);
                    this.Text = StringLookup.ResourceTable.ResolveString(22102);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                try
                {
                    softwareAs = StringLookup.ResourceTable.ResolveString(12810);
                    this.Text = StringLookup.ResourceTable.ResolveString(22212);
                    EvaluationsDlg ed = new EvaluationsDlg();
                    ed.ProductInfo = pd;
                    ed.License = license;
                    ed.ShowDialog();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Gets the stored serial from the registry, or on first run from a download or a built-in
        /// fallback, and parses it into pd. It then decrypts the registry machine value into
        /// license XML and parses that into license. The result is true only when license.STATUS
        /// equals entry 6454. On a first run no registry key exists, so machine_id stays empty,
        /// pkey stays empty and the result is false.
        /// </summary>
        public bool software_activation()
        {
            string pkey = "";
            string reg_serial = "";

            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(StringLookup.ResourceTable.ResolveString(5884));
                foreach (System.Management.ManagementObject mo in searcher.Get())
                {
                    mo[StringLookup.ResourceTable.ResolveString(5946)].ToString();
                }

                // OpenSubKey returns null when the subkey does not exist, which is what selects
                // the download branch.
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registry_path);
                if (key == null)
                {
                    if (reg_serial == "")
                    {
                        string sign_server_path = StringLookup.ResourceTable.ResolveString(22322) + signature_file;
                        byte[] response = null;
                        try
                        {
                            using (WebClient client = new WebClient())
                            {
                                // A failed download is swallowed and leaves response null, so
                                // nothing is saved and the fallback below supplies the serial.
                                response = client.DownloadData(sign_server_path);
                            }
                        }
                        catch
                        {
                        }
                        if (response != null)
                        {
                            reg_serial = Encoding.GetEncoding(StringLookup.ResourceTable.ResolveString(6154)).GetString(response);
                            // Saving creates the subkey, so on the next start the else branch
                            // reads the values instead of downloading again.
                            SaveSignature(reg_serial);
                        }
                    }
                }
                else
                {
                    string[] keyValueNames = key.GetValueNames();
                    // Walks every value name and keeps only the two it knows. If a name repeats
                    // with different case, the value read last wins.
                    foreach (string keyName in keyValueNames)
                    {
                        object keyValue = key.GetValue(keyName);
                        if (keyName == StringLookup.ResourceTable.ResolveString(5860))
                        {
                            machine_id = keyValue.ToString();
                        }
                        if (keyName == StringLookup.ResourceTable.ResolveString(22444))
                        {
                            reg_serial = keyValue.ToString();
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                // When neither the registry nor the download gave a serial, a built-in serial is
                // stored, so later runs find one.
                if (String.IsNullOrEmpty(reg_serial))
                {
                    reg_serial = StringLookup.ResourceTable.ResolveString(22470);
                    SaveSignature(reg_serial);
                }
            }
            catch
            {
            }

            try
            {
                pkey = machine_id;
                // If decryption or decompression throws, pkey keeps the raw ciphertext from
                // machine_id. That text then fails XML parsing, and the result falls back to
                // license.STATUS as it already stood.
                pkey = Decompress(DecryptString(pkey));
            }
            catch { }

            if (!string.IsNullOrEmpty(reg_serial))
            {
                try
                {
                    XDocument xml = XDocument.Parse(reg_serial);
                    if (xml != null)
                    {
                        // XDocument.Elements returns only the root element, so the serial XML's
                        // root must carry this name. A missing child element throws and is
                        // swallowed, leaving pd with the fields set before it.
                        foreach (XElement data in xml.Elements(StringLookup.ResourceTable.ResolveString(23790)))
                        {
                            pd.pd_title = data.Element(StringLookup.ResourceTable.ResolveString(23808)).Value.ToString();
                            pd.pd_version = data.Element(StringLookup.ResourceTable.ResolveString(23828)).Value.ToString();
                            pd.pd_buyurl = data.Element(StringLookup.ResourceTable.ResolveString(23852)).Value.ToString();
                            pd.pd_sales = data.Element(StringLookup.ResourceTable.ResolveString(23874)).Value.ToString();
                            pd.pd_support = data.Element(StringLookup.ResourceTable.ResolveString(23894)).Value.ToString();
                            pd.pd_helpurl = data.Element(StringLookup.ResourceTable.ResolveString(23918)).Value.ToString();
                            pd.pd_support_url = data.Element(StringLookup.ResourceTable.ResolveString(23942)).Value.ToString();
                            pd.pd_about_url = data.Element(StringLookup.ResourceTable.ResolveString(23974)).Value.ToString();
                            pd.pd_contact_url = data.Element(StringLookup.ResourceTable.ResolveString(24002)).Value.ToString();
                            pd.pd_demo_url = data.Element(StringLookup.ResourceTable.ResolveString(24034)).Value.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            if (!string.IsNullOrEmpty(pkey))
            {
                try
                {
                    XDocument xml = XDocument.Parse(pkey);
                    if (xml != null)
                    {
                        // Unlike the serial XML, license records are the root's children. Each
                        // record overwrites license, so the last one decides STATUS.
                        foreach (XElement data in xml.Root.Elements(StringLookup.ResourceTable.ResolveString(6262)))
                        {
                            license.Product = data.Element(StringLookup.ResourceTable.ResolveString(6280)).Value.ToString();
                            license.Plan = data.Element(StringLookup.ResourceTable.ResolveString(6298)).Value.ToString();
                            license.email_id = data.Element(StringLookup.ResourceTable.ResolveString(6310)).Value.ToString();
                            license.machine_id = data.Element(StringLookup.ResourceTable.ResolveString(6330)).Value.ToString();
                            license.serial_no = data.Element(StringLookup.ResourceTable.ResolveString(6354)).Value.ToString();
                            license.start_date = data.Element(StringLookup.ResourceTable.ResolveString(6376)).Value.ToString();
                            license.expire_date = data.Element(StringLookup.ResourceTable.ResolveString(6400)).Value.ToString();
                            license.STATUS = data.Element(StringLookup.ResourceTable.ResolveString(3168)).Value.ToString();
                            license.signature = data.Element(StringLookup.ResourceTable.ResolveString(6426)).Value.ToString();
                        }
                    }
                }
                catch
                {
                }
                if (license.STATUS == StringLookup.ResourceTable.ResolveString(6454))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// CreateSubKey opens the key if it exists and creates it otherwise. The value is written
        /// under the same name that software_activation reads into reg_serial.
        /// </summary>
        private void SaveSignature(String txt)
        {
            string reg_path = registry_path;
            Microsoft.Win32.RegistryKey regedit = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(reg_path);
            regedit.SetValue(StringLookup.ResourceTable.ResolveString(22444), txt, Microsoft.Win32.RegistryValueKind.String);
        }

        /// <summary>
        /// Reads the layout the code expects: Base64 text whose first 4 bytes give the uncompressed
        /// length in machine byte order, followed by gzip data. For a prefix of 0A 00 00 00 the
        /// output buffer is 10 bytes, decoded as UTF-8.
        /// </summary>
        private static string Decompress(string compressedText)
        {
            byte[] gZipBuffer = Convert.FromBase64String(compressedText);
            using (var memoryStream = new MemoryStream())
            {
                int dataLength = BitConverter.ToInt32(gZipBuffer, 0);
                // Copies everything after the 4-byte length prefix, so the stream starts at the
                // gzip header.
                memoryStream.Write(gZipBuffer, 4, gZipBuffer.Length - 4);

                var buffer = new byte[dataLength];

                // Rewinds after writing, because GZipStream reads from the current position.
                memoryStream.Position = 0;
                using (var gZipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                {
                    gZipStream.Read(buffer, 0, buffer.Length);
                }

                return Encoding.UTF8.GetString(buffer);
            }
        }

        /// <summary>
        /// Reverses an AES encryption whose key and IV come from a built-in password and
        /// DecryptionSalt. The decrypted bytes are read as UTF-16, so the plaintext must have been
        /// UTF-16 encoded before encryption. A wrong password, wrong salt or altered text throws
        /// from the CryptoStream or from Base64 decoding.
        /// </summary>
        private static string DecryptString(string cipherText)
        {
            string password = StringLookup.ResourceTable.ResolveString(6814);
            // The substitution runs before Base64 decoding so the text uses the character set
            // Convert.FromBase64String expects.
            cipherText = cipherText.Replace(StringLookup.ResourceTable.ResolveString(832), StringLookup.ResourceTable.ResolveString(6870));
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (Aes encryptor = Aes.Create())
            {
                // This Rfc2898DeriveBytes constructor uses its default iteration count and SHA-1.
                // Changing either on the encrypting side breaks decryption here.
                Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(password, DecryptionSalt);
                // The key must be taken before the IV, because GetBytes continues the same derived
                // stream: bytes 0 to 31 form the key and bytes 32 to 47 the IV.
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, encryptor.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(cipherBytes, 0, cipherBytes.Length);
                        cs.Close();
                    }
                    cipherText = Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return cipherText;
        }

        /// <summary>
        /// Turns the embedded license text into XML by decrypting and then decompressing it, and
        /// installs it into Aspose.Email from a memory stream. Any failure is swallowed, so the
        /// library then runs without this license and nothing is reported.
        /// </summary>
        private void Activation_check()
        {
            try
            {
                string licenseText = StringLookup.ResourceTable.ResolveString(24060);
                Aspose.Email.License emailLicense = new Aspose.Email.License();
                licenseText = DecryptString(licenseText);
                string licenseXml = Decompress(licenseText);
                Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(licenseXml));
                stream.Seek(0, SeekOrigin.Begin);
                emailLicense.SetLicense(stream);
                stream.Close();
            }
            catch
            {
            }
        }

        #region "Common Section"

        /// <summary>
        /// Shows the About dialog with the shared product and license objects.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox ab = new AboutBox();
            ab.StartPosition = FormStartPosition.CenterParent;
            ab.pd = pd;
            ab.lc = license;
            ab.FormClosed += new FormClosedEventHandler(delegate (object o, FormClosedEventArgs args) { });
            ab.ShowDialog();
        }

        /// <summary>
        /// Opens the activation dialog with the same pd and license instances software_activation
        /// filled, so the dialog sees the current state.
        /// </summary>
        private void tsbactivate_Click(object sender, EventArgs e)
        {
            ActivationForm af = new ActivationForm();
            af.StartPosition = FormStartPosition.CenterParent;
            af.pd = pd;
            af.lc = license;
            af.FormClosed += new FormClosedEventHandler(delegate (object o, FormClosedEventArgs args) { });
            af.ShowDialog();
        }

        /// <summary>
        /// Opens the purchase address through the shell's default handler; nothing happens when pd
        /// has no buy URL. Launch errors are swallowed.
        /// </summary>
        private void tsbbuy_Click(object sender, EventArgs e)
        {
            try
            {
                if (pd != null && !String.IsNullOrEmpty(pd.pd_buyurl))
                {
                    System.Diagnostics.Process.Start(pd.pd_buyurl);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ends the message loop for the whole application.
        /// </summary>
        private void tsbexit_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Same behaviour as btnHelp_Click: opens pd.pd_helpurl when it is present and ignores
        /// launch errors.
        /// </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (pd != null)
                {
                    if (!String.IsNullOrEmpty(pd.pd_helpurl))
                    {
                        System.Diagnostics.Process.Start(pd.pd_helpurl);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shared by the toolbar help button and the Help Contents menu item.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                if (pd != null)
                {
                    if (!String.IsNullOrEmpty(pd.pd_helpurl))
                    {
                        System.Diagnostics.Process.Start(pd.pd_helpurl);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Left empty; each toolbar item's own Click handler carries its action.
        /// </summary>
        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        /// <summary>
        /// Counts checked nodes at every depth, including checked nodes under unchecked parents. A
        /// checked root with two checked children and one unchecked grandchild gives 3.
        /// </summary>
        public int GetCheckedNodesCount(TreeNodeCollection nodes)
        {
            int count = 0;
            for (int i = 0; i < nodes.Count; i++)
            {
                TreeNode node = nodes[i];
                if (node.Checked)
                {
                    count++;
                }
                if (node.Nodes.Count > 0)
                {
                    count += GetCheckedNodesCount(node.Nodes);
                }
            }
            return count;
        }

        /// <summary>
        /// Walks a path from the PST root one separator-split part at a time, reusing a child with
        /// an exactly equal display name or creating it. The return is the deepest folder reached,
        /// or null when no PST is open. FolderType is first normalised through pairs of resource
        /// entries (exact match, or a match after lowercasing). A null type becomes the default
        /// before any ToLower call, which keeps those calls from throwing.
        /// </summary>
        public FolderInfo AddFolder(string folderPath, string FolderType)
        {
            if (pstx != null)
            {
                FolderInfo folder = pstx.RootFolder;
                string[] parts = folderPath.Split(new char[] { Path.DirectorySeparatorChar });
                if (FolderType == null)
                {
                    FolderType = StringLookup.ResourceTable.ResolveString(908);
                }
                if (FolderType == StringLookup.ResourceTable.ResolveString(12102) || FolderType.ToLower() == StringLookup.ResourceTable.ResolveString(12128))
                {
                    FolderType = StringLookup.ResourceTable.ResolveString(12148);
                }
                else if (FolderType == StringLookup.ResourceTable.ResolveString(12182) || FolderType.ToLower() == StringLookup.ResourceTable.ResolveString(12202))
                {
                    FolderType = StringLookup.ResourceTable.ResolveString(12220);
                }
                else if (FolderType == StringLookup.ResourceTable.ResolveString(12248) || FolderType.ToLower() == StringLookup.ResourceTable.ResolveString(12260))
                {
                    FolderType = StringLookup.ResourceTable.ResolveString(12272);
                }
                else if (FolderType == StringLookup.ResourceTable.ResolveString(12292) || FolderType.ToLower() == StringLookup.ResourceTable.ResolveString(12306))
                {
                    FolderType = StringLookup.ResourceTable.ResolveString(12318);
                }
                else if (FolderType == StringLookup.ResourceTable.ResolveString(12350) || FolderType.ToLower() == StringLookup.ResourceTable.ResolveString(12368))
                {
                    FolderType = StringLookup.ResourceTable.ResolveString(12386);
                }
                foreach (string part in parts)
                {
                    if (pstx != null)
                    {
                        try
                        {
                            IEnumerable<FolderInfo> subFolders = folder.EnumerateFolders();
                            bool found = false;
                            foreach (FolderInfo subFolder in subFolders)
                            {
                                // There is no break, so if several children share the name, the
                                // last one enumerated is used.
                                if (subFolder.DisplayName == part)
                                {
                                    found = true;
                                    folder = subFolder;
                                }
                            }
                            if (!found)
                            {
                                // The container type is inferred from the part's name only when
                                // the caller passed an empty type. Once inferred, FolderType is no
                                // longer empty, so every later new part in the same path gets that
                                // same type.
                                if (FolderType == "")
                                {
                                    if (part == StringLookup.ResourceTable.ResolveString(838))
                                    {
                                        FolderType = StringLookup.ResourceTable.ResolveString(908);
                                    }
                                    else if (part == StringLookup.ResourceTable.ResolveString(12412))
                                    {
                                        FolderType = StringLookup.ResourceTable.ResolveString(12386);
                                    }
                                    else if (part == StringLookup.ResourceTable.ResolveString(12432))
                                    {
                                        FolderType = StringLookup.ResourceTable.ResolveString(12148);
                                    }
                                    else if (part == StringLookup.ResourceTable.ResolveString(8668))
                                    {
                                        FolderType = StringLookup.ResourceTable.ResolveString(12220);
                                    }
                                    else if (part == StringLookup.ResourceTable.ResolveString(12292))
                                    {
                                        FolderType = StringLookup.ResourceTable.ResolveString(12318);
                                    }
                                    else if (part == StringLookup.ResourceTable.ResolveString(12452))
                                    {
                                        FolderType = StringLookup.ResourceTable.ResolveString(12272);
                                    }
                                    else
                                    {
                                        FolderType = StringLookup.ResourceTable.ResolveString(908);
                                    }
                                }
                                // For a path with two parts where only the first exists, the first
                                // is found, the second is created under it, and the new folder is
                                // returned.
                                folder = folder.AddSubFolder(part, FolderType);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                return folder;
            }
            return null;
        }

        /// <summary>
        /// Opens a PST whose file name joins the directory, store name and a timestamp, creating it
        /// in Unicode format if absent. The timestamp is DateTime.Now in the current culture with
        /// some separator characters removed, so two calls within the same timestamp resolve to one
        /// file, and the second opens it writable.
        /// </summary>
        public void CreatePST(string Path, string PSTStoreName)
        {
            string pstPath = Path + StringLookup.ResourceTable.ResolveString(804) + PSTStoreName + StringLookup.ResourceTable.ResolveString(12466);
            string stamp = DateTime.Now.ToString();
            stamp = stamp.Replace(StringLookup.ResourceTable.ResolveString(12478), "");
            stamp = stamp.Replace(StringLookup.ResourceTable.ResolveString(804), "");
            stamp = stamp.Replace(StringLookup.ResourceTable.ResolveString(554), "");
            stamp = stamp.Replace(StringLookup.ResourceTable.ResolveString(12484), "");
            pstPath = Path + StringLookup.ResourceTable.ResolveString(12490) + PSTStoreName + StringLookup.ResourceTable.ResolveString(12510) + stamp + StringLookup.ResourceTable.ResolveString(12466);
            if (!File.Exists(pstPath))
            {
                pstx = PersonalStorage.Create(pstPath, FileFormatVersion.Unicode);
            }
            else
            {
                pstx = PersonalStorage.FromFile(pstPath, true);
            }
            // Renames the store and creates the standard folders only for a non-empty store name.
            if (PSTStoreName != "")
            {
                pstx.Store.ChangeDisplayName(PSTStoreName);
                try
                {
                    // The creations run in order inside one try, so the first one that throws
                    // skips all the rest.
                    pstx.CreatePredefinedFolder(StringLookup.ResourceTable.ResolveString(12432), StandardIpmFolder.Appointments);
                    pstx.CreatePredefinedFolder(StringLookup.ResourceTable.ResolveString(12412), StandardIpmFolder.Tasks);
                    pstx.CreatePredefinedFolder(StringLookup.ResourceTable.ResolveString(8668), StandardIpmFolder.Journal);
                    pstx.CreatePredefinedFolder(StringLookup.ResourceTable.ResolveString(838), StandardIpmFolder.Inbox);
                    pstx.CreatePredefinedFolder(StringLookup.ResourceTable.ResolveString(12516), StandardIpmFolder.Outbox);
                    pstx.CreatePredefinedFolder(StringLookup.ResourceTable.ResolveString(12532), StandardIpmFolder.SentItems);
                    pstx.CreatePredefinedFolder(StringLookup.ResourceTable.ResolveString(12556), StandardIpmFolder.Contacts);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Disposes the open PST. The exception from a null pstx is swallowed too.
        /// </summary>
        public void ReleaseStore()
        {
            try
            {
                pstx.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Depth-first search of a node's descendants for one whose FullPath, joined with the
        /// tree's PathSeparator, equals path. It returns that node's Checked state and gives false
        /// both when no node matches and when the match is unchecked. A false result from a subtree
        /// does not stop the search, so the later siblings are still searched.
        /// </summary>
        public bool GetNodeFromPath(TreeNode node, string path)
        {
            bool isChecked = false;
            try
            {
                foreach (TreeNode child in node.Nodes)
                {
                    if (child.FullPath == path)
                    {
                        isChecked = child.Checked;
                        break;
                    }
                    if (child.Nodes.Count > 0)
                    {
                        isChecked = GetNodeFromPath(child, path);
                        if (isChecked)
                        {
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            return isChecked;
        }

        /// <summary>
        /// With exactly one mailbox, that mailbox is returned whatever the file is called.
        /// Otherwise the name is matched by case-insensitive substring, and the last mailbox in
        /// list order wins. With mailboxes "sales" and "sales.eu", a file named "sales.eu_old" maps
        /// to "sales.eu". With no mailboxes or no match, the result is empty.
        /// </summary>
        public string AutoPSTFileMapping(string pstfilename)
        {
            string Mailbox = "";
            if (MailBoxList.Count == 1)
            {
                Mailbox = MailBoxList[0];
                return Mailbox;
            }
            foreach (string mailbox in MailBoxList)
            {
                if (pstfilename.ToLower().Contains(mailbox.ToLower()))
                {
                    Mailbox = mailbox;
                }
            }
            return Mailbox;
        }

        /// <summary>
        /// Returns the first item whose FilePath equals filepath exactly. On a miss it returns a
        /// new, empty sourceFileList rather than null, so callers always get an object, but a miss
        /// leaves it outside both lists.
        /// </summary>
        public sourceFileList getSourceFileNode(string filepath)
        {
            sourceFileList mailbox = new sourceFileList();
            foreach (sourceFileList sfl in sourceFileListData)
            {
                try
                {
                    if (sfl.FilePath == filepath)
                    {
                        mailbox = sfl;
                        break;
                    }
                }
                catch
                {
                }
            }
            return mailbox;
        }

        /// <summary>
        /// Updates every item with this FilePath, so if a file was added twice, both rows change.
        /// Nothing happens while MailBoxList is empty.
        /// </summary>
        public void ChangeMappingField(string source, string destination)
        {
            if (MailBoxList.Count > 0)
            {
                foreach (sourceFileList listItem in sourceFileListData)
                {
                    if (listItem.FilePath == source)
                    {
                        listItem.Mailbox = destination;
                        listViewSourceFile.RefreshObject(listItem);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the mapping dialog for the selected row, selecting the first row if none is. The
        /// row's first-column text is used as the lookup key, and getSourceFileNode and
        /// ChangeMappingField compare it with FilePath, so the lookup finds the item only when that
        /// column shows FilePath. Which dialog opens depends on selecteditemval, and the first
        /// branch returns before the second is checked.
        /// </summary>
        public void ColumnMapping()
        {
            if (listViewSourceFile.Items.Count > 0)
            {
                if (listViewSourceFile.SelectedItem == null)
                {
                    listViewSourceFile.Items[0].Selected = true;
                    listViewSourceFile.Select();
                }
                if (listViewSourceFile.SelectedItem != null)
                {
                    string source = listViewSourceFile.SelectedItem.Text;
                    string destination = listViewSourceFile.SelectedItem.SubItems[1].Text;
                    if (source != "" && MailBoxList.Count > 0)
                    {
                        sourceFileList listItemSelected = getSourceFileNode(source);
                        if (selecteditemval == StringLookup.ResourceTable.ResolveString(12092))
                        {
                            Mapping frmMapping = new Mapping();
                            frmMapping.Owner = this;
                            frmMapping.CurrentPSTFile = source;
                            frmMapping.OutlookMappingText = destination;
                            frmMapping.MailBoxList = MailBoxList;
                            frmMapping.NodeData = listItemSelected;
                            frmMapping.StartPosition = FormStartPosition.CenterParent;
                            // Runs as the dialog closes. Only a dialog that set changeAction
                            // writes its chosen mailbox back into the matching items and refreshes
                            // their rows.
                            frmMapping.FormClosed += new FormClosedEventHandler(delegate (object o, FormClosedEventArgs arg)
                            {
                                if (frmMapping != null && frmMapping.changeAction == true)
                                {
                                    String currentFile = frmMapping.CurrentPSTFile;
                                    String outMapping = frmMapping.OutlookMappingText;
                                    ChangeMappingField(currentFile, outMapping);
                                    listItemSelected = frmMapping.NodeData;
                                }
                                frmMapping = null;
                                this.Enabled = true;
                            });
                            frmMapping.ShowDialog();
                            return;
                        }
                        if (selecteditemval == StringLookup.ResourceTable.ResolveString(12720))
                        {
                            MboxMapping frmMapping = new MboxMapping();
                            frmMapping.Owner = this;
                            frmMapping.CurrentPSTFile = source;
                            frmMapping.OutlookMappingText = destination;
                            frmMapping.MailBoxList = MailBoxList;
                            frmMapping.NodeData = listItemSelected;
                            frmMapping.StartPosition = FormStartPosition.CenterParent;
                            frmMapping.FormClosed += new FormClosedEventHandler(delegate (object o, FormClosedEventArgs arg)
                            {
                                if (frmMapping != null && frmMapping.changeAction == true)
                                {
                                    String currentFile = frmMapping.CurrentPSTFile;
                                    String outMapping = frmMapping.OutlookMappingText;
                                    ChangeMappingField(currentFile, outMapping);
                                    listItemSelected = frmMapping.NodeData;
                                }
                                frmMapping = null;
                                this.Enabled = true;
                            });
                            frmMapping.ShowDialog();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one user-chosen file of the current source kind. Nothing happens while not
        /// connected. The item's display name is the lowercased file name with resource substrings
        /// removed. It goes into both the list view and sourceFileListData, and is then
        /// auto-mapped. Picking the same file again adds a second row.
        /// </summary>
        void btnadd_Click(object sender, EventArgs e)
        {
            try
            {
                if (!connecting_thread)
                {
                    return;
                }

                if (selecteditemval == StringLookup.ResourceTable.ResolveString(12092))
                {
                    OpenFileDialog ofd = new OpenFileDialog();
                    ofd.Filter = StringLookup.ResourceTable.ResolveString(30422);
                    ofd.RestoreDirectory = false;
                    ofd.ShowHelp = true;
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            string fullpath = ofd.FileName;
                            string filename = ofd.SafeFileName;
                            filename = filename.ToLower();
                            filename = filename.Replace(StringLookup.ResourceTable.ResolveString(30520), "");
                            filename = filename.Replace(StringLookup.ResourceTable.ResolveString(12466), "");
                            long filesize = new System.IO.FileInfo(fullpath).Length;

                            sourceFileList s = new sourceFileList();
                            s.FilePath = fullpath;
                            s.FileName = filename;
                            s.FileSize = filesize.ToString();
                            s.Status = StringLookup.ResourceTable.ResolveString(30532);
                            s.reloaded = false;
                            this.listViewSourceFile.AddObject(s);
                            // The new row is selected before ColumnMapping, so when auto-mapping
                            // finds no mailbox, the mapping dialog opens for this file rather than
                            // another.
                            this.listViewSourceFile.SelectedObject = s;
                            sourceFileListData.Add(s);
                            s.Mailbox = AutoPSTFileMapping(filename);
                            listViewSourceFile.RefreshObject(s);
                            if (String.IsNullOrEmpty(s.Mailbox))
                            {
                                ColumnMapping();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                else if (selecteditemval == StringLookup.ResourceTable.ResolveString(12720))
                {
                    OpenFileDialog ofd = new OpenFileDialog();
                    ofd.Filter = StringLookup.ResourceTable.ResolveString(30550);
                    ofd.RestoreDirectory = false;
                    ofd.ShowHelp = true;
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            string fullpath = ofd.FileName;
                            string filename = ofd.SafeFileName;
                            filename = filename.ToLower();
                            filename = filename.Replace(StringLookup.ResourceTable.ResolveString(12694), "");
                            long filesize = new System.IO.FileInfo(fullpath).Length;

                            sourceFileList s = new sourceFileList();
                            s.FilePath = fullpath;
                            s.FileName = filename;
                            s.FileSize = filesize.ToString();
                            s.Status = StringLookup.ResourceTable.ResolveString(30532);
                            s.reloaded = false;
                            this.listViewSourceFile.AddObject(s);
                            this.listViewSourceFile.SelectedObject = s;
                            sourceFileListData.Add(s);
                            s.Mailbox = AutoPSTFileMapping(filename);
                            listViewSourceFile.RefreshObject(s);
                            if (String.IsNullOrEmpty(s.Mailbox))
                            {
                                ColumnMapping();
                            }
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

        /// <summary>
        /// Any click in the list opens the mapping dialog for the selected row, when mailboxes
        /// exist and the source kind has a dialog.
        /// </summary>
        private void lvColumnMapping_Click(object sender, EventArgs e)
        {
            ColumnMapping();
        }

        /// <summary>
        /// Adds every file directly inside the directory (subfolders are not searched) whose
        /// lowercased extension equals selecteditemval. Each name is lowercased with every
        /// occurrence of the extension removed, so "Report" plus the extension is stored as
        /// "report". Each file is auto-mapped as it is added. Failures per file and for the whole
        /// directory are swallowed.
        /// </summary>
        void LoadPSTFilesFromDir(string Dirpath)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(Dirpath);
                foreach (FileInfo fi in dir.GetFiles())
                {
                    string extension = fi.Extension;
                    if (extension.ToLower() == selecteditemval)
                    {
                        try
                        {
                            MethodInvoker mi = null;
                            string sourceFile = fi.FullName;
                            string selectedFile = fi.Name;
                            selectedFile = selectedFile.ToLower();
                            selectedFile = selectedFile.Replace(selecteditemval, "");
                            long filesize = fi.Length;
                            sourceFileList s = new sourceFileList();
                            s.FilePath = sourceFile;
                            s.FileName = selectedFile;
                            s.FileSize = filesize.ToString();
                            s.Status = StringLookup.ResourceTable.ResolveString(30532);
                            s.reloaded = false;

                            // Adding and mapping run on the UI thread. Invoke blocks until the
                            // closure finishes, so s and selectedFile are still current for that
                            // file.
                            if (this.InvokeRequired)
                            {
                                if (mi == null)
                                {
                                    mi = () =>
                                    {
                                        this.listViewSourceFile.AddObject(s);
                                        sourceFileListData.Add(s);
                                        s.Mailbox = AutoPSTFileMapping(selectedFile);
                                        listViewSourceFile.RefreshObject(s);
                                    };
                                }
                                this.Invoke(mi);
                            }
                            else
                            {
                                this.listViewSourceFile.AddObject(s);
                                sourceFileListData.Add(s);
                                s.Mailbox = AutoPSTFileMapping(selectedFile);
                                listViewSourceFile.RefreshObject(s);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the matching files from a chosen directory, then runs ColumnMapping once for the
        /// selected or first row. This handler does not check connecting_thread; ColumnMapping does
        /// nothing while MailBoxList is empty.
        /// </summary>
        private void btnfolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            DialogResult dr = dlg.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string fpath = dlg.SelectedPath;
                if (Directory.Exists(fpath))
                {
                    try
                    {
                        LoadPSTFilesFromDir(fpath);
                        ColumnMapping();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the single selected object, from both the backing list and the view, so the
        /// two stay in step.
        /// </summary>
        void btnremove_Click(object sender, EventArgs e)
        {
            object item = this.listViewSourceFile.SelectedObject;
            if (item == null)
            {
                return;
            }
            this.sourceFileListData.Remove((sourceFileList)item);
            this.listViewSourceFile.RemoveObject((sourceFileList)item);
            this.listViewSourceFile.Refresh();
        }

        /// <summary>
        /// Empties the backing list and the view together.
        /// </summary>
        void btnclear_Click(object sender, EventArgs e)
        {
            try
            {
                sourceFileListData.Clear();
                this.listViewSourceFile.ClearObjects();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Cascades a check change to all descendants inside a BeginUpdate/EndUpdate pair so the
        /// tree redraws once. Called on the UI thread, Control.Invoke runs its delegate directly.
        /// Setting Checked in code raises AfterCheck again for each child, so nested calls also
        /// cascade, and the nested update counts balance.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            treeView1.Invoke(new MethodInvoker(delegate
                {
                    treeView1.BeginUpdate();
                }
            ));
            CheckAllChildNodes(e.Node, e.Node.Checked);
            treeView1.Invoke(new MethodInvoker(delegate
            {
                treeView1.EndUpdate();
            }
            ));
        }

        /// <summary>
        /// Sets every descendant to nodeChecked by recursion. The result is false on every path, so
        /// the loop never stops early and every level is visited.
        /// </summary>
        private bool CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            if (treeNode.Nodes.Count == 0)
            {
                return false;
            }
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (CheckAllChildNodes(node, nodeChecked))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region PST Migration

        /// <summary>
        /// Runs a PST import after several checks. It returns to the login dialog while not
        /// connected, and warns but continues when the activation text is not the activated value.
        /// The toolbar text with a resource substring removed decides the path: when it matches the
        /// resource the button was given, a modal progress dialog receives the shared state,
        /// including the very sourceFileListData and MailBoxList lists. Otherwise the status
        /// database is closed, a hidden process is started with arguments that embed this
        /// executable's path, and the application exits.
        /// </summary>
        private void PSTFileMigration(object sender, EventArgs e)
        {
            if (connecting_thread == false)
            {
                ShowLoginForm();
                return;
            }
            errormessage = "";
            // An empty file list stops the import with a message before any dialog opens.
            if (sourceFileListData.Count == 0)
            {
                MessageBox.Show(StringLookup.ResourceTable.ResolveString(30728));
                return;
            }
            if (connecting_thread == false)
            {
                MessageBox.Show(StringLookup.ResourceTable.ResolveString(30788));
                return;
            }
            if (softwareAs != StringLookup.ResourceTable.ResolveString(1100))
            {
                MessageBox.Show(StringLookup.ResourceTable.ResolveString(30620));
            }
            try
            {
                string buttontext = tsbimport.Text;
                buttontext = buttontext.Replace(StringLookup.ResourceTable.ResolveString(832), "");
                if (buttontext == StringLookup.ResourceTable.ResolveString(19126))
                {
                    ImportProgress imprw = null;
                    imprw = new ImportProgress();
                    imprw.StartPosition = FormStartPosition.CenterScreen;
                    imprw.JOBNAME = jobName;
                    imprw.exservices = imapclientservices;
                    imprw.folderInfoColl = folderInfoCol;
                    imprw.sqlite_conn = sqlite_conn;
                    imprw.sourceFileListData = sourceFileListData;
                    imprw.MailBoxList = MailBoxList;
                    imprw.SoftwareAs = softwareAs;
                    imprw.username = username;
                    imprw.FormClosed += new FormClosedEventHandler(delegate (object s, FormClosedEventArgs args)
                    {
                        imprw = null;
                    });
                    imprw.ShowDialog();
                }
                else
                {
                    // The SQLite connection is closed before the new process starts and before
                    // this one exits.
                    disconnectsqlite();
                    Process.Start(new ProcessStartInfo
                    {
                        Arguments = StringLookup.ResourceTable.ResolveString(6548) + System.Windows.Forms.Application.ExecutablePath + StringLookup.ResourceTable.ResolveString(6606),
                        WindowStyle = ProcessWindowStyle.Hidden,
                        CreateNoWindow = true,
                        FileName = StringLookup.ResourceTable.ResolveString(6612)
                    });
                    System.Windows.Forms.Application.Exit();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same steps and results as PSTFileMigration; wired to the second PST item in the import
        /// drop-down.
        /// </summary>
        private void PSTFileMigrationAlt(object sender, EventArgs e)
        {
            if (connecting_thread == false)
            {
                ShowLoginForm();
                return;
            }
            errormessage = "";
            if (sourceFileListData.Count == 0)
            {
                MessageBox.Show(StringLookup.ResourceTable.ResolveString(30728));
                return;
            }
            if (connecting_thread == false)
            {
                MessageBox.Show(StringLookup.ResourceTable.ResolveString(30788));
                return;
            }
            if (softwareAs != StringLookup.ResourceTable.ResolveString(1100))
            {
                MessageBox.Show(StringLookup.ResourceTable.ResolveString(30620));
            }
            try
            {
                string buttontext = tsbimport.Text;
                buttontext = buttontext.Replace(StringLookup.ResourceTable.ResolveString(832), "");
                if (buttontext == StringLookup.ResourceTable.ResolveString(19126))
                {
                    ImportProgress imprw = null;
                    imprw = new ImportProgress();
                    imprw.StartPosition = FormStartPosition.CenterScreen;
                    imprw.JOBNAME = jobName;
                    imprw.exservices = imapclientservices;
                    imprw.folderInfoColl = folderInfoCol;
                    imprw.sqlite_conn = sqlite_conn;
                    imprw.sourceFileListData = sourceFileListData;
                    imprw.MailBoxList = MailBoxList;
                    imprw.SoftwareAs = softwareAs;
                    imprw.username = username;
                    imprw.FormClosed += new FormClosedEventHandler(delegate (object s, FormClosedEventArgs args)
                    {
                        imprw = null;
                    });
                    imprw.ShowDialog();
                }
                else
                {
                    disconnectsqlite();
                    Process.Start(new ProcessStartInfo
                    {
                        Arguments = StringLookup.ResourceTable.ResolveString(6548) + System.Windows.Forms.Application.ExecutablePath + StringLookup.ResourceTable.ResolveString(6606),
                        WindowStyle = ProcessWindowStyle.Hidden,
                        CreateNoWindow = true,
                        FileName = StringLookup.ResourceTable.ResolveString(6612)
                    });
                    System.Windows.Forms.Application.Exit();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Context-menu route into PSTFileMigration, which repeats the connection check.
        /// </summary>
        private void cmsImportPst_Click(object sender, EventArgs e)
        {
            if (connecting_thread == false)
            {
                ShowLoginForm();
                return;
            }
            PSTFileMigration(null, null);
        }

        /// <summary>
        /// A second context-menu entry leading to the same PSTFileMigration.
        /// </summary>
        private void cmsMigratePst_Click(object sender, EventArgs e)
        {
            if (connecting_thread == false)
            {
                ShowLoginForm();
                return;
            }
            PSTFileMigration(null, null);
        }

        #endregion

        #region "Import from EML"
        /// <summary>
        /// Toolbar route; cmsImportEml calls ImportFromEML directly, and it repeats this check.
        /// </summary>
        private void TSBEML_Click(object sender, EventArgs e)
        {
            if (connecting_thread == false)
            {
                ShowLoginForm();
                return;
            }
            ImportFromEML(null, null);
        }

        /// <summary>
        /// Opens the EML progress dialog with the shared state. Unlike the PST path it also passes
        /// userMailBox and does not require source files to be listed. A non-activated copy gets a
        /// warning and then continues.
        /// </summary>
        private void ImportFromEML(object sender, EventArgs e)
        {
            EMLImportProgress frm = null;
            if (connecting_thread == false)
            {
                ShowLoginForm();
                return;
            }
            if (softwareAs != StringLookup.ResourceTable.ResolveString(1100))
            {
                MessageBox.Show(StringLookup.ResourceTable.ResolveString(30620));
            }
            frm = new EMLImportProgress();
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.JOBNAME = jobName;
            frm.exservices = imapclientservices;
            frm.folderInfoColl = folderInfoCol;
            frm.sqlite_conn = sqlite_conn;
            frm.sourceFileListData = sourceFileListData;
            frm.MailBoxList = MailBoxList;
            frm.userMailBox = userMailBox;
            frm.SoftwareAs = softwareAs;
            frm.username = username;
            frm.FormClosed += new FormClosedEventHandler(delegate (object s, FormClosedEventArgs args)
            {
                frm = null;
            });
            frm.ShowDialog();
        }
        #endregion

        #region "Import From  MSG"
        /// <summary>
        /// Toolbar route into ImportFromMSG, which repeats the connection check.
        /// </summary>
        private void TSBMSG_Click(object sender, EventArgs e)
        {
            if (connecting_thread == false)
            {
                ShowLoginForm();
                return;
            }
            ImportFromMSG(null, null);
        }

        /// <summary>
        /// Same setup as ImportFromEML, aimed at the MSG progress dialog.
        /// </summary>
        private void ImportFromMSG(object sender, EventArgs e)
        {
            MSGImportProgress frmw = null;
            if (connecting_thread == false)
            {
                ShowLoginForm();
                return;
            }
            if (softwareAs != StringLookup.ResourceTable.ResolveString(1100))
            {
                MessageBox.Show(StringLookup.ResourceTable.ResolveString(30620));
            }
            frmw = new MSGImportProgress();
            frmw.StartPosition = FormStartPosition.CenterScreen;
            frmw.JOBNAME = jobName;
            frmw.exservices = imapclientservices;
            frmw.folderInfoColl = folderInfoCol;
            frmw.sqlite_conn = sqlite_conn;
            frmw.sourceFileListData = sourceFileListData;
            frmw.MailBoxList = MailBoxList;
            frmw.userMailBox = userMailBox;
            frmw.SoftwareAs = softwareAs;
            frmw.username = username;
            frmw.FormClosed += new FormClosedEventHandler(delegate (object s, FormClosedEventArgs args)
            {
                frmw = null;
            });
            frmw.ShowDialog();
        }
        #endregion

        #region "Mbox Import Section"
        /// <summary>
        /// Toolbar route into ImportFromMBOX; the context menu calls ImportFromMBOX directly.
        /// </summary>
        private void TSBMBX_Click(object sender, EventArgs e)
        {
            if (connecting_thread == false)
            {
                ShowLoginForm();
                return;
            }
            ImportFromMBOX(null, null);
        }

        /// <summary>
        /// Same setup as ImportFromEML, aimed at the MBOX progress dialog. The local starts as
        /// null, so the dialog is created on every call.
        /// </summary>
        private void ImportFromMBOX(object sender, EventArgs e)
        {
            MBOXImportProgress imf = null;
            if (connecting_thread == false)
            {
                ShowLoginForm();
                return;
            }
            if (softwareAs != StringLookup.ResourceTable.ResolveString(1100))
            {
                MessageBox.Show(StringLookup.ResourceTable.ResolveString(30620));
            }
            if (imf == null)
            {
                imf = new MBOXImportProgress();
                imf.StartPosition = FormStartPosition.CenterScreen;
                imf.JOBNAME = jobName;
                imf.exservices = imapclientservices;
                imf.folderInfoColl = folderInfoCol;
                imf.sqlite_conn = sqlite_conn;
                imf.sourceFileListData = sourceFileListData;
                imf.MailBoxList = MailBoxList;
                imf.userMailBox = userMailBox;
                imf.SoftwareAs = softwareAs;
                imf.username = username;
                imf.FormClosed += new FormClosedEventHandler(delegate (object s, FormClosedEventArgs args)
                {
                    imf = null;
                });
                imf.ShowDialog();
            }
        }
        #endregion

        #region "Backup"
        /// <summary>
        /// Opens the backup dialog for the logged-in mailboxes; reached from tsbbackup and
        /// cmsBackup. Unlike the PST import it does not pass a folder collection and does not
        /// require listed source files. Exceptions while opening it are swallowed.
        /// </summary>
        private void TSBPSTBackup_Click(object sender, EventArgs e)
        {
            if (connecting_thread == false)
            {
                ShowLoginForm();
                return;
            }
            errormessage = "";
            if (softwareAs != StringLookup.ResourceTable.ResolveString(1100))
            {
                MessageBox.Show(StringLookup.ResourceTable.ResolveString(30620));
            }
            try
            {
                Backup_MailBox imprw = null;
                imprw = new Backup_MailBox();
                imprw.StartPosition = FormStartPosition.CenterScreen;
                imprw.JOBNAME = jobName;
                imprw.exservices = imapclientservices;
                imprw.sqlite_conn = sqlite_conn;
                imprw.sourceFileListData = sourceFileListData;
                imprw.MailBoxList = MailBoxList;
                imprw.userMailBox = userMailBox;
                imprw.SoftwareAs = softwareAs;
                imprw.username = username;
                imprw.FormClosed += new FormClosedEventHandler(delegate (object s, FormClosedEventArgs args)
                {
                    imprw = null;
                });
                imprw.ShowDialog();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region "Offline Mode Source Change"

        /// <summary>
        /// Closes the status connection if one was created; the restart paths in the PST handlers
        /// call it first.
        /// </summary>
        void disconnectsqlite()
        {
            if (sqlite_conn != null)
            {
                sqlite_conn.Close();
            }
        }

        /// <summary>
        /// Shows the login dialog; the button is disabled while a connection is active.
        /// </summary>
        private void tsbLogin_Click(object sender, EventArgs e)
        {
            ShowLoginForm();
        }

        /// <summary>
        /// Ends the current session so another login can start. It re-enables login, empties the
        /// tree, the mailbox trees and both source lists, and clears the connection flag. The old
        /// client is disposed and replaced with a new, unconnected one, and this button disables
        /// itself until the next successful login.
        /// </summary>
        private void Tsbimapswitch_Click(object sender, EventArgs e)
        {
            tsbLogin.Enabled = true;
            treeView1.Nodes.Clear();
            userMailBox = new List<UserMailBox>();
            connecting_thread = false;
            listViewSourceFile.ClearObjects();
            sourceFileListData.Clear();
            if (imapclientservices != null)
            {
                imapclientservices.Dispose();
            }
            imapclientservices = new Aspose.Email.Clients.Imap.ImapClient();
            tsbimapswitch.Enabled = false;
        }

        /// <summary>
        /// The drop-down button itself does nothing when clicked; its menu items carry the import
        /// actions.
        /// </summary>
        private void tsbimport_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the login dialog only while no connection is active.
        /// </summary>
        private void connectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (connecting_thread == false)
            {
                ShowLoginForm();
            }
        }

        /// <summary>
        /// Same as the toolbar exit button: ends the message loop for the whole application.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        }

        #endregion
    }
}
