// TEMPORARY compile skeleton of the PST stand-in; its owner replaces it by the real file.
namespace Aspose.Email.Storage.Pst { public class PersonalStorage {} public class FolderInfo {} public class FolderInfoCollection {} public class MessageInfo {} public class MessageInfoCollection {} public enum FileFormatVersion {} public enum StandardIpmFolder {} }
