// Replacement for Aspose.Email (not served): the mboxrd reader and writer the program calls,
// written from its callers. Each message starts with a "From " line; a body line that starts
// with "From " after any number of '>' gets one more '>' when written and loses one when read.
// The messages themselves are parsed and written by MimeKit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Aspose.Email.Storage.Mbox
{
    /// <summary>Reads the messages of an mbox file one after another.</summary>
    public class MboxrdStorageReader : IDisposable
    {
        private readonly Stream stream;
        private readonly bool leaveOpen;
        private readonly long origin;
        private readonly byte[] buffer = new byte[65536];
        private int bufferPos;
        private int bufferLen;
        private byte[] pendingFromLine;

        public MboxrdStorageReader(Stream stream, bool leaveOpen)
        {
            this.stream = stream ?? throw new ArgumentNullException(nameof(stream));
            this.leaveOpen = leaveOpen;
            origin = stream.CanSeek ? stream.Position : 0;
        }

        /// <summary>Counts the messages of the whole file (its "From " lines).</summary>
        public int GetTotalItemsCount()
        {
            if (!stream.CanSeek)
                throw new NotSupportedException("The mbox stream cannot seek.");
            long resume = stream.Position - (bufferLen - bufferPos);
            stream.Position = origin;
            bufferPos = bufferLen = 0;
            int count = 0;
            byte[] line;
            while ((line = ReadLine()) != null)
            {
                if (IsFromLine(line))
                    count++;
            }
            stream.Position = resume;
            bufferPos = bufferLen = 0;
            return count;
        }

        /// <summary>The next message, or null at the end of the file.</summary>
        public MailMessage ReadNextMessage()
        {
            byte[] line = pendingFromLine;
            pendingFromLine = null;
            while (line == null || !IsFromLine(line))
            {
                line = ReadLine();
                if (line == null)
                    return null;
            }
            var content = new MemoryStream();
            byte[] last = null;
            while ((line = ReadLine()) != null)
            {
                if (IsFromLine(line))
                {
                    pendingFromLine = line;
                    break;
                }
                if (last != null)
                    content.Write(last, 0, last.Length);
                last = Unquote(line);
            }
            // the empty line that separates one message from the next belongs to neither
            if (last != null && !IsEmptyLine(last))
                content.Write(last, 0, last.Length);
            content.Position = 0;
            return new MailMessage(MimeMessage.Load(content));
        }

        public void Dispose()
        {
            if (!leaveOpen)
                stream.Dispose();
        }

        internal static bool IsFromLine(byte[] line)
        {
            return line.Length >= 5 && line[0] == 'F' && line[1] == 'r' && line[2] == 'o' && line[3] == 'm' && line[4] == ' ';
        }

        private static bool IsEmptyLine(byte[] line)
        {
            return line.Length == 0 || (line.Length == 1 && line[0] == '\n') || (line.Length == 2 && line[0] == '\r' && line[1] == '\n');
        }

        // ">From " → "From ", ">>From " → ">From ", ...
        private static byte[] Unquote(byte[] line)
        {
            int i = 0;
            while (i < line.Length && line[i] == '>')
                i++;
            if (i == 0 || line.Length - i < 5 || !IsFromLine(line.Skip(i).Take(5).ToArray()))
                return line;
            return line.Skip(1).ToArray();
        }

        // One line with its line end, or null at the end of the stream.
        private byte[] ReadLine()
        {
            var line = new List<byte>(128);
            while (true)
            {
                if (bufferPos == bufferLen)
                {
                    bufferLen = stream.Read(buffer, 0, buffer.Length);
                    bufferPos = 0;
                    if (bufferLen <= 0)
                    {
                        bufferLen = 0;
                        return line.Count > 0 ? line.ToArray() : null;
                    }
                }
                byte b = buffer[bufferPos++];
                line.Add(b);
                if (b == '\n')
                    return line.ToArray();
            }
        }
    }

    /// <summary>Writes messages to an mbox file.</summary>
    public class MboxrdStorageWriter : IDisposable
    {
        private readonly Stream stream;

        /// <summary>Opens the file; with append true the messages go after those it holds already.</summary>
        public MboxrdStorageWriter(string filePath, bool append)
        {
            stream = new FileStream(filePath, append ? FileMode.Append : FileMode.Create, FileAccess.Write);
        }

        public void WriteMessage(MailMessage message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));
            WriteBytes(Encoding.ASCII.GetBytes(FromLine(message.Message)));
            byte[] body;
            using (var memory = new MemoryStream())
            {
                var format = FormatOptions.Default.Clone();
                format.NewLineFormat = NewLineFormat.Unix;
                message.Message.WriteTo(format, memory);
                body = memory.ToArray();
            }
            int start = 0;
            while (start < body.Length)
            {
                int end = Array.IndexOf(body, (byte)'\n', start);
                end = end < 0 ? body.Length : end + 1;
                if (NeedsQuote(body, start, end))
                    stream.WriteByte((byte)'>');
                stream.Write(body, start, end - start);
                start = end;
            }
            if (body.Length > 0 && body[body.Length - 1] != '\n')
                stream.WriteByte((byte)'\n');
            stream.WriteByte((byte)'\n');
        }

        public void Dispose()
        {
            stream.Dispose();
        }

        private void WriteBytes(byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }

        // A line of any number of '>' then "From " gets one more '>'.
        private static bool NeedsQuote(byte[] body, int start, int end)
        {
            int i = start;
            while (i < end && body[i] == '>')
                i++;
            return end - i >= 5 && body[i] == 'F' && body[i + 1] == 'r' && body[i + 2] == 'o' && body[i + 3] == 'm' && body[i + 4] == ' ';
        }

        // "From sender@example.org Thu Dec 10 14:18:04 2026"
        internal static string FromLine(MimeMessage message)
        {
            string sender = message.From.Mailboxes.Select(m => m.Address).FirstOrDefault()
                ?? (message.Sender != null ? message.Sender.Address : null);
            if (string.IsNullOrEmpty(sender) || sender.Any(char.IsWhiteSpace) || sender.Any(c => c > 127))
                sender = "MAILER-DAEMON";
            DateTime date = message.Headers.Contains(HeaderId.Date) ? message.Date.UtcDateTime : DateTime.UtcNow;
            string when = date.ToString("ddd MMM ", CultureInfo.InvariantCulture)
                + date.Day.ToString(CultureInfo.InvariantCulture).PadLeft(2)
                + date.ToString(" HH:mm:ss yyyy", CultureInfo.InvariantCulture);
            return "From " + sender + " " + when + "\n";
        }
    }
}
