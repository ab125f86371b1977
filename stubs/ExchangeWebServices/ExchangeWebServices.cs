// Plain stand-in for Microsoft.Exchange.WebServices (outside library, not served here).
// The program only names these three types, in empty methods and one unused field;
// they carry no behaviour.
namespace Microsoft.Exchange.WebServices.Data
{
    public class FolderId { }

    public class ExchangeService { }

    public class Folder { }
}
