/*
 * Sends one mail per entry, with the severity name as subject and the formatted line as body,
 * through a single SmtpClient.
 */
using System.Net.Mail;

namespace ProjectBase.Tools.Logging
{
    /// <summary>Sends one mail per entry, the line in its body.</summary>
    public class EmailLogger : Logger
    {
        private readonly SmtpClient _client;
        private readonly string _from;
        private readonly string _to;

        public EmailLogger(SmtpClient client, string from, string to)
        {
            _client = client;
            _from = from;
            _to = to;
        }

        protected internal override void Write(LogSeverity severity, string line)
        {
            // An SmtpClient does not allow overlapping sends, so concurrent writers take turns on
            // it. A send failure goes back to the caller.
            lock (_client)
                _client.Send(_from, _to, severity.ToString(), line);
        }
    }
}
