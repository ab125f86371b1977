using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;

#pragma warning disable 1591
namespace SoltaRio
{

    public class clsFolderList
    {
        private FolderInfo _folderInfo;

        public Aspose.Email.Storage.Pst.FolderInfo folderInfo
        {
            get { return _folderInfo; }
            set { _folderInfo = value; }
        }

        private string _folderPath;

        public string folderPath
        {
            get { return _folderPath; }
            set { _folderPath = value; }
        }

        private Boolean _folderFilter;

        public bool folderFilter
        {
            get { return _folderFilter; }
            set { _folderFilter = value; }
        }
        private int _itemCount;

        public int itemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }
        private int _Imported;

        public int Imported
        {
            get { return _Imported; }
            set { _Imported = value; }
        }
    }

    public class sourceFileList
    {
        private string _FilePath;

        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        private string _FileName;

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        private string _FileSize;

        public string FileSize
        {
            get { return _FileSize; }
            set { _FileSize = value; }
        }
        private string _Mailbox;

        public string Mailbox
        {
            get { return _Mailbox; }
            set { _Mailbox = value; }
        }

        private Boolean _skipempty;
        public Boolean skipempty
        {
            get { return _skipempty; }
            set { _skipempty = value; }
        }

        private Boolean _reloaded;

        public Boolean reloaded
        {
            get { return _reloaded; }
            set { _reloaded = value; }
        }

        private Boolean _applyfilter;

        public Boolean applyfilter
        {
            get { return _applyfilter; }
            set { _applyfilter = value; }
        }

        private List<clsFolderList> _Folder;

        public List<clsFolderList> Folder
        {
            get { return _Folder; }
            set { _Folder = value; }
        }
        Boolean _datefilter;

        public Boolean datefilter
        {
            get { return _datefilter; }
            set { _datefilter = value; }
        }
        clsDateFilter _clsDateFiler = new clsDateFilter();

        public clsDateFilter clsDateFiler
        {
            get { return _clsDateFiler; }
            set { _clsDateFiler = value; }
        }

        private Boolean _itemfilter;

        public bool itemfilter
        {
            get { return _itemfilter; }
            set { _itemfilter = value; }
        }
        private clsItemFilter _clsItemFilter;

        public clsItemFilter clsItemFilter
        {
            get { return _clsItemFilter; }
            set { _clsItemFilter = value; }
        }

        private string _Status;

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
        private List<SavingTaskLog> _TaskLog;

        public List<SavingTaskLog> TaskLog
        {
            get { return _TaskLog; }
            set { _TaskLog = value; }
        }
    }

    public class clsDateFilter
    {
        private DateTime _startdate;

        public DateTime startdate
        {
            get { return _startdate; }
            set { _startdate = value; }
        }

        private DateTime _enddate;

        public DateTime enddate
        {
            get { return _enddate; }
            set { _enddate = value; }
        }
    }

    public class ImportFileList
    {
        private string _filePath;

        public string filePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }
        private string _shortFilePath;

        public string shortFilePath
        {
            get { return _shortFilePath; }
            set { _shortFilePath = value; }
        }
        private string _status;

        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
    }

    public class clsItemFilter
    {
        private Boolean _email;

        public Boolean email
        {
            get { return _email; }
            set { _email = value; }
        }
        private Boolean _contact;

        public Boolean contact
        {
            get { return _contact; }
            set { _contact = value; }
        }
        private Boolean _calender;

        public Boolean calender
        {
            get { return _calender; }
            set { _calender = value; }
        }
        private Boolean _task;

        public Boolean task
        {
            get { return _task; }
            set { _task = value; }
        }
        private Boolean _notes;

        public Boolean notes
        {
            get { return _notes; }
            set { _notes = value; }
        }
    }

    public class SavingTaskLog
    {
        private string _FilePath;

        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        private string _FolderPath;

        public string FolderPath
        {
            get { return _FolderPath; }
            set { _FolderPath = value; }
        }
        private string _TotalCount;

        public string TotalCount
        {
            get { return _TotalCount; }
            set { _TotalCount = value; }
        }
        private string _SavedCount;

        public string SavedCount
        {
            get { return _SavedCount; }
            set { _SavedCount = value; }
        }
        private string _Status;

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }
    }

    public class Product
    {
        private string _pd_title;

        public string pd_title
        {
            get { return _pd_title; }
            set { _pd_title = value; }
        }

        private string _pd_version;

        public string pd_version
        {
            get { return _pd_version; }
            set { _pd_version = value; }
        }

        private string _pd_buyurl;

        public string pd_buyurl
        {
            get { return _pd_buyurl; }
            set { _pd_buyurl = value; }
        }

        private string _pd_sales;

        public string pd_sales
        {
            get { return _pd_sales; }
            set { _pd_sales = value; }
        }

        private string _pd_support;

        public string pd_support
        {
            get { return _pd_support; }
            set { _pd_support = value; }
        }

        private string _pd_helpurl;

        public string pd_helpurl
        {
            get { return _pd_helpurl; }
            set { _pd_helpurl = value; }
        }

        private string _pd_support_url;

        public string pd_support_url
        {
            get { return _pd_support_url; }
            set { _pd_support_url = value; }
        }

        private string _pd_about_url;

        public string pd_about_url
        {
            get { return _pd_about_url; }
            set { _pd_about_url = value; }
        }

        private string _pd_contact_url;

        public string pd_contact_url
        {
            get { return _pd_contact_url; }
            set { _pd_contact_url = value; }
        }

        private string _pd_demo_url;

        public string pd_demo_url
        {
            get { return _pd_demo_url; }
            set { _pd_demo_url = value; }
        }
    }

    public class UserMailBox
    {
        private string _username;

        public string username
        {
            get { return _username; }
            set { _username = value; }
        }
        private TreeNode _RootNode;

        public TreeNode RootNode
        {
            get { return _RootNode; }
            set { _RootNode = value; }
        }
        private List<UserMailBoxFolder> _folderList;

        public List<UserMailBoxFolder> folderList
        {
            get { return _folderList; }
            set { _folderList = value; }
        }
    }

    public class UserMailBoxFolder
    {
        private TreeNode _FolderNode;

        public TreeNode FolderNode
        {
            get { return _FolderNode; }
            set { _FolderNode = value; }
        }
        private string _FolderPath;

        public string FolderPath
        {
            get { return _FolderPath; }
            set { _FolderPath = value; }
        }
        private string _FolderName;

        public string FolderName
        {
            get { return _FolderName; }
            set { _FolderName = value; }
        }
        private int _ItemsCount;

        public int ItemsCount
        {
            get { return _ItemsCount; }
            set { _ItemsCount = value; }
        }

        private Aspose.Email.Clients.Imap.ImapFolderInfo _folder;

        public Aspose.Email.Clients.Imap.ImapFolderInfo folder
        {
            get { return _folder; }
            set { _folder = value; }
        }
    }

    public class FolderNode
    {
        private string _folderpath;

        public string folderpath
        {
            get { return _folderpath; }
            set { _folderpath = value; }
        }
        private TreeNode _node;

        public TreeNode node
        {
            get { return _node; }
            set { _node = value; }
        }
    }

}
