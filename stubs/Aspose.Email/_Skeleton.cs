// TEMPORARY compile skeleton of the Aspose.Email replacement; its owners replace it by real files.
namespace Aspose.Email { public class License {} public class MailMessage {} public class SaveOptions {} public enum MailMessageSaveType {} }
namespace Aspose.Email.Clients { public enum SecurityOptions { None, Auto, SSLExplicit, SSLImplicit, SSLAuto } }
namespace Aspose.Email.Clients.Imap { public class ImapClient {} public class ImapFolderInfo {} public class ImapFolderInfoCollection {} public class ImapMessageInfo {} public class ImapMessageInfoCollection {} }
namespace Aspose.Email.Mapi { public class MapiMessage {} }
namespace Aspose.Email.Storage.Mbox { public class MboxrdStorageReader {} public class MboxrdStorageWriter {} }
