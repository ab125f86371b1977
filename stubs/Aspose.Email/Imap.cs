// Replacement for Aspose.Email (not served): the IMAP client the program calls (ImapClient and the
// folder and message lists it returns), written from its callers over MailKit's IMAP client.
// The client connects and logs in on its first call; folder names are full names with '/'.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using MailKit;
using MailKit.Search;
using MailKit.Security;
using MimeKit;

namespace Aspose.Email.Clients
{
    /// <summary>How the connection is secured: None plain, SSLExplicit STARTTLS, SSLImplicit SSL on
    /// connect, Auto and SSLAuto chosen from the port and the server's capabilities.</summary>
    public enum SecurityOptions
    {
        None,
        Auto,
        SSLExplicit,
        SSLImplicit,
        SSLAuto
    }
}

namespace Aspose.Email.Clients.Imap
{
    public class ImapClient : IDisposable
    {
        private const char Separator = '/';
        private readonly object sync = new object();
        private MailKit.Net.Imap.ImapClient client;
        private IMailFolder openFolder;

        public string Host { get; set; }

        public int Port { get; set; } = 143;

        public string Username { get; set; }

        public string Password { get; set; }

        public SecurityOptions SecurityOptions { get; set; } = SecurityOptions.Auto;

        /// <summary>The folder last selected (SelectFolder, ListMessages).</summary>
        public ImapFolderInfo CurrentFolder { get; private set; }

        /// <summary>The top-level folders of the account.</summary>
        public ImapFolderInfoCollection ListFolders()
        {
            lock (sync)
            {
                return Infos(Root(Connected()).GetSubfolders(false));
            }
        }

        /// <summary>The direct subfolders of one folder.</summary>
        public ImapFolderInfoCollection ListFolders(string folderName)
        {
            lock (sync)
            {
                return Infos(Folder(folderName).GetSubfolders(false));
            }
        }

        public bool ExistFolder(string folderName)
        {
            lock (sync)
            {
                try
                {
                    Folder(folderName);
                    return true;
                }
                catch (FolderNotFoundException)
                {
                    return false;
                }
            }
        }

        public ImapFolderInfo GetFolderInfo(string folderName)
        {
            lock (sync)
            {
                return Info(Folder(folderName));
            }
        }

        /// <summary>Creates a folder, and any missing parent on its path.</summary>
        public void CreateFolder(string folderName)
        {
            lock (sync)
            {
                var imap = Connected();
                string[] parts = folderName.Split(new[] { Separator }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0)
                    throw new ArgumentException("Empty folder name", nameof(folderName));
                IMailFolder parent = Root(imap);
                string path = string.Empty;
                foreach (string part in parts)
                {
                    path = path.Length == 0 ? part : path + Separator + part;
                    IMailFolder existing;
                    try
                    {
                        existing = Folder(path);
                    }
                    catch (FolderNotFoundException)
                    {
                        existing = parent.Create(part, true);
                    }
                    parent = existing;
                }
            }
        }

        public void SelectFolder(string folderName)
        {
            lock (sync)
            {
                Open(Folder(folderName), FolderAccess.ReadWrite);
            }
        }

        public void SubscribeFolder(string folderName)
        {
            lock (sync)
            {
                Folder(folderName).Subscribe();
            }
        }

        /// <summary>Appends the message of an .eml file to a folder; returns its UID when the server tells it.</summary>
        public string AppendMessage(string folderName, string emlFilePath)
        {
            lock (sync)
            {
                var folder = Folder(folderName);
                MimeMessage message = MimeMessage.Load(emlFilePath);
                UniqueId? uid = message.Headers.Contains(HeaderId.Date)
                    ? folder.Append(message, MessageFlags.None, message.Date)
                    : folder.Append(message, MessageFlags.None);
                return uid.HasValue ? uid.Value.ToString() : string.Empty;
            }
        }

        /// <summary>Opens a folder read-only and lists its messages; FetchMessage then reads from it.</summary>
        public ImapMessageInfoCollection ListMessages(string folderName)
        {
            lock (sync)
            {
                var folder = Folder(folderName);
                Open(folder, FolderAccess.ReadOnly);
                var uids = folder.Search(SearchQuery.All);
                return new ImapMessageInfoCollection(uids.Select(u => new ImapMessageInfo(u.ToString())));
            }
        }

        /// <summary>Fetches a message of the current folder by its UID.</summary>
        public MailMessage FetchMessage(string uniqueId)
        {
            lock (sync)
            {
                Connected();
                if (openFolder == null || !openFolder.IsOpen)
                    throw new InvalidOperationException("No folder is selected.");
                return new MailMessage(openFolder.GetMessage(UniqueId.Parse(uniqueId)));
            }
        }

        /// <summary>Closes the connection; a later call connects again.</summary>
        public void Dispose()
        {
            lock (sync)
            {
                if (client != null)
                {
                    try { client.Dispose(); } catch { }
                }
                client = null;
                openFolder = null;
            }
        }

        private void Open(IMailFolder folder, FolderAccess access)
        {
            if (!(openFolder == folder && folder.IsOpen && (folder.Access == access || folder.Access == FolderAccess.ReadWrite)))
                folder.Open(access);
            openFolder = folder;
            CurrentFolder = Info(folder);
        }

        private IMailFolder Folder(string folderName)
        {
            var imap = Connected();
            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentException("Empty folder name", nameof(folderName));
            if (string.Equals(folderName, "INBOX", StringComparison.OrdinalIgnoreCase))
                return imap.Inbox;
            return imap.GetFolder(ServerName(imap, folderName));
        }

        // The top of the folder tree (LIST "" "%" lists its children, INBOX among them).
        private static IMailFolder Root(MailKit.Net.Imap.ImapClient imap)
        {
            return imap.GetFolder(new FolderNamespace(ServerSeparator(imap), string.Empty));
        }

        private static char ServerSeparator(MailKit.Net.Imap.ImapClient imap)
        {
            return imap.PersonalNamespaces.Count > 0 ? imap.PersonalNamespaces[0].DirectorySeparator : Separator;
        }

        // The server may separate folder levels by another character than '/'.
        private static string ServerName(MailKit.Net.Imap.ImapClient imap, string folderName)
        {
            char separator = ServerSeparator(imap);
            return separator == Separator ? folderName : folderName.Replace(Separator, separator);
        }

        private ImapFolderInfoCollection Infos(IEnumerable<IMailFolder> folders)
        {
            return new ImapFolderInfoCollection(folders.Select(Info).ToList());
        }

        private ImapFolderInfo Info(IMailFolder folder)
        {
            string name = folder.DirectorySeparator == Separator || folder.DirectorySeparator == '\0'
                ? folder.FullName
                : folder.FullName.Replace(folder.DirectorySeparator, Separator);
            bool hasChildren;
            if ((folder.Attributes & FolderAttributes.HasChildren) != 0)
                hasChildren = true;
            else if ((folder.Attributes & (FolderAttributes.HasNoChildren | FolderAttributes.NoInferiors)) != 0)
                hasChildren = false;
            else
                hasChildren = folder.GetSubfolders(false).Count > 0;
            return new ImapFolderInfo(name, hasChildren, TypeOf(folder));
        }

        private static string TypeOf(IMailFolder folder)
        {
            if ((folder.Attributes & FolderAttributes.Inbox) != 0 || string.Equals(folder.FullName, "INBOX", StringComparison.OrdinalIgnoreCase))
                return "Inbox";
            if ((folder.Attributes & FolderAttributes.Sent) != 0)
                return "Sent";
            if ((folder.Attributes & FolderAttributes.Drafts) != 0)
                return "Drafts";
            if ((folder.Attributes & FolderAttributes.Trash) != 0)
                return "Trash";
            if ((folder.Attributes & FolderAttributes.Junk) != 0)
                return "Junk";
            return string.Empty;
        }

        // Connects and logs in on the first call, and again when the connection was lost.
        private MailKit.Net.Imap.ImapClient Connected()
        {
            if (client != null && client.IsConnected && client.IsAuthenticated)
                return client;
            Dispose();
            var imap = new MailKit.Net.Imap.ImapClient();
            imap.ServerCertificateValidationCallback = ValidateCertificate;
            try
            {
                imap.Connect(Host, Port, SocketOptions(SecurityOptions));
                imap.Authenticate(Username, Password);
            }
            catch
            {
                imap.Dispose();
                throw;
            }
            client = imap;
            return client;
        }

        internal static SecureSocketOptions SocketOptions(SecurityOptions options)
        {
            switch (options)
            {
                case SecurityOptions.None:
                    return SecureSocketOptions.None;
                case SecurityOptions.SSLExplicit:
                    return SecureSocketOptions.StartTls;
                case SecurityOptions.SSLImplicit:
                    return SecureSocketOptions.SslOnConnect;
                default:
                    return SecureSocketOptions.Auto;
            }
        }

        // The server's certificate goes to the program's own check (Form1 sets it to ask the user).
        private static bool ValidateCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
        {
            var check = ServicePointManager.ServerCertificateValidationCallback;
            if (check != null)
                return check(sender, certificate, chain, errors);
            return errors == SslPolicyErrors.None;
        }
    }

    public class ImapFolderInfo
    {
        internal ImapFolderInfo(string name, bool hasChildren, string folderType)
        {
            Name = name;
            HasChildren = hasChildren;
            FolderType = folderType;
        }

        /// <summary>Full name of the folder, levels separated by '/'.</summary>
        public string Name { get; }

        public bool HasChildren { get; }

        /// <summary>The special use of the folder (Inbox, Sent, Drafts, Trash, Junk) or empty.</summary>
        public string FolderType { get; }
    }

    public class ImapFolderInfoCollection : InfoCollection<ImapFolderInfo>
    {
        internal ImapFolderInfoCollection(IEnumerable<ImapFolderInfo> folders) : base(folders)
        {
        }
    }

    public class ImapMessageInfo
    {
        internal ImapMessageInfo(string uniqueId)
        {
            UniqueId = uniqueId;
        }

        public string UniqueId { get; }
    }

    public class ImapMessageInfoCollection : InfoCollection<ImapMessageInfo>
    {
        internal ImapMessageInfoCollection(IEnumerable<ImapMessageInfo> messages) : base(messages)
        {
        }
    }
}
