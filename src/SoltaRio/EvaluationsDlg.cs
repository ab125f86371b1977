/*
 * Shows a modal evaluation dialog offering four choices. Continue closes only this dialog, Exit
 * ends the whole application, Buy opens the product's purchase address through the shell, and
 * Activate opens ActivationForm modally with the same product and license. ProductInfo must be set
 * before the form loads, because Load and Buy both read it. Control names, texts and resource keys
 * come from StringLookup.ResourceTable.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

namespace SoltaRio
{
    public class EvaluationsDlg : global::System.Windows.Forms.Form
    {
        private global::System.ComponentModel.IContainer components;

        private global::System.Windows.Forms.Label lblTitle;

        private global::System.Windows.Forms.Button btnContinue;

        private global::System.Windows.Forms.Button btnBuy;

        private global::System.Windows.Forms.Button btnExit;

        private global::System.Windows.Forms.Panel pnlTopLine;

        private global::System.Windows.Forms.Button btnActivate;

        private global::System.Windows.Forms.PictureBox picHeader;

        private global::System.Windows.Forms.Panel pnlBottomLine;

        /// <summary>
        /// Read by nothing in this form except the Activate handler, which passes it on.
        /// </summary>
        private Lisense license;

        private Product product;

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(EvaluationsDlg));
            this.lblTitle = new global::System.Windows.Forms.Label();
            this.pnlTopLine = new global::System.Windows.Forms.Panel();
            this.btnExit = new global::System.Windows.Forms.Button();
            this.btnBuy = new global::System.Windows.Forms.Button();
            this.btnContinue = new global::System.Windows.Forms.Button();
            this.btnActivate = new global::System.Windows.Forms.Button();
            this.picHeader = new global::System.Windows.Forms.PictureBox();
            this.pnlBottomLine = new global::System.Windows.Forms.Panel();
            global::System.ComponentModel.ISupportInitialize headerInit = this.picHeader;
            headerInit.BeginInit();
            base.SuspendLayout();
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = global::System.Drawing.Color.Transparent;
            this.lblTitle.Font = new global::System.Drawing.Font(StringLookup.ResourceTable.ResolveString(0), 12.75f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Pixel, 0);
            this.lblTitle.Location = new global::System.Drawing.Point(12, 91);
            this.lblTitle.Name = StringLookup.ResourceTable.ResolveString(44);
            this.lblTitle.Size = new global::System.Drawing.Size(133, 16);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = StringLookup.ResourceTable.ResolveString(60);
            this.pnlTopLine.BackColor = global::System.Drawing.SystemColors.ActiveCaption;
            this.pnlTopLine.Location = new global::System.Drawing.Point(0, 53);
            this.pnlTopLine.Name = StringLookup.ResourceTable.ResolveString(106);
            this.pnlTopLine.Size = new global::System.Drawing.Size(434, 1);
            this.pnlTopLine.TabIndex = 11;
            this.btnExit.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(StringLookup.ResourceTable.ResolveString(122));
            this.btnExit.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExit.Location = new global::System.Drawing.Point(307, 174);
            this.btnExit.Name = StringLookup.ResourceTable.ResolveString(152);
            this.btnExit.Size = new global::System.Drawing.Size(98, 26);
            this.btnExit.TabIndex = 6;
            this.btnExit.Text = StringLookup.ResourceTable.ResolveString(170);
            this.btnExit.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new global::System.EventHandler(btnExit_Click);
            this.btnBuy.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnBuy.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(StringLookup.ResourceTable.ResolveString(192));
            this.btnBuy.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBuy.Location = new global::System.Drawing.Point(124, 174);
            this.btnBuy.Name = StringLookup.ResourceTable.ResolveString(222);
            this.btnBuy.Size = new global::System.Drawing.Size(92, 26);
            this.btnBuy.TabIndex = 5;
            this.btnBuy.Text = StringLookup.ResourceTable.ResolveString(240);
            this.btnBuy.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnBuy.UseVisualStyleBackColor = true;
            this.btnBuy.Click += new global::System.EventHandler(btnBuy_Click);
            this.btnContinue.BackColor = global::System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnContinue.FlatAppearance.BorderColor = global::System.Drawing.Color.FromArgb(224, 224, 224);
            this.btnContinue.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnContinue.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(StringLookup.ResourceTable.ResolveString(266));
            this.btnContinue.Location = new global::System.Drawing.Point(30, 174);
            this.btnContinue.Name = StringLookup.ResourceTable.ResolveString(296);
            this.btnContinue.Size = new global::System.Drawing.Size(88, 26);
            this.btnContinue.TabIndex = 4;
            this.btnContinue.Text = StringLookup.ResourceTable.ResolveString(314);
            this.btnContinue.TextImageRelation = global::System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnContinue.UseVisualStyleBackColor = false;
            this.btnContinue.Click += new global::System.EventHandler(btnContinue_Click);
            this.btnActivate.FlatStyle = global::System.Windows.Forms.FlatStyle.Flat;
            this.btnActivate.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
            this.btnActivate.Location = new global::System.Drawing.Point(217, 174);
            this.btnActivate.Name = StringLookup.ResourceTable.ResolveString(330);
            this.btnActivate.Size = new global::System.Drawing.Size(87, 26);
            this.btnActivate.TabIndex = 43;
            this.btnActivate.Text = StringLookup.ResourceTable.ResolveString(348);
            this.btnActivate.TextImageRelation = global::System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnActivate.UseVisualStyleBackColor = true;
            this.btnActivate.Click += new global::System.EventHandler(btnActivate_Click);
            this.picHeader.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.picHeader.Image = (global::System.Drawing.Image)componentResourceManager.GetObject(StringLookup.ResourceTable.ResolveString(376));
            this.picHeader.Location = new global::System.Drawing.Point(0, 0);
            this.picHeader.Name = StringLookup.ResourceTable.ResolveString(414);
            this.picHeader.Size = new global::System.Drawing.Size(434, 50);
            this.picHeader.SizeMode = global::System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picHeader.TabIndex = 44;
            this.picHeader.TabStop = false;
            this.pnlBottomLine.BackColor = global::System.Drawing.SystemColors.ActiveCaption;
            this.pnlBottomLine.Location = new global::System.Drawing.Point(-1, 163);
            this.pnlBottomLine.Name = StringLookup.ResourceTable.ResolveString(440);
            this.pnlBottomLine.Size = new global::System.Drawing.Size(434, 1);
            this.pnlBottomLine.TabIndex = 45;
            base.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.Color.White;
            base.ClientSize = new global::System.Drawing.Size(434, 212);
            base.Controls.Add(this.pnlBottomLine);
            base.Controls.Add(this.picHeader);
            base.Controls.Add(this.btnActivate);
            base.Controls.Add(this.pnlTopLine);
            base.Controls.Add(this.btnExit);
            base.Controls.Add(this.btnBuy);
            base.Controls.Add(this.btnContinue);
            base.Controls.Add(this.lblTitle);
            base.Icon = (global::System.Drawing.Icon)componentResourceManager.GetObject(StringLookup.ResourceTable.ResolveString(456));
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = StringLookup.ResourceTable.ResolveString(480);
            base.ShowInTaskbar = false;
            base.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringLookup.ResourceTable.ResolveString(512);
            base.Load += new global::System.EventHandler(EvaluationsDlg_Load);
            headerInit.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public Lisense License
        {
            get
            {
                return this.license;
            }
            set
            {
                this.license = value;
            }
        }

        public Product ProductInfo
        {
            get
            {
                return this.product;
            }
            set
            {
                this.product = value;
            }
        }

        public EvaluationsDlg()
        {
            this.InitializeComponent();
        }

        private void btnExit_Click(object o, global::System.EventArgs _)
        {
            // Unlike Continue, this ends the message loop for every open form, not just this
            // dialog.
            global::System.Windows.Forms.Application.Exit();
        }

        private void btnContinue_Click(object o, global::System.EventArgs _)
        {
            base.Close();
        }

        private void btnBuy_Click(object o, global::System.EventArgs _)
        {
            // A null or empty address makes the button do nothing.
            if (!global::System.String.IsNullOrEmpty(this.ProductInfo.pd_buyurl))
            {
                // Any failure to launch the address is swallowed, so the dialog simply stays open.
                try { global::System.Diagnostics.Process.Start(this.ProductInfo.pd_buyurl); } catch { }
            }
        }

        private void EvaluationsDlg_Load(object o, global::System.EventArgs _)
        {
            // Appends to the designer text, so the label reads that text followed by the product
            // title.
            this.lblTitle.Text += this.ProductInfo.pd_title;
        }

        private void btnActivate_Click(object o, global::System.EventArgs _)
        {
            ActivationForm activationForm = new ActivationForm();
            activationForm.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            activationForm.pd = this.ProductInfo;
            activationForm.lc = this.License;
            activationForm.FormClosed += new FormClosedEventHandler(ActivationForm_FormClosed);
            // Blocks until the activation form closes; this dialog then stays open whatever the
            // outcome.
            activationForm.ShowDialog();
        }

        private static void ActivationForm_FormClosed(object o, global::System.Windows.Forms.FormClosedEventArgs _)
        {
        }
    }
}
