// Replacement for Aspose.Email (not served): the message classes the program calls (MailMessage,
// MapiMessage, SaveOptions), written from their callers over served packages: MimeKit holds every
// message and writes .eml, .emlx and .html; MsgKit writes Outlook .msg; MsgReader reads Outlook .msg.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;

namespace Aspose.Email
{
    /// <summary>An internet message (an .eml file or a message fetched from IMAP).</summary>
    public class MailMessage
    {
        internal MailMessage(MimeMessage message)
        {
            Message = message ?? throw new ArgumentNullException(nameof(message));
        }

        internal MimeMessage Message { get; }

        public string Subject => Message.Subject ?? string.Empty;

        /// <summary>Loads an RFC 822 message file (.eml).</summary>
        public static MailMessage Load(string filePath)
        {
            return new MailMessage(MimeMessage.Load(filePath));
        }
    }

    /// <summary>The file formats MapiMessage.Save writes, besides the defaults of SaveOptions.</summary>
    public enum MailMessageSaveType
    {
        EmlxFormat
    }

    /// <summary>Chooses the file format of MapiMessage.Save.</summary>
    public class SaveOptions
    {
        internal enum Format { Eml, Emlx, Msg, Html }

        private SaveOptions(Format format)
        {
            FileFormat = format;
        }

        internal Format FileFormat { get; }

        public static SaveOptions DefaultEml => new SaveOptions(Format.Eml);

        public static SaveOptions DefaultMsg => new SaveOptions(Format.Msg);

        public static SaveOptions DefaultHtml => new SaveOptions(Format.Html);

        public static SaveOptions CreateSaveOptions(MailMessageSaveType saveType)
        {
            switch (saveType)
            {
                case MailMessageSaveType.EmlxFormat:
                    return new SaveOptions(Format.Emlx);
                default:
                    throw new ArgumentOutOfRangeException(nameof(saveType));
            }
        }
    }
    /// <summary>The read-only lists the library's calls return (folders, messages), counted and enumerated.</summary>
    public abstract class InfoCollection<T> : IEnumerable<T>
    {
        private readonly List<T> items;

        internal InfoCollection(IEnumerable<T> items)
        {
            this.items = new List<T>(items);
        }

        public int Count => items.Count;

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Aspose.Email.Mapi
{
    /// <summary>An Outlook item; kept as a MimeKit message plus its Outlook message class.</summary>
    public class MapiMessage
    {
        private readonly string messageClass;

        internal MapiMessage(MimeMessage message) : this(message, null)
        {
        }

        internal MapiMessage(MimeMessage message, string messageClass)
        {
            Message = message ?? throw new ArgumentNullException(nameof(message));
            this.messageClass = messageClass;
        }

        internal MimeMessage Message { get; }

        /// <summary>The Outlook message class: the one read from a .msg, else derived from the MIME content.</summary>
        public string MessageClass => messageClass ?? ClassOf(Message);

        public string Subject => Message.Subject ?? string.Empty;

        /// <summary>Local time the message was sent (Date header), or DateTime.MinValue when it has none.</summary>
        public DateTime DeliveryTime
        {
            get
            {
                if (Message.Headers.Contains(HeaderId.Date))
                    return Message.Date.LocalDateTime;
                return DateTime.MinValue;
            }
        }

        public static MapiMessage FromMailMessage(MailMessage message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            return new MapiMessage(message.Message);
        }

        /// <summary>Reads an Outlook .msg file (through MsgReader).</summary>
        public static MapiMessage FromFile(string filePath)
        {
            using (var msg = new MsgReader.Outlook.Storage.Message(filePath, FileAccess.Read))
            {
                return new MapiMessage(MsgConvert.ToMime(msg), MsgConvert.ClassOf(msg.Type));
            }
        }

        public void Save(string filePath, SaveOptions options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));
            using (var stream = File.Create(filePath))
            {
                switch (options.FileFormat)
                {
                    case SaveOptions.Format.Eml:
                        Message.WriteTo(stream);
                        break;
                    case SaveOptions.Format.Emlx:
                        WriteEmlx(stream);
                        break;
                    case SaveOptions.Format.Msg:
                        WriteMsg(stream);
                        break;
                    case SaveOptions.Format.Html:
                        WriteHtml(stream);
                        break;
                }
            }
        }

        private static string ClassOf(MimeMessage message)
        {
            if (message.Body is MultipartReport report)
            {
                string type = (report.ReportType ?? string.Empty).ToLowerInvariant();
                if (type == "delivery-status")
                    return "REPORT.IPM.Note.NDR";
                if (type == "disposition-notification")
                    return "REPORT.IPM.Note.IPNRN";
            }
            foreach (var part in message.BodyParts.OfType<TextPart>())
            {
                if (!part.ContentType.IsMimeType("text", "calendar"))
                    continue;
                string method = (part.ContentType.Parameters["method"] ?? string.Empty).ToUpperInvariant();
                if (method.Length == 0)
                {
                    Match m = Regex.Match(part.Text ?? string.Empty, @"^METHOD:(\w+)", RegexOptions.Multiline);
                    method = m.Success ? m.Groups[1].Value.ToUpperInvariant() : string.Empty;
                }
                if (method == "REQUEST")
                    return "IPM.Schedule.Meeting.Request";
                if (method == "CANCEL")
                    return "IPM.Schedule.Meeting.Canceled";
            }
            return "IPM.Note";
        }

        // Apple Mail .emlx: the byte count of the message on the first line, the message with
        // LF line ends, then an XML property list with the message's flags and dates.
        private void WriteEmlx(Stream stream)
        {
            byte[] body;
            using (var memory = new MemoryStream())
            {
                var format = FormatOptions.Default.Clone();
                format.NewLineFormat = NewLineFormat.Unix;
                Message.WriteTo(format, memory);
                body = memory.ToArray();
            }
            byte[] count = Encoding.ASCII.GetBytes(body.Length.ToString(CultureInfo.InvariantCulture).PadRight(10) + "\n");
            stream.Write(count, 0, count.Length);
            stream.Write(body, 0, body.Length);

            DateTimeOffset date = Message.Headers.Contains(HeaderId.Date) ? Message.Date : DateTimeOffset.Now;
            long unix = (long)(date.UtcDateTime - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            var plist = new StringBuilder();
            plist.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n");
            plist.Append("<!DOCTYPE plist PUBLIC \"-//Apple//DTD PLIST 1.0//EN\" \"http://www.apple.com/DTDs/PropertyList-1.0.dtd\">\n");
            plist.Append("<plist version=\"1.0\">\n<dict>\n");
            plist.Append("\t<key>date-received</key>\n\t<integer>").Append(unix).Append("</integer>\n");
            plist.Append("\t<key>date-sent</key>\n\t<integer>").Append(unix).Append("</integer>\n");
            plist.Append("\t<key>flags</key>\n\t<integer>1</integer>\n");
            plist.Append("\t<key>sender</key>\n\t<string>").Append(Xml(Message.From.ToString())).Append("</string>\n");
            plist.Append("\t<key>subject</key>\n\t<string>").Append(Xml(Subject)).Append("</string>\n");
            plist.Append("\t<key>to</key>\n\t<string>").Append(Xml(Message.To.ToString())).Append("</string>\n");
            plist.Append("</dict>\n</plist>\n");
            byte[] trailer = Encoding.UTF8.GetBytes(plist.ToString());
            stream.Write(trailer, 0, trailer.Length);
        }

        private static string Xml(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? string.Empty);
        }

        // Outlook .msg through MsgKit's converter, which takes the message as MIME.
        private void WriteMsg(Stream stream)
        {
            using (var eml = new MemoryStream())
            {
                Message.WriteTo(eml);
                eml.Position = 0;
                MsgKit.Converter.ConvertEmlToMsg(eml, stream);
            }
        }

        // A standalone HTML page: the header fields, then the HTML body (or the text body escaped).
        private void WriteHtml(Stream stream)
        {
            var html = new StringBuilder();
            html.Append("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>")
                .Append(WebUtility.HtmlEncode(Subject)).Append("</title>\n</head>\n<body>\n<table>\n");
            AppendRow(html, "From", Message.From.ToString());
            AppendRow(html, "To", Message.To.ToString());
            if (Message.Cc.Count > 0)
                AppendRow(html, "Cc", Message.Cc.ToString());
            if (Message.Headers.Contains(HeaderId.Date))
                AppendRow(html, "Date", Message.Headers[HeaderId.Date].Trim());
            AppendRow(html, "Subject", Subject);
            html.Append("</table>\n<hr>\n");
            string body = Message.HtmlBody;
            if (body != null)
            {
                Match inner = Regex.Match(body, @"<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                html.Append(WithImages(inner.Success ? inner.Groups[1].Value : body));
            }
            else
            {
                html.Append("<pre>").Append(WebUtility.HtmlEncode(Message.TextBody ?? string.Empty)).Append("</pre>");
            }
            html.Append("\n</body>\n</html>\n");
            byte[] bytes = Encoding.UTF8.GetBytes(html.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        // Images the HTML takes from the message (cid:) go into the page as data: addresses.
        private string WithImages(string body)
        {
            foreach (var part in Message.BodyParts.OfType<MimePart>())
            {
                if (string.IsNullOrEmpty(part.ContentId) || part.Content == null || body.IndexOf("cid:" + part.ContentId, StringComparison.OrdinalIgnoreCase) < 0)
                    continue;
                using (var data = new MemoryStream())
                {
                    part.Content.DecodeTo(data);
                    string uri = "data:" + part.ContentType.MimeType + ";base64," + Convert.ToBase64String(data.ToArray());
                    body = Regex.Replace(body, "cid:" + Regex.Escape(part.ContentId), uri, RegexOptions.IgnoreCase);
                }
            }
            return body;
        }

        private static void AppendRow(StringBuilder html, string name, string value)
        {
            html.Append("<tr><th align=\"left\">").Append(name).Append(":</th><td>")
                .Append(WebUtility.HtmlEncode(value ?? string.Empty)).Append("</td></tr>\n");
        }
    }

    /// <summary>Turns an Outlook .msg read by MsgReader into a MIME message.</summary>
    internal static class MsgConvert
    {
        internal static MimeMessage ToMime(MsgReader.Outlook.Storage.Message msg)
        {
            var message = new MimeMessage();
            message.Headers.Clear(); // drop the new message's default From, Date, Subject and Message-Id
            string transport = msg.TransportMessageHeaders;
            if (!string.IsNullOrWhiteSpace(transport))
            {
                var bytes = Encoding.UTF8.GetBytes(transport.TrimEnd() + "\r\n\r\n");
                foreach (var header in HeaderList.Load(new MemoryStream(bytes)))
                {
                    if (header.Id == HeaderId.MimeVersion || header.Field.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        continue;
                    message.Headers.Add(header);
                }
            }
            if (message.From.Count == 0 && msg.Sender != null && !string.IsNullOrEmpty(msg.Sender.Email))
                message.From.Add(new MailboxAddress(msg.Sender.DisplayName, msg.Sender.Email));
            if (message.To.Count == 0 && message.Cc.Count == 0)
            {
                foreach (var recipient in msg.Recipients)
                {
                    if (string.IsNullOrEmpty(recipient.Email))
                        continue;
                    var address = new MailboxAddress(recipient.DisplayName, recipient.Email);
                    if (recipient.Type == MsgReader.Outlook.RecipientType.Cc)
                        message.Cc.Add(address);
                    else if (recipient.Type == MsgReader.Outlook.RecipientType.Bcc)
                        message.Bcc.Add(address);
                    else
                        message.To.Add(address);
                }
            }
            if (!message.Headers.Contains(HeaderId.Subject))
                message.Subject = msg.Subject ?? string.Empty;
            if (!message.Headers.Contains(HeaderId.Date))
            {
                DateTimeOffset? date = msg.SentOn ?? msg.ReceivedOn ?? msg.CreationTime;
                if (date.HasValue)
                    message.Date = date.Value;
            }
            if (!message.Headers.Contains(HeaderId.MessageId))
                message.MessageId = MimeKit.Utils.MimeUtils.GenerateMessageId();

            var builder = new BodyBuilder();
            builder.TextBody = msg.BodyText;
            builder.HtmlBody = msg.BodyHtml;
            foreach (object item in msg.Attachments)
            {
                if (item is MsgReader.Outlook.Storage.Attachment attachment && attachment.Data != null)
                {
                    string name = string.IsNullOrEmpty(attachment.FileName) ? "attachment" : attachment.FileName;
                    MimeEntity entity;
                    if (attachment.IsInline && !string.IsNullOrEmpty(attachment.ContentId) && builder.HtmlBody != null)
                        entity = builder.LinkedResources.Add(name, attachment.Data);
                    else
                        entity = builder.Attachments.Add(name, attachment.Data);
                    if (!string.IsNullOrEmpty(attachment.ContentId))
                        entity.ContentId = attachment.ContentId;
                }
                else if (item is MsgReader.Outlook.Storage.Message embedded)
                {
                    builder.Attachments.Add(new MessagePart { Message = ToMime(embedded) });
                }
            }
            message.Body = builder.ToMessageBody();
            return message;
        }

        internal static string ClassOf(MsgReader.Outlook.MessageType type)
        {
            switch (type)
            {
                case MsgReader.Outlook.MessageType.EmailNonDeliveryReport:
                    return "REPORT.IPM.Note.NDR";
                case MsgReader.Outlook.MessageType.EmailDeliveryReport:
                    return "REPORT.IPM.Note.DR";
                case MsgReader.Outlook.MessageType.EmailReadReceipt:
                    return "REPORT.IPM.Note.IPNRN";
                case MsgReader.Outlook.MessageType.EmailNonReadReceipt:
                    return "REPORT.IPM.Note.IPNNRN";
                case MsgReader.Outlook.MessageType.Appointment:
                    return "IPM.Appointment";
                case MsgReader.Outlook.MessageType.AppointmentRequest:
                    return "IPM.Schedule.Meeting.Request";
                case MsgReader.Outlook.MessageType.AppointmentResponseCanceled:
                    return "IPM.Schedule.Meeting.Canceled";
                case MsgReader.Outlook.MessageType.AppointmentResponsePositive:
                    return "IPM.Schedule.Meeting.Resp.Pos";
                case MsgReader.Outlook.MessageType.AppointmentResponseNegative:
                    return "IPM.Schedule.Meeting.Resp.Neg";
                case MsgReader.Outlook.MessageType.AppointmentResponseTentative:
                    return "IPM.Schedule.Meeting.Resp.Tent";
                case MsgReader.Outlook.MessageType.Contact:
                    return "IPM.Contact";
                case MsgReader.Outlook.MessageType.Task:
                    return "IPM.Task";
                case MsgReader.Outlook.MessageType.StickyNote:
                    return "IPM.StickyNote";
                default:
                    return "IPM.Note";
            }
        }
    }
}
