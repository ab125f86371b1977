// PLAIN STAND-IN for Aspose.Email's PST storage (Aspose.Email.Storage.Pst).
// It does NOT read or write Outlook .pst files: no served package does, and a real PST
// implementation would outgrow every caller. A "store" here is one file: a zip archive
//   store.txt                         DisplayName=..., NextId=...
//   folders/<id>/folder.txt           Parent=..., DisplayName=..., ContainerClass=...
//   folders/<id>/<messageId>.eml      each message of the folder as MIME (.eml)
// Values in the .txt files are escaped with Uri.EscapeDataString. The root folder has id 1.
// Only the members that SoltaRio's callers use are here (ImportProgress, Backup_MailBox,
// Mapping, Form1, clsFolderList); messages go in and out as Aspose.Email.Mapi.MapiMessage,
// which wraps a MimeKit.MimeMessage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion
    {
        Unicode
    }

    public enum StandardIpmFolder
    {
        Appointments,
        Contacts,
        DeletedItems,
        Inbox,
        Journal,
        Notes,
        Outbox,
        SentItems,
        Tasks
    }

    public class MessageStore
    {
        private readonly PersonalStorage owner;

        internal MessageStore(PersonalStorage owner)
        {
            this.owner = owner;
        }

        internal string DisplayName { get; set; }

        public void ChangeDisplayName(string displayName)
        {
            owner.CheckWritable();
            DisplayName = displayName;
            owner.Dirty = true;
        }
    }

    public sealed class PersonalStorage : IDisposable
    {
        private const string StoreEntry = "store.txt";
        private const string FolderEntry = "folder.txt";
        private const string FoldersDir = "folders/";

        private readonly string path;
        private readonly bool writable;
        private readonly Dictionary<string, FolderInfo> folders = new Dictionary<string, FolderInfo>();
        private int nextId = 1;
        private bool disposed;

        internal bool Dirty;

        private PersonalStorage(string path, bool writable)
        {
            this.path = path;
            this.writable = writable;
            Store = new MessageStore(this);
        }

        public MessageStore Store { get; }

        public FolderInfo RootFolder { get; private set; }

        /// <summary>Creates a new, empty store file (overwriting any file at the path).</summary>
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            PersonalStorage pst = new PersonalStorage(path, true);
            pst.RootFolder = new FolderInfo(pst, pst.NewId(), null, "", "");
            pst.folders.Add(pst.RootFolder.EntryId, pst.RootFolder);
            pst.Save();
            return pst;
        }

        public static PersonalStorage FromFile(string path)
        {
            return FromFile(path, true);
        }

        public static PersonalStorage FromFile(string path, bool writable)
        {
            if (path == null) throw new ArgumentNullException(nameof(path));
            PersonalStorage pst = new PersonalStorage(path, writable);
            pst.Load();
            return pst;
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folderType)
        {
            FolderInfo existing = RootFolder.EnumerateFolders().FirstOrDefault(f => f.DisplayName == name);
            if (existing != null)
            {
                return existing;
            }
            return RootFolder.AddSubFolder(name, PredefinedContainerClass(folderType));
        }

        internal static string PredefinedContainerClass(StandardIpmFolder folderType)
        {
            switch (folderType)
            {
                case StandardIpmFolder.Appointments: return "IPF.Appointment";
                case StandardIpmFolder.Contacts: return "IPF.Contact";
                case StandardIpmFolder.Journal: return "IPF.Journal";
                case StandardIpmFolder.Notes: return "IPF.StickyNote";
                case StandardIpmFolder.Tasks: return "IPF.Task";
                default: return "IPF.Note";
            }
        }

        public FolderInfo GetFolderById(string entryId)
        {
            FolderInfo folder;
            if (entryId != null && folders.TryGetValue(entryId, out folder))
            {
                return folder;
            }
            throw new ArgumentException("No folder with entry id '" + entryId + "' in the store " + path + ".", nameof(entryId));
        }

        public MapiMessage ExtractMessage(MessageInfo messageInfo)
        {
            if (messageInfo == null) throw new ArgumentNullException(nameof(messageInfo));
            if (messageInfo.Store != this)
            {
                throw new ArgumentException("The message does not belong to this store.", nameof(messageInfo));
            }
            using (MemoryStream ms = new MemoryStream(messageInfo.Content, false))
            {
                return new MapiMessage(MimeKit.MimeMessage.Load(ms));
            }
        }

        /// <summary>Writes the store file when it was changed, then closes the store.</summary>
        public void Dispose()
        {
            if (disposed) return;
            if (writable && Dirty)
            {
                Save();
            }
            disposed = true;
        }

        internal string NewId()
        {
            return (nextId++).ToString(CultureInfo.InvariantCulture);
        }

        internal void CheckWritable()
        {
            if (disposed) throw new ObjectDisposedException(nameof(PersonalStorage));
            if (!writable) throw new InvalidOperationException("The store " + path + " was opened read-only.");
        }

        internal void Register(FolderInfo folder)
        {
            folders.Add(folder.EntryId, folder);
        }

        private void Save()
        {
            string temp = path + ".tmp";
            using (FileStream fs = new FileStream(temp, FileMode.Create, FileAccess.Write))
            using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Create))
            {
                WriteText(zip, StoreEntry, new[] {
                    "DisplayName=" + Escape(Store.DisplayName),
                    "NextId=" + nextId.ToString(CultureInfo.InvariantCulture) });
                foreach (FolderInfo folder in folders.Values)
                {
                    string dir = FoldersDir + folder.EntryId + "/";
                    WriteText(zip, dir + FolderEntry, new[] {
                        "Parent=" + Escape(folder.Parent == null ? "" : folder.Parent.EntryId),
                        "DisplayName=" + Escape(folder.DisplayName),
                        "ContainerClass=" + Escape(folder.ContainerClass) });
                    foreach (MessageInfo message in folder.Messages)
                    {
                        ZipArchiveEntry entry = zip.CreateEntry(dir + message.EntryId + ".eml");
                        using (Stream s = entry.Open())
                        {
                            s.Write(message.Content, 0, message.Content.Length);
                        }
                    }
                }
            }
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            File.Move(temp, path);
            Dirty = false;
        }

        private void Load()
        {
            var folderFields = new Dictionary<string, Dictionary<string, string>>();
            var messages = new List<KeyValuePair<string, MessageInfo>>();
            Dictionary<string, string> storeFields = null;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                ZipArchive zip;
                try
                {
                    zip = new ZipArchive(fs, ZipArchiveMode.Read);
                }
                catch (InvalidDataException ex)
                {
                    throw new InvalidDataException(path + " is not a store of SoltaRio's PST stand-in (Outlook .pst files are not supported).", ex);
                }
                using (zip)
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string name = entry.FullName;
                        if (name == StoreEntry)
                        {
                            storeFields = ReadText(entry);
                            continue;
                        }
                        if (!name.StartsWith(FoldersDir, StringComparison.Ordinal)) continue;
                        string[] parts = name.Substring(FoldersDir.Length).Split('/');
                        if (parts.Length != 2) continue;
                        if (parts[1] == FolderEntry)
                        {
                            folderFields[parts[0]] = ReadText(entry);
                        }
                        else if (parts[1].EndsWith(".eml", StringComparison.Ordinal))
                        {
                            using (Stream s = entry.Open())
                            using (MemoryStream ms = new MemoryStream())
                            {
                                s.CopyTo(ms);
                                string id = parts[1].Substring(0, parts[1].Length - 4);
                                messages.Add(new KeyValuePair<string, MessageInfo>(parts[0], new MessageInfo(this, id, ms.ToArray())));
                            }
                        }
                    }
                }
            }
            if (storeFields == null || !folderFields.ContainsKey("1"))
            {
                throw new InvalidDataException(path + " is not a store of SoltaRio's PST stand-in (Outlook .pst files are not supported).");
            }
            Store.DisplayName = Field(storeFields, "DisplayName");
            nextId = int.Parse(Field(storeFields, "NextId"), CultureInfo.InvariantCulture);
            foreach (var pair in folderFields.OrderBy(p => NumericId(p.Key)))
            {
                folders.Add(pair.Key, new FolderInfo(this, pair.Key, null, Field(pair.Value, "DisplayName"), Field(pair.Value, "ContainerClass")));
            }
            foreach (var pair in folderFields.OrderBy(p => NumericId(p.Key)))
            {
                string parentId = Field(pair.Value, "Parent");
                FolderInfo folder = folders[pair.Key];
                if (string.IsNullOrEmpty(parentId))
                {
                    RootFolder = folder;
                }
                else
                {
                    folder.Parent = folders[parentId];
                    folder.Parent.Children.Add(folder);
                }
            }
            foreach (var pair in messages.OrderBy(p => NumericId(p.Value.EntryId)))
            {
                folders[pair.Key].Messages.Add(pair.Value);
            }
        }

        private static long NumericId(string id)
        {
            long n;
            return long.TryParse(id, NumberStyles.None, CultureInfo.InvariantCulture, out n) ? n : long.MaxValue;
        }

        private static string Escape(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }

        private static string Field(Dictionary<string, string> fields, string key)
        {
            string value;
            return fields.TryGetValue(key, out value) ? value : "";
        }

        private static void WriteText(ZipArchive zip, string name, string[] lines)
        {
            ZipArchiveEntry entry = zip.CreateEntry(name);
            using (StreamWriter w = new StreamWriter(entry.Open(), new UTF8Encoding(false)))
            {
                foreach (string line in lines)
                {
                    w.Write(line);
                    w.Write('\n');
                }
            }
        }

        private static Dictionary<string, string> ReadText(ZipArchiveEntry entry)
        {
            var fields = new Dictionary<string, string>();
            using (StreamReader r = new StreamReader(entry.Open(), Encoding.UTF8))
            {
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                    {
                        fields[line.Substring(0, eq)] = Uri.UnescapeDataString(line.Substring(eq + 1));
                    }
                }
            }
            return fields;
        }
    }

    public class FolderInfo
    {
        private readonly PersonalStorage store;
        internal readonly List<FolderInfo> Children = new List<FolderInfo>();
        internal readonly List<MessageInfo> Messages = new List<MessageInfo>();

        /// <summary>A folder that belongs to no store (ImportProgress.FindFolder starts from one).</summary>
        public FolderInfo()
        {
        }

        internal FolderInfo(PersonalStorage store, string entryId, FolderInfo parent, string displayName, string containerClass)
        {
            this.store = store;
            EntryId = entryId;
            Parent = parent;
            DisplayName = displayName;
            ContainerClass = containerClass;
        }

        internal FolderInfo Parent { get; set; }

        public string EntryId { get; }

        public string DisplayName { get; }

        public string ContainerClass { get; }

        public int ContentCount
        {
            get { return Messages.Count; }
        }

        /// <summary>The folder's path below the root, in the form \Folder\Sub ("" for the root).</summary>
        public string RetrieveFullPath()
        {
            if (Parent == null)
            {
                return "";
            }
            return Parent.RetrieveFullPath() + "\\" + DisplayName;
        }

        public FolderInfoCollection GetSubFolders()
        {
            return new FolderInfoCollection(Children);
        }

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return Children.ToArray();
        }

        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            if (store == null) throw new InvalidOperationException("The folder belongs to no store.");
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("A folder needs a name.", nameof(name));
            store.CheckWritable();
            if (Children.Any(f => f.DisplayName == name))
            {
                throw new InvalidOperationException("The folder '" + name + "' already exists in " + RetrieveFullPath() + "\\.");
            }
            FolderInfo folder = new FolderInfo(store, store.NewId(), this, name, containerClass ?? "IPF.Note");
            Children.Add(folder);
            store.Register(folder);
            store.Dirty = true;
            return folder;
        }

        public MessageInfoCollection GetContents()
        {
            return new MessageInfoCollection(Messages);
        }

        /// <summary>Stores the message in this folder as MIME; returns its entry id.</summary>
        public string AddMessage(MapiMessage message)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            if (store == null) throw new InvalidOperationException("The folder belongs to no store.");
            store.CheckWritable();
            using (MemoryStream ms = new MemoryStream())
            {
                message.Message.WriteTo(ms);
                MessageInfo info = new MessageInfo(store, store.NewId(), ms.ToArray());
                Messages.Add(info);
                store.Dirty = true;
                return info.EntryId;
            }
        }
    }

    public class FolderInfoCollection : InfoCollection<FolderInfo>
    {
        internal FolderInfoCollection(IEnumerable<FolderInfo> items) : base(items)
        {
        }
    }

    public class MessageInfo
    {
        internal MessageInfo(PersonalStorage store, string entryId, byte[] content)
        {
            Store = store;
            EntryId = entryId;
            Content = content;
        }

        internal PersonalStorage Store { get; }

        internal string EntryId { get; }

        internal byte[] Content { get; }
    }

    public class MessageInfoCollection : InfoCollection<MessageInfo>
    {
        internal MessageInfoCollection(IEnumerable<MessageInfo> items) : base(items)
        {
        }
    }
}
