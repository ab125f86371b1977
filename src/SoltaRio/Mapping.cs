/*
 * A dialog that maps one source PST entry, held in NodeData, to a destination mailbox, with
 * optional folder and date filters for that entry. The caller must set NodeData before showing the
 * form, and may also set MailBoxList, OutlookMappingText and FolderList. On load, the combo box is
 * filled and, if NodeData.applyfilter is set, the filter panel is enabled and LoadFolder fills the
 * folder view. LoadFolder reads the PST's folder tree through Aspose.Email only when FolderList is
 * empty. On OK the choices are written back into NodeData and changeAction is set to true, so the
 * caller can check it after the dialog closes.
 */
namespace SoltaRio
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using BrightIdeasSoftware;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using Aspose.Email.Storage.Pst;
    using Aspose.Email;

    public class Mapping : Form
    {
        private IContainer components = null;
        private Label label1;
        private TextBox txtexport;
        private ComboBox cmbmapping;
        private Button cmdok;
        private Button cmdcancel;
        private Label lblExportToFolder;
        private Label label2;
        private CheckBox chkUseFilters;
        private Label label4;
        private Panel pnlDataSelection;
        private DateTimePicker startdate;
        private CheckBox chkDateFilter;
        private Panel pnlDate;
        private Label label5;
        private DateTimePicker Enddate;
        private Label label6;
        private FastObjectListView olvFolders;
        private OLVColumn olvcboxfolder;
        private OLVColumn olvcboxitemcount;
        private CheckBox chkskipempty;
        /// <summary>
        /// Holds the PST opened by LoadFolder only while its folder tree is being read.
        /// </summary>
        private PersonalStorage pstfile;
        private sourceFileList oSourceFileList = null;
        /// <summary>
        /// Rows shown in olvFolders. The view's CheckedAspectName is folderFilter, so ticking a row
        /// writes into these same objects, and OK hands this list to NodeData.Folder.
        /// </summary>
        private List<clsFolderList> oSelectedFolderlist = null;
        /// <summary>
        /// True only after OK has been pressed with a mailbox chosen; Load and Cancel reset it to
        /// false.
        /// </summary>
        private bool bIsChanged = false;
        private string sOutlookMappingText = null;
        private string sCurrentPSTFile = null;
        private List<string> MailIDList = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager oResources = new System.ComponentModel.ComponentResourceManager(typeof(Mapping));
            this.label1 = new System.Windows.Forms.Label();
            this.txtexport = new System.Windows.Forms.TextBox();
            this.cmbmapping = new System.Windows.Forms.ComboBox();
            this.cmdok = new System.Windows.Forms.Button();
            this.cmdcancel = new System.Windows.Forms.Button();
            this.lblExportToFolder = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkUseFilters = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlDataSelection = new System.Windows.Forms.Panel();
            this.chkskipempty = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.startdate = new System.Windows.Forms.DateTimePicker();
            this.Enddate = new System.Windows.Forms.DateTimePicker();
            this.pnlDate = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.chkDateFilter = new System.Windows.Forms.CheckBox();
            this.olvFolders = new BrightIdeasSoftware.FastObjectListView();
            this.olvcboxfolder = new BrightIdeasSoftware.OLVColumn();
            this.olvcboxitemcount = new BrightIdeasSoftware.OLVColumn();
            this.pnlDataSelection.SuspendLayout();
            this.pnlDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvFolders)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(258, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please map source item to destination folder";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtexport
            // 
            this.txtexport.Enabled = false;
            this.txtexport.Location = new System.Drawing.Point(108, 36);
            this.txtexport.Name = "txtexport";
            this.txtexport.Size = new System.Drawing.Size(207, 20);
            this.txtexport.TabIndex = 1;
            // 
            // cmbmapping
            // 
            this.cmbmapping.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbmapping.FormattingEnabled = true;
            this.cmbmapping.Items.AddRange(new object[] {
            "",
            "CN1OASISFB0003_00063",
            "CN1OASISFB1506_00093",
            "CN1OASISFB1509_00670",
            "CN1OASISFB2001_00630",
            "CN1OASISFB2505_00731",
            "CN1OASISFB3100_00658",
            "CN1OASISFB3107_00675",
            "CN1OASISFB3109_00678",
            "CN1OASISFB3113_00676",
            "CN1OASISFB3119_00684",
            "CN1OASISFB3131_00555",
            "CN1OASISFB3213_00640",
            "CN1OASISFB3217_00650",
            "CN1OASISFB3405_00663",
            "CN1OASISFB3410_00690",
            "CN1OASISFB3412_00571",
            "CN1OASISFB3505_00683",
            "CN1OASISFB3806_00529",
            "CN1OASISFC0019_00571",
            "CN1OASISFC0030_00681",
            "CN1OASISFC1008_00600",
            "CN1OASISFC1305_00676",
            "CN1OASISFC1509_00711",
            "CN1OASISFC1511_00679",
            "CN1OASISFC1514_00660",
            "CN1OASISFC1515_00580",
            "CN1OASISFC1609_00580",
            "CN1OASISFC1610_00555",
            "CN1OASISFC1805_00639",
            "CN1OASISFC1808_00082",
            "CN1OASISFC2106_00080",
            "CN1OASISFC2214_00668",
            "CN1OASISFC2506_00470",
            "CN1OASISFC3006_00084",
            "CN1OASISFC3103_00683",
            "CN1OASISFC3108_00668",
            "CN1OASISFC3113_00662",
            "CN1OASISFC3119_00597",
            "CN1OASISFC3212_00657",
            "CN1OASISFC3313_00668",
            "CN1OASISFC3318_00718",
            "CN1OASISFC3401_00667",
            "CN1OASISFC3502_00656",
            "CN1OASISFC3503_00702",
            "CN1OASISFC3505_00310",
            "CN1OASISFC3508_00345",
            "CN1OASISFC3606_00669",
            "CN1OASISFC3608_00725",
            "CN1OASISFC3611_00649",
            "CN1OASISFC3806_00685",
            "CN1OASISFC4406_00667",
            "CN1OASISFC5008_00710",
            "CN1OASISFC5313_00028",
            "CN1OASISFD0019_00622",
            "CN1OASISFD0020_00107",
            "CN1OASISFD1002_00666",
            "CN1OASISFD1108_00651",
            "CN1OASISFD1510_00668",
            "CN1OASISFD2006_00633",
            "CN1OASISFD2107_00675",
            "CN1OASISFD2303_00016",
            "CN1OASISFD2305_00057",
            "CN1OASISFD2312_00123",
            "CN1OASISFD2508_00693",
            "CN1OASISFD3103_00667",
            "CN1OASISFD3113_00686",
            "CN1OASISFD3303_00633",
            "CN1OASISFD3305_00710",
            "CN1OASISFD3608_00597",
            "CN1OASISFD3804_00657",
            "CN1OASISFD4507_00665"});
            this.cmbmapping.Location = new System.Drawing.Point(405, 35);
            this.cmbmapping.Name = "cmbmapping";
            this.cmbmapping.Size = new System.Drawing.Size(226, 21);
            this.cmbmapping.TabIndex = 2;
            this.cmbmapping.SelectedIndexChanged += new System.EventHandler(this.cmbmapping_SelectedIndexChanged);
            // 
            // cmdok
            // 
            this.cmdok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(181)))), ((int)(((byte)(73)))));
            this.cmdok.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdok.ForeColor = System.Drawing.Color.White;
            this.cmdok.Location = new System.Drawing.Point(210, 442);
            this.cmdok.Name = "cmdok";
            this.cmdok.Size = new System.Drawing.Size(87, 31);
            this.cmdok.TabIndex = 3;
            this.cmdok.Text = "OK";
            this.cmdok.UseVisualStyleBackColor = false;
            this.cmdok.Click += new System.EventHandler(this.cmdok_Click);
            // 
            // cmdcancel
            // 
            this.cmdcancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(92)))), ((int)(((byte)(115)))));
            this.cmdcancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdcancel.ForeColor = System.Drawing.Color.White;
            this.cmdcancel.Location = new System.Drawing.Point(313, 443);
            this.cmdcancel.Name = "cmdcancel";
            this.cmdcancel.Size = new System.Drawing.Size(81, 30);
            this.cmdcancel.TabIndex = 4;
            this.cmdcancel.Text = "Cancel";
            this.cmdcancel.UseVisualStyleBackColor = false;
            this.cmdcancel.Click += new System.EventHandler(this.cmdcancel_Click);
            // 
            // lblExportToFolder
            // 
            this.lblExportToFolder.AutoSize = true;
            this.lblExportToFolder.Location = new System.Drawing.Point(322, 39);
            this.lblExportToFolder.Name = "lblExportToFolder";
            this.lblExportToFolder.Size = new System.Drawing.Size(77, 13);
            this.lblExportToFolder.TabIndex = 4;
            this.lblExportToFolder.Text = "Export to folder:";
            this.lblExportToFolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Source PST path:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkUseFilters
            // 
            this.chkUseFilters.AutoSize = true;
            this.chkUseFilters.Location = new System.Drawing.Point(15, 79);
            this.chkUseFilters.Name = "chkUseFilters";
            this.chkUseFilters.Size = new System.Drawing.Size(212, 17);
            this.chkUseFilters.TabIndex = 5;
            this.chkUseFilters.Text = "Use folder filters";
            this.chkUseFilters.UseVisualStyleBackColor = true;
            this.chkUseFilters.CheckedChanged += new System.EventHandler(this.chkUseFilters_CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(149, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Guidelines";
            // 
            // pnlDataSelection
            // 
            this.pnlDataSelection.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDataSelection.Controls.Add(this.chkskipempty);
            this.pnlDataSelection.Controls.Add(this.olvFolders);
            this.pnlDataSelection.Controls.Add(this.label6);
            this.pnlDataSelection.Controls.Add(this.pnlDate);
            this.pnlDataSelection.Controls.Add(this.chkDateFilter);
            this.pnlDataSelection.Controls.Add(this.label4);
            this.pnlDataSelection.Location = new System.Drawing.Point(12, 107);
            this.pnlDataSelection.Name = "pnlDataSelection";
            this.pnlDataSelection.Size = new System.Drawing.Size(619, 330);
            this.pnlDataSelection.TabIndex = 8;
            // 
            // chkskipempty
            // 
            this.chkskipempty.AutoSize = true;
            this.chkskipempty.Checked = true;
            this.chkskipempty.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkskipempty.Location = new System.Drawing.Point(399, 182);
            this.chkskipempty.Name = "chkskipempty";
            this.chkskipempty.Size = new System.Drawing.Size(116, 17);
            this.chkskipempty.TabIndex = 30;
            this.chkskipempty.Text = "Skip folder, if total item count equal to 0";
            this.chkskipempty.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(80, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(20, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "To:";
            // 
            // startdate
            // 
            this.startdate.Location = new System.Drawing.Point(6, 14);
            this.startdate.Name = "startdate";
            this.startdate.Size = new System.Drawing.Size(207, 20);
            this.startdate.TabIndex = 9;
            // 
            // Enddate
            // 
            this.Enddate.Location = new System.Drawing.Point(6, 60);
            this.Enddate.Name = "Enddate";
            this.Enddate.Size = new System.Drawing.Size(207, 20);
            this.Enddate.TabIndex = 10;
            // 
            // pnlDate
            // 
            this.pnlDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDate.Controls.Add(this.label5);
            this.pnlDate.Controls.Add(this.startdate);
            this.pnlDate.Controls.Add(this.Enddate);
            this.pnlDate.Location = new System.Drawing.Point(396, 61);
            this.pnlDate.Name = "pnlDate";
            this.pnlDate.Size = new System.Drawing.Size(218, 100);
            this.pnlDate.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 302);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(55, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Star © HN";
            // 
            // chkDateFilter
            // 
            this.chkDateFilter.AutoSize = true;
            this.chkDateFilter.Location = new System.Drawing.Point(396, 38);
            this.chkDateFilter.Name = "chkDateFilter";
            this.chkDateFilter.Size = new System.Drawing.Size(74, 17);
            this.chkDateFilter.TabIndex = 8;
            this.chkDateFilter.Text = "Date filters";
            this.chkDateFilter.UseVisualStyleBackColor = true;
            // 
            // olvFolders
            // 
            this.olvFolders.AllColumns.Add(this.olvcboxfolder);
            this.olvFolders.AllColumns.Add(this.olvcboxitemcount);
            this.olvFolders.AllowColumnReorder = true;
            this.olvFolders.AllowDrop = true;
            this.olvFolders.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.olvFolders.CellEditUseWholeCell = false;
            this.olvFolders.CheckBoxes = true;
            this.olvFolders.CheckedAspectName = "folderFilter";
            this.olvFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.olvcboxfolder,
            this.olvcboxitemcount});
            this.olvFolders.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvFolders.FullRowSelect = true;
            this.olvFolders.GridLines = true;
            this.olvFolders.HeaderUsesThemes = true;
            this.olvFolders.HeaderWordWrap = true;
            this.olvFolders.HideSelection = false;
            this.olvFolders.HighlightBackgroundColor = System.Drawing.Color.Empty;
            this.olvFolders.HighlightForegroundColor = System.Drawing.Color.Empty;
            this.olvFolders.IncludeColumnHeadersInCopy = true;
            this.olvFolders.Location = new System.Drawing.Point(5, 38);
            this.olvFolders.Name = "olvFolders";
            this.olvFolders.RowHeight = 20;
            this.olvFolders.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.Submenu;
            this.olvFolders.ShowGroups = false;
            this.olvFolders.ShowImagesOnSubItems = true;
            this.olvFolders.Size = new System.Drawing.Size(388, 257);
            this.olvFolders.TabIndex = 29;
            this.olvFolders.UseCompatibleStateImageBehavior = false;
            this.olvFolders.UseSubItemCheckBoxes = true;
            this.olvFolders.View = System.Windows.Forms.View.Details;
            this.olvFolders.VirtualMode = true;
            // 
            // olvcboxfolder
            // 
            this.olvcboxfolder.AspectName = "folderPath";
            this.olvcboxfolder.FillsFreeSpace = true;
            this.olvcboxfolder.HeaderCheckBox = true;
            this.olvcboxfolder.Text = "Foldername";
            this.olvcboxfolder.Width = 264;
            // 
            // olvcboxitemcount
            // 
            this.olvcboxitemcount.AspectName = "itemCount";
            this.olvcboxitemcount.Text = "Total Item count";
            this.olvcboxitemcount.Width = 100;
            // 
            // Mapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(646, 476);
            this.Controls.Add(this.pnlDataSelection);
            this.Controls.Add(this.chkUseFilters);
            this.Controls.Add(this.cmbmapping);
            this.Controls.Add(this.lblExportToFolder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtexport);
            this.Controls.Add(this.cmdcancel);
            this.Controls.Add(this.cmdok);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(oResources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMapping";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mapping";
            this.Load += new System.EventHandler(this.frmMapping_Load);
            this.pnlDataSelection.ResumeLayout(false);
            this.pnlDataSelection.PerformLayout();
            this.pnlDate.ResumeLayout(false);
            this.pnlDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvFolders)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public Mapping()
        {
            this.InitializeComponent();
        }

        public sourceFileList NodeData {
            get { return oSourceFileList; }
            set { this.oSourceFileList = value; }
        }

        public List<clsFolderList> FolderList {
            get { return oSelectedFolderlist; }
            set { this.oSelectedFolderlist = value; }
        }

        public bool changeAction {
            get { return bIsChanged; }
            set { this.bIsChanged = value; }
        }

        public string OutlookMappingText {
            get { return this.sOutlookMappingText; }
            set { this.sOutlookMappingText = value; }
        }

        public string CurrentPSTFile {
            get { return this.sCurrentPSTFile; }
            set { this.sCurrentPSTFile = value; }
        }

        public List<string> MailBoxList {
            get { return MailIDList; }
            set { MailIDList = value; }
        }

        private void frmMapping_Load(object sender, System.EventArgs e)
        {
            this.changeAction = false;
            // NodeData must already be set here; it is read without a null check.
            txtexport.Text = NodeData.FilePath;
            if ((FolderList == null)) {
                FolderList = new List<clsFolderList>();
            }
            // A supplied mailbox list replaces the designer items. A blank first entry is kept, so
            // the user can still make no choice, which OK rejects.
            if ((MailBoxList != null)) {
                cmbmapping.Items.Clear();
                cmbmapping.Items.Add("");
                foreach (string MailID in MailBoxList) {
                    cmbmapping.Items.Add(MailID);
                }
            }
            // FindStringExact returns -1 when the saved text matches no item, which leaves the
            // combo box with no selection.
            cmbmapping.SelectedIndex = cmbmapping.FindStringExact(this.OutlookMappingText);
            if ((NodeData.applyfilter)) {
                chkUseFilters.Checked = true;
                pnlDataSelection.Enabled = true;
                // Reuses the folder list saved on an earlier OK so its tick states reappear.
                // LoadFolder rereads the PST only if this list is empty, and lists nothing if it
                // is null.
                FolderList = NodeData.Folder;
                this.LoadFolder();
            } else {
                pnlDataSelection.Enabled = false;
            }
        }

        private void cmdcancel_Click(object sender, System.EventArgs e)
        {
            // Cancel leaves NodeData unchanged.
            this.changeAction = false;
            this.Close();
        }

        private void cmdok_Click(object sender, System.EventArgs e)
        {
            // The combo box is DropDownList, so Text is always one of its items; the blank item
            // counts as no mailbox.
            string MailBoxtext = cmbmapping.Text;
            this.OutlookMappingText = MailBoxtext;
            if (!string.IsNullOrEmpty(this.OutlookMappingText)) {
                NodeData.Mailbox = this.OutlookMappingText;
                // With filters off, only the applyfilter and datefilter flags are cleared, and any
                // folder list or date range stored earlier in NodeData is left in place. With
                // filters on, reloaded is also reset to false.
                if (chkUseFilters.Checked) {
                    NodeData.reloaded = false;
                    NodeData.applyfilter = true;
                    NodeData.Folder = this.FolderList;
                    // The picker range is stored whether or not the date filter is ticked; only
                    // the datefilter flag differs between the two branches.
                    if (chkDateFilter.Checked) {
                        NodeData.datefilter = true;
                        clsDateFilter FillDateFilter = new clsDateFilter();
                        FillDateFilter.startdate = startdate.Value;
                        FillDateFilter.enddate = Enddate.Value;
                        NodeData.clsDateFiler = FillDateFilter;
                    } else {
                        NodeData.datefilter = false;
                        clsDateFilter FillDateFilter = new clsDateFilter();
                        FillDateFilter.startdate = startdate.Value;
                        FillDateFilter.enddate = Enddate.Value;
                        NodeData.clsDateFiler = FillDateFilter;
                    }
                } else {
                    NodeData.applyfilter = false;
                    NodeData.datefilter = false;
                }
                // The skip-empty choice is saved even when folder filters are off.
                NodeData.skipempty = chkskipempty.Checked;
                this.changeAction = true;
                this.Close();
            } else {
                MessageBox.Show("Please select MailBox");
                cmbmapping.Focus();
            }
        }

        /// <summary>
        /// Walks the root's direct subfolders and recurses through ReadSubFolders. Each folder
        /// becomes one pre-ticked clsFolderList appended to FolderList, parents before children,
        /// depth first. If reading a folder throws, that folder and its subtree are skipped and the
        /// next sibling is tried.
        /// </summary>
        private void ReadPSTFolders(PersonalStorage pst)
        {
            FolderInfoCollection folderInfoCollection = pst.RootFolder.GetSubFolders();
            int itemcount = 0;
            clsFolderList oNewObject = null;
            foreach (FolderInfo folderInfo in folderInfoCollection) {
                try {
                    itemcount = folderInfo.ContentCount;
                    oNewObject = new clsFolderList();
                    oNewObject.folderInfo = folderInfo;
                    oNewObject.folderPath = folderInfo.RetrieveFullPath();
                    // The substrings listed here are removed from, or replaced in, the displayed
                    // path only; folderInfo still refers to the actual folder.
                    oNewObject.folderPath = oNewObject.folderPath.Replace("Outlook Data File", "");
                    oNewObject.folderPath = oNewObject.folderPath.Replace("－", "");
                    oNewObject.folderPath = oNewObject.folderPath.Replace("Ⅱ", "");
                    oNewObject.folderPath = oNewObject.folderPath.Replace("Outlook Data File", "");
                    oNewObject.folderPath = oNewObject.folderPath.Replace("童ㄼ獠敤瑩", "");
                    oNewObject.folderPath = oNewObject.folderPath.Replace("童ㄼ獠敤瑩", "");
                    oNewObject.folderPath = oNewObject.folderPath.Replace("銨歶桾", "");
                    oNewObject.folderPath = oNewObject.folderPath.Replace("銨歶桾", "");
                    oNewObject.folderPath = oNewObject.folderPath.Replace("壆㝰ㄿ彤㜧", "」");
                    oNewObject.folderPath = oNewObject.folderPath.Replace("〚敄瑲潩⁬楆敬㨳⸺敄瑲潩攭楸∲", "");
                    oNewObject.folderPath = oNewObject.folderPath.Replace("〚敄瑲潩⁬楆敬㨳⸺敄瑲潩∭獯ㄮ", "」");
                    oNewObject.folderPath = oNewObject.folderPath.Replace("䄺楆敬", "」");
                    oNewObject.itemCount = itemcount;
                    oNewObject.folderFilter = true;
                    // A folder whose cleaned path ends up empty is not listed, but its subfolders
                    // are still read on the next line.
                    if (!string.IsNullOrEmpty(oNewObject.folderPath)) {
                        FolderList.Add(oNewObject);
                    }
                    ReadSubFolders(pst, folderInfo);
                } catch (Exception ex) {
                }
            }
        }

        /// <summary>
        /// Does the same as ReadPSTFolders one level down and recurses until a folder has no
        /// subfolders. The outer try means that failing to list one folder's children ends only
        /// that branch.
        /// </summary>
        private void ReadSubFolders(PersonalStorage pst, FolderInfo folderInfo)
        {
            try {
                FolderInfoCollection folderInfoCollection = folderInfo.GetSubFolders();
                int itemcount = 0;
                clsFolderList oNewObject = null;
                foreach (FolderInfo folderInfo2 in folderInfoCollection) {
                    try {
                        itemcount = folderInfo2.ContentCount;
                        oNewObject = new clsFolderList();
                        oNewObject.folderInfo = folderInfo2;
                        oNewObject.folderPath = folderInfo2.RetrieveFullPath();
                        oNewObject.folderPath = oNewObject.folderPath.Replace("－", "");
                        oNewObject.folderPath = oNewObject.folderPath.Replace("Ⅱ", "");
                        oNewObject.folderPath = oNewObject.folderPath.Replace("Outlook Data File", "");
                        oNewObject.folderPath = oNewObject.folderPath.Replace("童ㄼ獠敤瑩", "");
                        oNewObject.folderPath = oNewObject.folderPath.Replace("童ㄼ獠敤瑩", "");
                        oNewObject.folderPath = oNewObject.folderPath.Replace("銨歶桾", "");
                        oNewObject.folderPath = oNewObject.folderPath.Replace("銨歶桾", "");
                        oNewObject.folderPath = oNewObject.folderPath.Replace("壆㝰ㄿ彤㜧", "」");
                        oNewObject.folderPath = oNewObject.folderPath.Replace("〚敄瑲潩⁬楆敬㨳⸺敄瑲潩攭楸∲", "");
                        oNewObject.folderPath = oNewObject.folderPath.Replace("〚敄瑲潩⁬楆敬㨳⸺敄瑲潩∭獯ㄮ", "」");
                        oNewObject.folderPath = oNewObject.folderPath.Replace("䄺楆敬", "」");
                        oNewObject.itemCount = itemcount;
                        oNewObject.folderFilter = true;
                        if (!string.IsNullOrEmpty(oNewObject.folderPath)) {
                            FolderList.Add(oNewObject);
                        }
                        ReadSubFolders(pst, folderInfo2);
                    } catch (Exception ex) {
                    }
                }
            } catch (Exception ex) {
            }
        }

        private void cmbmapping_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Clears the view, fills FolderList from the PST when the list is empty and the file
        /// exists, then adds every entry to the view. A non-empty list is shown as it is, so
        /// reopening the dialog or toggling the filter box does not reread the file and keeps the
        /// user's ticks.
        /// </summary>
        public void LoadFolder()
        {
            olvFolders.ClearObjects();
            if (FolderList != null) {
                if (FolderList.Count() == 0 && File.Exists(NodeData.FilePath)) {
                    try {
                        // If the file cannot be opened or read, the error text is shown and
                        // whatever was collected before the failure is still listed below.
                        using (pstfile = PersonalStorage.FromFile(NodeData.FilePath)) {
                            this.ReadPSTFolders(pstfile);
                            this.pstfile.Dispose();
                        }
                    } catch (Exception ex) {
                        MessageBox.Show(ex.Message);
                    }
                }
                try {
                    foreach (clsFolderList oFolderItem in FolderList) {
                        olvFolders.AddObject(oFolderItem);
                    }
                } catch {
                }
            }
        }

        /// <summary>
        /// Ticking the box again calls LoadFolder, which rebuilds the view from the existing
        /// FolderList. Unticking only disables the panel; the list and its ticks are kept.
        /// </summary>
        private void chkUseFilters_CheckedChanged(object sender, EventArgs e)
        {
            if (chkUseFilters.Checked) {
                pnlDataSelection.Enabled = true;
                this.LoadFolder();
            } else {
                pnlDataSelection.Enabled = false;
            }
        }
    }
}
