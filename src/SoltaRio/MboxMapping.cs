/*
 * A fixed dialog maps one source node to a mailbox name picked from a drop-down list. Before
 * showing it, the caller sets NodeData, and can also set MailBoxList and OutlookMappingText.
 * Loading fills the read-only path box and the list, then preselects the current mapping. Map
 * writes the choice into NodeData.Mailbox and sets changeAction, which the caller can read after
 * closing to learn whether anything changed.
 */
using Aspose.Email.Storage.Pst;
using System.Windows.Forms;
using System.Collections.Generic;
using System;
using System.ComponentModel;

namespace SoltaRio
{
    public class MboxMapping : Form
    {
        PersonalStorage pst;
        private IContainer components;
        private Label label5;
        private TextBox txtFolderPath;
        private ComboBox cmbMailboxName;
        private Button btnMap;
        private Button btnCancel;
        private Label label2;
        private Label label1;
        sourceFileList _nodeData;
        List<clsFolderList> _FolderList;
        /// <summary>
        /// True only after a successful Map; Load and Cancel both reset it to false.
        /// </summary>
        bool _changeAction = false;
        string _outlookMappingText;
        string _CurrentPSTFile;
        List<string> _mailBoxList;
        public MboxMapping()
        {
            InitializeComponent();
        }

        public sourceFileList NodeData
        {
            get { return _nodeData; }
            set { _nodeData = value; }
        }

        public List<clsFolderList> FolderList
        {
            get { return _FolderList; }
            set { _FolderList = value; }
        }

        public bool changeAction
        {
            get { return _changeAction; }
            set { _changeAction = value; }
        }

        public string OutlookMappingText
        {
            get { return _outlookMappingText; }
            set { _outlookMappingText = value; }
        }

        public string CurrentPSTFile
        {
            get { return _CurrentPSTFile; }
            set { _CurrentPSTFile = value; }
        }
        public List<string> MailBoxList
        {
            get { return _mailBoxList; }
            set { _mailBoxList = value; }
        }

        private void MboxMapping_Load(object sender, EventArgs e)
        {
            _changeAction = false;
            // NodeData must be set before the form loads, because its FilePath is read here
            // without a null check.
            txtFolderPath.Text = NodeData.FilePath;
            if (FolderList == null)
            {
                FolderList = new List<clsFolderList>();
            }
            // A supplied MailBoxList replaces the built-in entries, keeping a blank first item.
            if (MailBoxList != null)
            {
                cmbMailboxName.Items.Clear();
                cmbMailboxName.Items.Add("");
                foreach (var mailBox in MailBoxList)
                {
                    cmbMailboxName.Items.Add(mailBox);
                }
            }
            // FindStringExact returns -1 when the text is absent, so an unmatched or null mapping
            // leaves nothing selected.
            cmbMailboxName.SelectedIndex = cmbMailboxName.FindStringExact(OutlookMappingText);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _changeAction = false;
            this.Close();
        }

        private void btnMap_Click(object sender, EventArgs e)
        {
            var mailbox = cmbMailboxName.Text;
            OutlookMappingText = mailbox;
            // The list is drop-down only, so empty text means the blank item or no selection, and
            // the dialog stays open with a message.
            if (!string.IsNullOrEmpty(OutlookMappingText))
            {
                NodeData.Mailbox = OutlookMappingText;
                _changeAction = true;
                this.Close();
            }
            else
            {
                MessageBox.Show(StringLookup.ResourceTable.ResolveString(10202));
                cmbMailboxName.Focus();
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

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MboxMapping));
            this.label5 = new System.Windows.Forms.Label();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.cmbMailboxName = new System.Windows.Forms.ComboBox();
            this.btnMap = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.label5.Location = new System.Drawing.Point(9, 7);
            this.label5.Name = StringLookup.ResourceTable.ResolveString(44);
            this.label5.Size = new System.Drawing.Size(258, 21);
            this.label5.TabIndex = 0;
            this.label5.Text = StringLookup.ResourceTable.ResolveString(10294);
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtFolderPath.Enabled = false;
            this.txtFolderPath.Location = new System.Drawing.Point(108, 36);
            this.txtFolderPath.Name = StringLookup.ResourceTable.ResolveString(5164);
            this.txtFolderPath.Size = new System.Drawing.Size(226, 20);
            this.txtFolderPath.TabIndex = 1;
            this.cmbMailboxName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMailboxName.FormattingEnabled = true;
            this.cmbMailboxName.Items.AddRange(new object[]{
            "",
            StringLookup.ResourceTable.ResolveString(7336),
            StringLookup.ResourceTable.ResolveString(7362),
            StringLookup.ResourceTable.ResolveString(7392),
            StringLookup.ResourceTable.ResolveString(7444),
            StringLookup.ResourceTable.ResolveString(7464),
            StringLookup.ResourceTable.ResolveString(7516),
            StringLookup.ResourceTable.ResolveString(7550),
            StringLookup.ResourceTable.ResolveString(7578),
            StringLookup.ResourceTable.ResolveString(7612),
            StringLookup.ResourceTable.ResolveString(7652),
            StringLookup.ResourceTable.ResolveString(7698),
            StringLookup.ResourceTable.ResolveString(7728),
            StringLookup.ResourceTable.ResolveString(7760),
            StringLookup.ResourceTable.ResolveString(7798),
            StringLookup.ResourceTable.ResolveString(7834),
            StringLookup.ResourceTable.ResolveString(7884),
            StringLookup.ResourceTable.ResolveString(7934),
            StringLookup.ResourceTable.ResolveString(7974),
            StringLookup.ResourceTable.ResolveString(8000),
            StringLookup.ResourceTable.ResolveString(8024),
            StringLookup.ResourceTable.ResolveString(8054),
            StringLookup.ResourceTable.ResolveString(8092),
            StringLookup.ResourceTable.ResolveString(8122),
            StringLookup.ResourceTable.ResolveString(8160),
            StringLookup.ResourceTable.ResolveString(8190),
            StringLookup.ResourceTable.ResolveString(8228),
            StringLookup.ResourceTable.ResolveString(8250),
            StringLookup.ResourceTable.ResolveString(8270),
            StringLookup.ResourceTable.ResolveString(8286),
            StringLookup.ResourceTable.ResolveString(8300),
            StringLookup.ResourceTable.ResolveString(8344),
            StringLookup.ResourceTable.ResolveString(8370),
            StringLookup.ResourceTable.ResolveString(8390),
            StringLookup.ResourceTable.ResolveString(8416),
            StringLookup.ResourceTable.ResolveString(8448),
            StringLookup.ResourceTable.ResolveString(8486),
            StringLookup.ResourceTable.ResolveString(8508),
            StringLookup.ResourceTable.ResolveString(8532),
            StringLookup.ResourceTable.ResolveString(8562),
            StringLookup.ResourceTable.ResolveString(8604),
            StringLookup.ResourceTable.ResolveString(8624),
            StringLookup.ResourceTable.ResolveString(8648),
            StringLookup.ResourceTable.ResolveString(8668),
            StringLookup.ResourceTable.ResolveString(8686),
            StringLookup.ResourceTable.ResolveString(8706),
            StringLookup.ResourceTable.ResolveString(8726),
            StringLookup.ResourceTable.ResolveString(8752),
            StringLookup.ResourceTable.ResolveString(8776),
            StringLookup.ResourceTable.ResolveString(8822),
            StringLookup.ResourceTable.ResolveString(8842),
            StringLookup.ResourceTable.ResolveString(8874),
            StringLookup.ResourceTable.ResolveString(8922),
            StringLookup.ResourceTable.ResolveString(8950),
            StringLookup.ResourceTable.ResolveString(8972),
            StringLookup.ResourceTable.ResolveString(9000),
            StringLookup.ResourceTable.ResolveString(9034),
            StringLookup.ResourceTable.ResolveString(9074),
            StringLookup.ResourceTable.ResolveString(9098),
            StringLookup.ResourceTable.ResolveString(9124),
            StringLookup.ResourceTable.ResolveString(9156),
            StringLookup.ResourceTable.ResolveString(9200),
            StringLookup.ResourceTable.ResolveString(9226),
            StringLookup.ResourceTable.ResolveString(9262),
            StringLookup.ResourceTable.ResolveString(9310),
            StringLookup.ResourceTable.ResolveString(9334),
            StringLookup.ResourceTable.ResolveString(9378),
            StringLookup.ResourceTable.ResolveString(9394),
            StringLookup.ResourceTable.ResolveString(9410),
            StringLookup.ResourceTable.ResolveString(9436),
            StringLookup.ResourceTable.ResolveString(9450),
            StringLookup.ResourceTable.ResolveString(9496)});
            this.cmbMailboxName.Location = new System.Drawing.Point(108, 85);
            this.cmbMailboxName.Name = StringLookup.ResourceTable.ResolveString(4622);
            this.cmbMailboxName.Size = new System.Drawing.Size(226, 21);
            this.cmbMailboxName.TabIndex = 2;
            this.btnMap.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(181)))), ((int)(((byte)(73)))));
            this.btnMap.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMap.ForeColor = System.Drawing.Color.White;
            this.btnMap.Location = new System.Drawing.Point(83, 138);
            this.btnMap.Name = StringLookup.ResourceTable.ResolveString(296);
            this.btnMap.Size = new System.Drawing.Size(87, 31);
            this.btnMap.TabIndex = 3;
            this.btnMap.Text = StringLookup.ResourceTable.ResolveString(9508);
            this.btnMap.UseVisualStyleBackColor = false;
            this.btnMap.Click += new System.EventHandler(this.btnMap_Click);
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(92)))), ((int)(((byte)(115)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(186, 139);
            this.btnCancel.Name = StringLookup.ResourceTable.ResolveString(222);
            this.btnCancel.Size = new System.Drawing.Size(81, 30);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = StringLookup.ResourceTable.ResolveString(4516);
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 88);
            this.label2.Name = StringLookup.ResourceTable.ResolveString(4786);
            this.label2.Size = new System.Drawing.Size(77, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = StringLookup.ResourceTable.ResolveString(9516);
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 39);
            this.label1.Name = StringLookup.ResourceTable.ResolveString(4666);
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = StringLookup.ResourceTable.ResolveString(10368);
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(361, 193);
            this.Controls.Add(this.cmbMailboxName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFolderPath);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnMap);
            this.Controls.Add(this.label5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringLookup.ResourceTable.ResolveString(456))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringLookup.ResourceTable.ResolveString(10390);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringLookup.ResourceTable.ResolveString(10130);
            this.Load += new System.EventHandler(this.MboxMapping_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
