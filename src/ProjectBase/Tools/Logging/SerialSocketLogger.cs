/*
 * Sends each line over one lazily opened TCP connection, one line at a time under a lock on the
 * logger. A failure closes the connection and rethrows, so the next Write reconnects and a
 * wrapping logger can see the failure.
 */
using System.IO;
using System.Net.Sockets;

namespace ProjectBase.Tools.Logging
{
    /// <summary>Writes each line, one at a time, over a TCP connection, connecting again after it breaks.</summary>
    public class SerialSocketLogger : Logger
    {
        private readonly string _host;
        private readonly int _port;
        /// <summary>
        /// Null means not connected: before the first write, and again after any failure.
        /// </summary>
        private TcpClient _client;
        private StreamWriter _writer;

        public SerialSocketLogger(string host, int port)
        {
            _host = host;
            _port = port;
        }

        protected internal override void Write(LogSeverity severity, string line)
        {
            lock (this)
            {
                try
                {
                    if (_client == null)
                    {
                        // The connection is made on first write, so constructing the logger never
                        // touches the network.
                        _client = new TcpClient(_host, _port);
                        _writer = new StreamWriter(_client.GetStream());
                    }
                    _writer.WriteLine(line);
                    // Flushing after every line sends it at once instead of leaving it in the
                    // writer's buffer.
                    _writer.Flush();
                }
                catch
                {
                    // Dropping the client makes the next Write reconnect. The rethrow lets a
                    // wrapper such as InsistentLogger queue the line and retry it.
                    if (_client != null)
                        _client.Close();
                    _client = null;
                    throw;
                }
            }
        }
    }
}
