using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Windows.Forms;

namespace SoltaRio
{
    public class ActivationForm : Form
    {
        public Product pd { get; set; }
        public Lisense lc { get; set; }
        private string activation_url = "https://activation.example.com/activate";

        private System.ComponentModel.IContainer components = null;
        private Label lbl_email;
        private TextBox txt_email;
        private Label lbl_serial;
        private TextBox txt_serial;
        private Button btn_activate;
        private Button btn_cancel;
        private Label lbl_status;

        public ActivationForm()
        {
            InitializeComponent();
        }

        private void ActivationForm_Load(object sender, EventArgs e)
        {
            if (pd != null)
            {
                this.Text = "Activate " + pd.pd_title;
            }
            if (lc != null)
            {
                txt_email.Text = lc.email_id;
            }
        }

        private void btn_activate_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txt_email.Text.Trim()))
            {
                lbl_status.Text = "Please enter licence e-mail";
                txt_email.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txt_serial.Text.Trim()))
            {
                lbl_status.Text = "Please enter serial number";
                txt_serial.Focus();
                return;
            }
            btn_activate.Enabled = false;
            lbl_status.Text = "Contacting activation server...";
            Thread activate_thread = new Thread(ThreadActivate);
            activate_thread.IsBackground = true;
            activate_thread.Start(new string[] { txt_email.Text.Trim(), txt_serial.Text.Trim() });
        }

        private void ThreadActivate(object argument)
        {
            string[] details = (string[])argument;
            string result;
            try
            {
                using (WebClient client = new WebClient())
                {
                    NameValueCollection values = new NameValueCollection();
                    values.Add("product", pd != null ? pd.pd_title : "");
                    values.Add("email", details[0]);
                    values.Add("serial", details[1]);
                    client.UploadValues(activation_url, values);
                }
                result = "Activation refused: the licence details were not accepted.";
            }
            catch (Exception ex)
            {
                result = "Activation failed: the activation server could not be reached (" + ex.Message + ").";
            }
            try
            {
                lbl_status.Invoke(new MethodInvoker(delegate
                {
                    btn_activate.Enabled = true;
                    lbl_status.Text = result + " The program stays in trial mode.";
                }));
            }
            catch (InvalidOperationException)
            {
                // the form was closed while the request ran: there is nothing left to show the answer in
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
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
            lbl_email = new Label();
            txt_email = new TextBox();
            lbl_serial = new Label();
            txt_serial = new TextBox();
            btn_activate = new Button();
            btn_cancel = new Button();
            lbl_status = new Label();
            this.SuspendLayout();
            // lbl_email
            lbl_email.AutoSize = true;
            lbl_email.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            lbl_email.ForeColor = System.Drawing.Color.Black;
            lbl_email.Location = new System.Drawing.Point(14, 15);
            lbl_email.Name = "lbl_email";
            lbl_email.Size = new System.Drawing.Size(100, 17);
            lbl_email.TabIndex = 10;
            lbl_email.Text = "Licence e-mail";
            // txt_email
            txt_email.Location = new System.Drawing.Point(15, 40);
            txt_email.Name = "txt_email";
            txt_email.Size = new System.Drawing.Size(387, 20);
            txt_email.TabIndex = 1;
            // lbl_serial
            lbl_serial.AutoSize = true;
            lbl_serial.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            lbl_serial.ForeColor = System.Drawing.Color.Black;
            lbl_serial.Location = new System.Drawing.Point(14, 70);
            lbl_serial.Name = "lbl_serial";
            lbl_serial.Size = new System.Drawing.Size(100, 17);
            lbl_serial.TabIndex = 11;
            lbl_serial.Text = "Serial number";
            // txt_serial
            txt_serial.Location = new System.Drawing.Point(15, 95);
            txt_serial.Name = "txt_serial";
            txt_serial.Size = new System.Drawing.Size(387, 20);
            txt_serial.TabIndex = 2;
            // btn_activate
            btn_activate.BackColor = System.Drawing.Color.Gray;
            btn_activate.FlatStyle = FlatStyle.Flat;
            btn_activate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            btn_activate.ForeColor = System.Drawing.Color.White;
            btn_activate.Location = new System.Drawing.Point(35, 135);
            btn_activate.Name = "btn_activate";
            btn_activate.Size = new System.Drawing.Size(168, 35);
            btn_activate.TabIndex = 3;
            btn_activate.Text = "Activate";
            btn_activate.UseVisualStyleBackColor = false;
            btn_activate.Click += new EventHandler(btn_activate_Click);
            // btn_cancel
            btn_cancel.BackColor = System.Drawing.Color.Gray;
            btn_cancel.FlatStyle = FlatStyle.Flat;
            btn_cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            btn_cancel.ForeColor = System.Drawing.Color.White;
            btn_cancel.Location = new System.Drawing.Point(219, 135);
            btn_cancel.Name = "btn_cancel";
            btn_cancel.Size = new System.Drawing.Size(104, 35);
            btn_cancel.TabIndex = 4;
            btn_cancel.Text = "Close";
            btn_cancel.UseVisualStyleBackColor = false;
            btn_cancel.Click += new EventHandler(btn_cancel_Click);
            // lbl_status
            lbl_status.ForeColor = System.Drawing.Color.Black;
            lbl_status.Location = new System.Drawing.Point(12, 180);
            lbl_status.Name = "lbl_status";
            lbl_status.Size = new System.Drawing.Size(390, 45);
            lbl_status.TabIndex = 12;
            lbl_status.Text = "";
            lbl_status.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // ActivationForm
            this.AcceptButton = btn_activate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(414, 235);
            this.Controls.Add(lbl_email);
            this.Controls.Add(txt_email);
            this.Controls.Add(lbl_serial);
            this.Controls.Add(txt_serial);
            this.Controls.Add(btn_activate);
            this.Controls.Add(btn_cancel);
            this.Controls.Add(lbl_status);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Activation";
            this.Load += new EventHandler(ActivationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
