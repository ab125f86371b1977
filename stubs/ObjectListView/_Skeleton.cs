// TEMPORARY compile skeleton; its owner replaces it by real files.
namespace Paravit { public class FastObjectListView : System.Windows.Forms.ListView {} public class OLVColumn : System.Windows.Forms.ColumnHeader {} public class ObjectListView { public enum ColumnSelectBehaviour { Submenu } } }
namespace Welbelix { public class FastObjectListView : System.Windows.Forms.ListView {} public class OLVColumn : System.Windows.Forms.ColumnHeader {} public class ObjectListView { public enum ColumnSelectBehaviour { Submenu } } }
namespace MRG.Controls.UI { public class LoadingCircle : System.Windows.Forms.Control {} }
namespace Microsoft.Exchange.WebServices.Data { public class FolderId {} public class ExchangeService {} public class Folder {} }
