namespace SoltaRio
{
    public static class ImapType
    {
        public const string gmail_server = "imap.gmail.com";
        public const string yahoo_server = "imap.mail.yahoo.com";
    }
}
