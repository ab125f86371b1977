// Replacement for Aspose.Email (not served): the library's own licence call. The replacement is
// built on free packages (MailKit, MimeKit, MsgReader, MsgKit) and needs no licence, so SetLicense
// only takes the stream; it has nothing to do with the program's own trial and activation checks.
using System;
using System.IO;

namespace Aspose.Email
{
    public class License
    {
        public void SetLicense(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
        }
    }
}
