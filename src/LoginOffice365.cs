/*
 * Shows a fixed dialog that takes an IMAP host, port, security type and credentials, checks them
 * by listing the server's folders, and then builds a TreeNode tree of those folders for the caller
 * to read back. The Connect click checks the fields, then Login starts a background thread running
 * ThreadLogin, which replaces the shared ImapClient and calls Login_verification. Login pumps UI
 * messages until the shared connecting_thread flag turns true or errormessage becomes non-empty.
 * On success the user name goes into MailBoxList, and a BackgroundWorker runs worker_fetch_folder,
 * which walks the folders recursively through mail_folder, fills userMailBox, userMailBoxFolder
 * and treeViewRootNode, and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using Aspose.Email.Clients;
using System.Data.SQLite;
namespace SoltaRio
{
    /// <summary>
    /// Results leave through the public properties: userMailBox gets one entry per processed
    /// mailbox, and treeViewRootNode gets one subtree per mailbox. MailBoxList is created in the
    /// Load handler, so btn_connect_Click depends on the form having loaded first.
    /// </summary>
    public class LoginOffice365 : Form
    {
        #region DLL Imports
        /// <summary>
        /// ReleaseCapture followed by SendMessage with WM_NCLBUTTONDOWN and HT_CAPTION makes
        /// Windows treat a left-button press on the client area as a press on the caption bar, so
        /// dragging there moves the window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool ReleaseCapture();
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        #endregion
        bool connect_err_msg;
        /// <summary>
        /// Each login attempt replaces this with a new client. After a successful login it stays
        /// connected, and the folder walk reuses it, so the login thread, the worker and the caller
        /// all share it.
        /// </summary>
        public Aspose.Email.Clients.Imap.ImapClient imapclientservices { get; set; }
        public string SERVER { get; set; }
        public string usertype { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        /// <summary>
        /// Holds the security text last passed to Login. Login_verification maps it to a
        /// SecurityOptions value.
        /// </summary>
        private string security_incoming_tye = "SSL/TLS";
        public string exchange_version { get; set; }
        public Product ProductInfo { get; set; }
        public string domain_name { get; set; }
        public string foldername { get; set; }
        /// <summary>
        /// Empty while a login is in progress. The login thread stores the exception message here,
        /// and a non-empty value ends the wait loop in Login.
        /// </summary>
        public string errormessage { get; set; }
        public List<string> MailBoxList { get; set; }
        /// <summary>
        /// Written by the login thread and polled by Login on the UI thread. It is true only after
        /// ListFolders has succeeded.
        /// </summary>
        public bool connecting_thread { get; set; }
        private Aspose.Email.Clients.Imap.ImapFolderInfo targetMFolder;
        private string imap_host = "";
        /// <summary>
        /// Top-level folder list captured during verification. worker_fetch_folder builds the first
        /// level under each mailbox node from it.
        /// </summary>
        private Aspose.Email.Clients.Imap.ImapFolderInfoCollection folders;
        /// <summary>
        /// Overwritten during verification with the server's own spelling of the inbox folder.
        /// </summary>
        private string inbox_foldername = "Mailbox";
        /// <summary>
        /// Kept as text and converted with int.Parse when the client is configured.
        /// </summary>
        private string imap_port = "993";
        public string pd_title { get; set; }
        /// <summary>
        /// Replaced for each mailbox in worker_fetch_folder and appended to by the recursive
        /// mail_folder. It therefore ends as one flat list of the folders at every depth for the
        /// last mailbox processed.
        /// </summary>
        public List<UserMailBoxFolder> userMailBoxFolder { get; set; }
        public List<UserMailBox> userMailBox { get; set; }
        /// <summary>
        /// A node not attached to any TreeView. Each mailbox name becomes a child of it.
        /// </summary>
        public TreeNode treeViewRootNode { get; set; }

        private System.ComponentModel.IContainer components = null;
        private Button btn_close;
        private TextBox txt_password;
        private Button btn_connect;
        private Label lbl_password;
        private TextBox txt_username;
        private Label lbl_username;
        private Label lbl_status;
        private Label lbl_imapserver;
        private TextBox txt_imapserver;
        private TextBox txt_port;
        private Label lbl_port;
        private ComboBox cmb_securitytype;
        private Label lbl_securitytype;

        /// <summary>
        /// Creates an initial client, which ThreadLogin disposes and replaces on the first connect.
        /// </summary>
        public LoginOffice365()
        { 
            InitializeComponent();
            treeViewRootNode = new TreeNode();
            userMailBox = new List<UserMailBox>();
            imapclientservices = new Aspose.Email.Clients.Imap.ImapClient();
        }
        private void LoginOffice365_FormClosing(object sender, EventArgs e)
        {
            Close();
        }
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        private bool IsValidEmailAddress(string emailaddress)
        {
            try
            {
                var m = new System.Net.Mail.MailAddress(emailaddress);
                return m.Address == emailaddress;
            }
            catch
            {
                return false;
            }
           
        }
        /// <summary>
        /// Copies the arguments into fields that the login thread reads, then blocks the click
        /// handler while keeping the window responsive, calling DoEvents every 100 ms. The loop
        /// ends when connecting_thread becomes true or errormessage becomes non-empty. The caller
        /// then reads connecting_thread to choose the success or failure path.
        /// </summary>
        private void Login(string username,string password, string sse, string host_name,string port_number)
        {
            this.username = username;
            this.password = password;
            this.security_incoming_tye = sse;
           
            this.imap_host = host_name;
            this.imap_port = port_number;
            // Both must be reset before the thread starts. Otherwise an error text left from an
            // earlier attempt would end the wait loop at once.
            connecting_thread = false;
            errormessage = "";
            // Disabled so that a click processed by DoEvents during the wait cannot start a second
            // login.
            btn_connect.Enabled = false;
            Thread lc = new Thread(ThreadLogin);
            lc.Start();
            while (!connecting_thread)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
                if (!string.IsNullOrEmpty(errormessage))
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Runs on the background thread. It disposes the previous client and stores the
        /// verification result in connecting_thread. Exceptions reaching here are swallowed, so the
        /// UI learns of failures only through errormessage.
        /// </summary>
        private void ThreadLogin()
        {
            try
            {
                if (imapclientservices != null)
                {
                    imapclientservices.Dispose();
                }
                imapclientservices = null;
                connecting_thread = Login_verification(username, password, this.imap_host, this.security_incoming_tye, this.imap_port);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Builds a new client from the arguments, chooses SecurityOptions from the security text,
        /// and treats a successful ListFolders call as proof that the credentials work. The outer
        /// catch covers setup failures, such as int.Parse throwing FormatException for a
        /// non-numeric port. The inner catch covers connection and authentication failures. Both
        /// record the message and return false.
        /// </summary>
        bool Login_verification(string username,string password, string host_name, string sse,string port_number)
        {
            connecting_thread = false;
            try
            {
                imapclientservices = new Aspose.Email.Clients.Imap.ImapClient();
                imapclientservices.Host = host_name;
                imapclientservices.Username = username;
                imapclientservices.Password = password;
                imapclientservices.Port = int.Parse(port_number);
                // "SSL/TLS" gives Auto, "None" gives None, "Auto Detect" gives SSLAuto and
                // "STARTTLS" gives SSLExplicit. Any other text falls through to Auto.
                if (sse == "SSL/TLS")
                {
                    imapclientservices.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;
                }
                else if (sse == "None")
                {
                    imapclientservices.SecurityOptions = Aspose.Email.Clients.SecurityOptions.None;
                }
                else if (sse == "Auto Detect")
                {
                    imapclientservices.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLAuto;
                }
                else if (sse == "STARTTLS")
                {
                    imapclientservices.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLExplicit;
                }
                else if (sse == "STARTTLS")
                {
                    imapclientservices.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLImplicit;
                }
                else
                {
                    imapclientservices.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;
                }
                try
                {
                    // Invoke is needed because this runs on the login thread. It can complete
                    // because Login keeps pumping messages with DoEvents while it waits.
                    if (lbl_status.InvokeRequired)
                    {
                        lbl_status.Invoke(new MethodInvoker(delegate
                        {
                            lbl_status.Text = "Authenticating user credentials...";
                        }));
                    }
                    else
                    {
                        lbl_status.Text = "Authenticating user credentials...";
                    }
                     // Listing folders forces the connect and login, so a bad host, port or
                     // password surfaces here as an exception. The result is kept in the folders
                     // field for the worker.
                     folders = imapclientservices.ListFolders();
                    // For hosts other than the two ImapType constants, this records the name of
                    // any folder that equals "inbox" ignoring case. If several match, the last one
                    // wins.
                    if (host_name != ImapType.gmail_server && host_name != ImapType.yahoo_server)
                    {
                        if (folders.Count > 0)
                        {
                            foreach (Aspose.Email.Clients.Imap.ImapFolderInfo i in folders)
                            {
                                if (i.Name.ToLower() == "inbox")
                                {
                                    inbox_foldername = i.Name;
                                }
                            }
                        }
                    }
                    
                   
                    if (lbl_status.InvokeRequired)
                    {
                        lbl_status.Invoke(new MethodInvoker(delegate
                        {
                            lbl_status.Text = "Validate User Credentials..";
                        }));
                    }
                    else
                    {
                        lbl_status.Text = "Validate User Credentials..";
                    }
                    connecting_thread = true;
                }
                catch (Exception ex)
                {
                    if (lbl_status.InvokeRequired)
                    {
                        lbl_status.Invoke(new MethodInvoker(delegate {
                            // errormessage is set inside the delegate, so it is already non-empty
                            // when Invoke returns, and Login's loop stops on its next pass.
                            errormessage= ex.Message;
                            lbl_status.Text = "Error : " + ex.Message;
                        }));
                    }
                    else
                    {
                        errormessage = ex.Message;
                        lbl_status.Text = "Error : " + ex.Message;
                    }
                    connecting_thread = false;
                }

            }
            catch (Exception ex)
            {
                if (lbl_status.InvokeRequired)
                {
                    lbl_status.Invoke(new MethodInvoker(delegate {
                        errormessage = ex.Message;
                        lbl_status.Text = "Error : " + ex.Message;
                    }));
                }
                else
                {
                    errormessage = ex.Message;
                    lbl_status.Text = "Error : " + ex.Message;
                }

                connecting_thread = false;
            }
            return connecting_thread;
        }
        /// <summary>
        /// Checks the fields in order and stops at the first empty one, showing a message and
        /// moving focus. Only when every check passes does it call Login, which returns once the
        /// login thread succeeds or records an error.
        /// </summary>
        private void btn_connect_Click(object sender, EventArgs e)
        {
            connect_err_msg = false;
            if (string.IsNullOrEmpty(txt_imapserver.Text))
            {
                MessageBox.Show("Please enter IMAP server name", pd_title);
                txt_imapserver.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txt_username.Text))
            {
                System.Windows.Forms.MessageBox.Show("Please enter outlook username", pd_title);
                txt_username.Focus();
                return;
            }

            if (string.IsNullOrEmpty(txt_password.Text))
            {
                System.Windows.Forms.MessageBox.Show("Please enter password", pd_title);
                txt_password.Focus();
                return;
            }
            if (string.IsNullOrEmpty(cmb_securitytype.Text))
            {
                MessageBox.Show("Please select security type", ProductInfo.pd_title);
                cmb_securitytype.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txt_port.Text))
            {
                MessageBox.Show("Please select security type", ProductInfo.pd_title);
                cmb_securitytype.Focus();
                return;
            }
            Login(txt_username.Text, txt_password.Text, cmb_securitytype.Text, txt_imapserver.Text, txt_port.Text);
            // On success the typed user name is appended to MailBoxList, which worker_fetch_folder
            // iterates to build one mailbox subtree per entry.
            if (connecting_thread)
            {
                 lbl_status.Text = "Connected to Server..";
                 btn_connect.Text = "Fetching Folder...";
                btn_connect.Enabled = false;
                MailBoxList.Add(txt_username.Text);
                // The folder walk runs on a BackgroundWorker with no completion handler attached.
                // The worker itself closes the form when it finishes.
                BackgroundWorker work_process = new BackgroundWorker();
                work_process.DoWork += new DoWorkEventHandler(worker_fetch_folder);
                work_process.RunWorkerAsync();
                lbl_status.Text = "Loading Mailbox..";
            }
            else
            {
                    // The failure path re-enables the button so the user can correct the fields
                    // and try again.
                    btn_connect.Text = "Error Connecting to Server";
                    lbl_status.Text = "Error : " + errormessage;
                    btn_connect.Enabled = true;
            }
        }
        /// <summary>
        /// Lists the subfolders of fd with ListFolders(fd.Name) and adds a node under folder for
        /// each one. The node is labelled with the segment after the last '/'. For example,
        /// "Inbox/Projects/Alpha" splits into three parts, so index 2 gives "Alpha", while a name
        /// with no '/' stays whole. Each child is recorded in userMailBoxFolder, and the method
        /// recurses into children that report HasChildren. An error on one child skips only that
        /// child; an error from the listing itself skips the whole level.
        /// </summary>
        private void mail_folder(TreeNode folder, Aspose.Email.Clients.Imap.ImapFolderInfo fd)
        {
            try
            {
                 Aspose.Email.Clients.Imap.ImapFolderInfoCollection childFolder;
                    childFolder = imapclientservices.ListFolders(fd.Name);
                    foreach (Aspose.Email.Clients.Imap.ImapFolderInfo child_folder in childFolder)
                    {
                        try
                        {
                            UserMailBoxFolder userMailbox = new UserMailBoxFolder();
           
                            string parentnode = child_folder.Name;
                            string[] parentnode_tree = parentnode.Split('/');
                            if (parentnode_tree.Count() > 1)
                            {
                                int index = parentnode_tree.Count() - 1;
                                parentnode = parentnode_tree[index];

                            }
                            var folder_type = child_folder.FolderType;
                            // The icon is picked from the short label only, not from the full
                            // server path.
                            int image_index = Image_Index(parentnode, "1");
                            TreeNode treeparentNode = folder.Nodes.Add(parentnode, parentnode,
                            image_index, image_index);
                            userMailbox.FolderNode = treeparentNode;
                            userMailbox.folder = child_folder;
                            userMailBoxFolder.Add(userMailbox);
                            if (child_folder.HasChildren)
                            {
                                if (lbl_status.InvokeRequired)
                                {
                                    lbl_status.Invoke(new MethodInvoker(delegate { lbl_status.Text = "Loading mailbox:" + child_folder.Name; }));
                                }
                                else
                                {
                                    lbl_status.Text = "Loading mailbox:" + child_folder.Name;
                                }
                                // Recursion passes the new node as the parent, so the tree depth
                                // follows the server's folder nesting.
                                mail_folder(treeparentNode, child_folder);
                            }
                        }
                        catch
                        {
                        }
                       
                    }
            }
            catch (Exception)
            {
            }
        
        }
        /// <summary>
        /// Maps a folder name to an image list index. The branches are tested top to bottom and the
        /// first match wins: "Inbox" gives 5, "Junk Email" gives 10, and "My calendar" gives 13
        /// through the substring test. Contains is case-sensitive, so "Team Calendar" matches
        /// nothing and falls to 0. Names containing "spam" also give 13, and unmatched names return
        /// 0.
        /// </summary>
        private int Image_Index(string txt_name, string txt_type)
        {
            int index = 0;
            
                if (txt_name == "Inbox" || txt_name == "INBOX")
                {
                    index = 5;
                }
                else if (txt_name == "Deleted Items" || txt_name == "deleteditems")
                {
                    index = 12;
                }
                else if (txt_name == "Drafts")
                {
                    index = 3;
                }
                else if (txt_name == "Favorites")
                {
                    index = 8;
                }
                else if (txt_name == "Mailbox")
                {
                    index = 2;
                }
                else if (txt_name == "Junk Email")
                {
                    index = 10;
                }
                else if (txt_name == "localfailures")
                {
                    index = 6;
                }
                else if (txt_name == "MailTips" || txt_name == "Inbox/migration" || txt_name.Contains("Inbox/Mapi") || txt_name.Contains("Inbox/Thunderbird"))
                {
                    index = 4;
                }
                else if (txt_name == "Outbox" || txt_name.Contains("Inbox/done") || txt_name.Contains("Inbox/Drafts"))
                {
                    index = 3;
                }
                else if (txt_name == "Remote Failures" || txt_name.Contains("Inbox/remotefailures") || txt_name.Contains("Inbox/Remote Failures"))
                {
                    index = 9;
                }
                else if (txt_name == "Rss Feed" || txt_name.Contains("Inbox/RSS") || txt_name.Contains("Inbox/rss"))
                {
                    index = 7;
                }
                else if (txt_name == "Sent Items")
                {
                    index = 0;
                }
                else if (txt_name == "Calendar" || txt_name == "Appointments" || txt_name == "calendar" || txt_name.Contains("calendar") || txt_name.Contains("spam"))
                {
                    index = 13;
                }
                else if (txt_name == "Sent")
                {
                    index = 0;
                }
                else if (txt_name == "sent")
                {
                    index = 0;
                }
                else if (txt_name == "Sent Mail")
                {
                    index = 0;
                }
                else
                {
                    index = 0;
                }

            return index;
        }
        /// <summary>
        /// Runs on the BackgroundWorker thread. For each name in MailBoxList it adds a root node
        /// with image 15 under treeViewRootNode and adds a checked node for each top-level folder.
        /// It then recurses through mail_folder and stores the collected list on a new UserMailBox.
        /// When InvokeRequired is true, the final control updates and Close go through Invoke; the
        /// other branch does the same work directly.
        /// </summary>
        private void worker_fetch_folder(object sender, DoWorkEventArgs e)
        {
            if (btn_connect.InvokeRequired)
            {
                    foreach (string mailid in MailBoxList)
                    {

                        UserMailBox userMailbox = new UserMailBox();
                        userMailbox.username = mailid;
                        // A new list for each mailbox is needed because mail_folder appends to
                        // this same field while it recurses.
                        userMailBoxFolder = new List<UserMailBoxFolder>();
                        int image_index = 15;

                        //add root node
                        TreeNode mailboxrootnode = treeViewRootNode.Nodes.Add(mailid, mailid,
                        image_index, image_index);
                        userMailbox.RootNode = mailboxrootnode;
                        //add child node
                        foreach (Aspose.Email.Clients.Imap.ImapFolderInfo fd in folders)
                        {

                            string txtname = fd.Name;
                            image_index = Image_Index(txtname, "1");


                            TreeNode treeparentNode = mailboxrootnode.Nodes.Add(txtname, txtname,
                            image_index, image_index);

                            UserMailBoxFolder userMailbox_child = new UserMailBoxFolder();
                            userMailbox_child.folder = fd;
                            userMailbox_child.FolderPath = "";
                            userMailbox_child.FolderName = fd.Name;
                            userMailbox_child.FolderNode = treeparentNode;
                            userMailBoxFolder.Add(userMailbox_child);
                            if (fd.HasChildren)
                            {
                                mail_folder(treeparentNode, fd);
                            }
                            // Every top-level folder starts checked.
                            treeparentNode.Checked = true;
                            treeViewRootNode.ExpandAll();
                        }
                        userMailbox.folderList = userMailBoxFolder;
                        userMailBox.Add(userMailbox);
                    }
                // Control changes and Close must run on the UI thread, so they are marshalled here
                // after the whole tree is built.
                btn_connect.Invoke(new MethodInvoker(delegate
                {
                    txt_username.Enabled = false;
                    txt_password.Enabled = false;
                    btn_connect.Enabled = false;
                    btn_close.Enabled = true;
                    lbl_status.Text = "All Mailbox Folder were loaded";
                    Close();
                }));
            }
            else
            {
                foreach (string mailid in MailBoxList)
                {
                    UserMailBox userMailbox = new UserMailBox();
                    userMailbox.username = mailid;
                    userMailBoxFolder = new List<UserMailBoxFolder>();
                    int image_index = 15;

                    //add root node
                    TreeNode mailboxrootnode = treeViewRootNode.Nodes.Add(mailid, mailid,
                    image_index, image_index);
                    userMailbox.RootNode = mailboxrootnode;
                    //add child node
                    foreach (Aspose.Email.Clients.Imap.ImapFolderInfo fd in folders)
                    {
                        string txtname = fd.Name;
                        image_index = Image_Index(txtname, "1");

                        TreeNode treeparentNode = mailboxrootnode.Nodes.Add(txtname, txtname,
                        image_index, image_index);

                        UserMailBoxFolder userMailbox_child = new UserMailBoxFolder();
                        userMailbox_child.folder = fd;
                        userMailbox_child.FolderPath = "";
                        userMailbox_child.FolderName = fd.Name;
                        userMailbox_child.FolderNode = treeparentNode;
                        // FullPath joins the labels of the node and its ancestors using the tree's
                        // path separator.
                        userMailbox_child.FolderPath = treeparentNode.FullPath;
                        userMailBoxFolder.Add(userMailbox_child);
                        if (fd.HasChildren)
                        {
                            mail_folder(treeparentNode, fd);
                        }
                        treeparentNode.Checked = true;
                        treeViewRootNode.ExpandAll();
                    }
                    userMailbox.folderList = userMailBoxFolder;
                    userMailBox.Add(userMailbox);
                }
                txt_password.Enabled = false;
                txt_username.Enabled = false;
                btn_connect.Enabled = false;
                btn_close.Enabled = true;
                lbl_status.Text = "All Mailbox Folder were loaded";
                Close();
            }
        }
        /// <summary>
        /// A left-button press starts a caption drag, using the native calls declared at the top of
        /// the class.
        /// </summary>
        private void LoginOffice365_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);

            }
        }

        /// <summary>
        /// Creates MailBoxList and selects the first security entry, "SSL/TLS". The connect path
        /// relies on both being in place.
        /// </summary>
        private void LoginOffice365_Load(object sender, EventArgs e)
        {
            MailBoxList = new List<string>();
            cmb_securitytype.SelectedIndex = 0;
        }

        private void grp_box_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer container together with the form.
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
        /// Builds and lays out the controls and wires the Close click, the Connect click and the
        /// Load event. It pre-fills the port with 993 and fills the security list whose text
        /// Login_verification maps. The password box masks input with the system password
        /// character.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginOffice365));
            btn_close = new Button();
            txt_password = new TextBox();
            btn_connect = new Button();
            lbl_password = new Label();
            txt_username = new TextBox();
            lbl_username = new Label();
            lbl_status = new Label();
            lbl_imapserver = new Label();
            txt_imapserver = new TextBox();
            txt_port = new TextBox();
            lbl_port = new Label();
            cmb_securitytype = new ComboBox();
            lbl_securitytype = new Label();
            this.SuspendLayout();
            // btn_close
            btn_close.BackColor = System.Drawing.Color.Gray;
            btn_close.FlatStyle = FlatStyle.Flat;
            btn_close.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            btn_close.ForeColor = System.Drawing.Color.White;
            btn_close.Location = new System.Drawing.Point(219, 273);
            btn_close.Name = "btn_close";
            btn_close.Size = new System.Drawing.Size(104, 35);
            btn_close.TabIndex = 7;
            btn_close.Text = "Close";
            btn_close.UseVisualStyleBackColor = false;
            btn_close.Click += new EventHandler(btn_cancel_Click);
            // txt_password
            txt_password.Location = new System.Drawing.Point(15, 145);
            txt_password.Name = "txt_password";
            txt_password.Size = new System.Drawing.Size(387, 20);
            txt_password.TabIndex = 3;
            txt_password.UseSystemPasswordChar = true;
            // btn_connect
            btn_connect.BackColor = System.Drawing.Color.Gray;
            btn_connect.FlatStyle = FlatStyle.Flat;
            btn_connect.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            btn_connect.ForeColor = System.Drawing.Color.White;
            btn_connect.Location = new System.Drawing.Point(35, 273);
            btn_connect.Name = "btn_connect";
            btn_connect.Size = new System.Drawing.Size(168, 35);
            btn_connect.TabIndex = 6;
            btn_connect.Text = "Connect";
            btn_connect.UseVisualStyleBackColor = false;
            btn_connect.Click += new EventHandler(btn_connect_Click);
            // lbl_password
            lbl_password.AutoSize = true;
            lbl_password.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            lbl_password.ForeColor = System.Drawing.Color.Black;
            lbl_password.Location = new System.Drawing.Point(14, 121);
            lbl_password.Name = "lbl_password";
            lbl_password.Size = new System.Drawing.Size(81, 17);
            lbl_password.TabIndex = 17;
            lbl_password.Text = "Password";
            // txt_username
            txt_username.Location = new System.Drawing.Point(15, 92);
            txt_username.Name = "txt_username";
            txt_username.Size = new System.Drawing.Size(387, 20);
            txt_username.TabIndex = 2;
            // lbl_username
            lbl_username.AutoSize = true;
            lbl_username.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            lbl_username.ForeColor = System.Drawing.Color.Black;
            lbl_username.Location = new System.Drawing.Point(14, 67);
            lbl_username.Name = "lbl_username";
            lbl_username.Size = new System.Drawing.Size(79, 17);
            lbl_username.TabIndex = 16;
            lbl_username.Text = "Username";
            // lbl_status
            lbl_status.ForeColor = System.Drawing.Color.Black;
            lbl_status.Location = new System.Drawing.Point(12, 320);
            lbl_status.Name = "lbl_status";
            lbl_status.Size = new System.Drawing.Size(390, 27);
            lbl_status.TabIndex = 32;
            lbl_status.Text = "";
            lbl_status.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // lbl_imapserver
            lbl_imapserver.AutoSize = true;
            lbl_imapserver.Enabled = false;
            lbl_imapserver.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            lbl_imapserver.ForeColor = System.Drawing.Color.Gray;
            lbl_imapserver.Location = new System.Drawing.Point(14, 19);
            lbl_imapserver.Name = "lbl_imapserver";
            lbl_imapserver.Size = new System.Drawing.Size(154, 17);
            lbl_imapserver.TabIndex = 62;
            lbl_imapserver.Text = "IMAP Server";
            // txt_imapserver
            txt_imapserver.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txt_imapserver.Location = new System.Drawing.Point(17, 44);
            txt_imapserver.Name = "txt_imapserver";
            txt_imapserver.Size = new System.Drawing.Size(385, 20);
            txt_imapserver.TabIndex = 1;
            txt_imapserver.Text = "";
            // txt_port
            txt_port.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txt_port.Location = new System.Drawing.Point(66, 178);
            txt_port.Name = "txt_port";
            txt_port.Size = new System.Drawing.Size(336, 20);
            txt_port.TabIndex = 4;
            txt_port.Text = "993";
            // lbl_port
            lbl_port.AutoSize = true;
            lbl_port.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            lbl_port.ForeColor = System.Drawing.Color.Gray;
            lbl_port.Location = new System.Drawing.Point(14, 178);
            lbl_port.Name = "lbl_port";
            lbl_port.Size = new System.Drawing.Size(46, 17);
            lbl_port.TabIndex = 64;
            lbl_port.Text = "Port";
            // cmb_securitytype
            cmb_securitytype.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cmb_securitytype.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb_securitytype.FormattingEnabled = true;
            cmb_securitytype.Items.AddRange(new object[] { "SSL/TLS", "None", "Auto Detect", "STARTTLS", "STARTTLS" });
            cmb_securitytype.Location = new System.Drawing.Point(17, 233);
            cmb_securitytype.Name = "cmb_securitytype";
            cmb_securitytype.Size = new System.Drawing.Size(385, 21);
            cmb_securitytype.TabIndex = 5;
            // lbl_securitytype
            lbl_securitytype.AutoSize = true;
            lbl_securitytype.Enabled = false;
            lbl_securitytype.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            lbl_securitytype.ForeColor = System.Drawing.Color.Gray;
            lbl_securitytype.Location = new System.Drawing.Point(14, 208);
            lbl_securitytype.Name = "lbl_securitytype";
            lbl_securitytype.Size = new System.Drawing.Size(113, 17);
            lbl_securitytype.TabIndex = 67;
            lbl_securitytype.Text = "Security Type";
            // LoginOffice365
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(409, 365);
            this.Controls.Add(cmb_securitytype);
            this.Controls.Add(lbl_securitytype);
            this.Controls.Add(txt_port);
            this.Controls.Add(lbl_port);
            this.Controls.Add(lbl_imapserver);
            this.Controls.Add(txt_imapserver);
            this.Controls.Add(lbl_status);
            this.Controls.Add(btn_close);
            this.Controls.Add(txt_password);
            this.Controls.Add(btn_connect);
            this.Controls.Add(lbl_password);
            this.Controls.Add(txt_username);
            this.Controls.Add(lbl_username);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginOffice365";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "IMAP Login";
            this.Load += new EventHandler(LoginOffice365_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
