using System;
using System.Windows.Forms;

namespace SoltaRio
{
    public class AboutBox : Form
    {
        public Product pd { get; set; }
        public Lisense lc { get; set; }

        private System.ComponentModel.IContainer components = null;
        private Label lbl_title;
        private Label lbl_version;
        private Label lbl_license;
        private LinkLabel lnk_about;
        private Button btn_ok;

        public AboutBox()
        {
            InitializeComponent();
        }

        private void AboutBox_Load(object sender, EventArgs e)
        {
            if (pd != null)
            {
                this.Text = "About " + pd.pd_title;
                lbl_title.Text = pd.pd_title;
                lbl_version.Text = "Version " + pd.pd_version;
                lnk_about.Text = pd.pd_about_url;
            }
            if (lc != null && !string.IsNullOrEmpty(lc.email_id))
            {
                lbl_license.Text = "Licensed: " + lc.Plan + Environment.NewLine + "E-mail: " + lc.email_id + Environment.NewLine + "Expires: " + lc.expire_date;
            }
            else
            {
                lbl_license.Text = "Trial version (unregistered)";
            }
        }

        private void lnk_about_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (pd != null && !string.IsNullOrEmpty(pd.pd_about_url))
                {
                    System.Diagnostics.Process.Start(pd.pd_about_url);
                }
            }
            catch
            {
            }
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lbl_title = new Label();
            lbl_version = new Label();
            lbl_license = new Label();
            lnk_about = new LinkLabel();
            btn_ok = new Button();
            this.SuspendLayout();
            // lbl_title
            lbl_title.Font = new System.Drawing.Font("Microsoft Sans Serif", 12.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            lbl_title.ForeColor = System.Drawing.Color.Black;
            lbl_title.Location = new System.Drawing.Point(15, 15);
            lbl_title.Name = "lbl_title";
            lbl_title.Size = new System.Drawing.Size(380, 25);
            lbl_title.TabIndex = 0;
            lbl_title.Text = "";
            // lbl_version
            lbl_version.ForeColor = System.Drawing.Color.Black;
            lbl_version.Location = new System.Drawing.Point(15, 45);
            lbl_version.Name = "lbl_version";
            lbl_version.Size = new System.Drawing.Size(380, 20);
            lbl_version.TabIndex = 1;
            lbl_version.Text = "";
            // lbl_license
            lbl_license.ForeColor = System.Drawing.Color.Black;
            lbl_license.Location = new System.Drawing.Point(15, 75);
            lbl_license.Name = "lbl_license";
            lbl_license.Size = new System.Drawing.Size(380, 50);
            lbl_license.TabIndex = 2;
            lbl_license.Text = "";
            // lnk_about
            lnk_about.Location = new System.Drawing.Point(15, 130);
            lnk_about.Name = "lnk_about";
            lnk_about.Size = new System.Drawing.Size(380, 20);
            lnk_about.TabIndex = 3;
            lnk_about.TabStop = true;
            lnk_about.Text = "";
            lnk_about.LinkClicked += new LinkLabelLinkClickedEventHandler(lnk_about_LinkClicked);
            // btn_ok
            btn_ok.BackColor = System.Drawing.Color.Gray;
            btn_ok.DialogResult = DialogResult.OK;
            btn_ok.FlatStyle = FlatStyle.Flat;
            btn_ok.ForeColor = System.Drawing.Color.White;
            btn_ok.Location = new System.Drawing.Point(295, 160);
            btn_ok.Name = "btn_ok";
            btn_ok.Size = new System.Drawing.Size(100, 30);
            btn_ok.TabIndex = 4;
            btn_ok.Text = "OK";
            btn_ok.UseVisualStyleBackColor = false;
            btn_ok.Click += new EventHandler(btn_ok_Click);
            // AboutBox
            this.AcceptButton = btn_ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(410, 205);
            this.Controls.Add(lbl_title);
            this.Controls.Add(lbl_version);
            this.Controls.Add(lbl_license);
            this.Controls.Add(lnk_about);
            this.Controls.Add(btn_ok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.Load += new EventHandler(AboutBox_Load);
            this.ResumeLayout(false);
        }
    }
}
