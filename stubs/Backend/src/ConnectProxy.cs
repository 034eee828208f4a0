// Stand-in for the lab network the app runs on: an HTTP proxy on 127.0.0.1. A CONNECT tunnel,
// whatever host it names, is joined to the backend's own HTTPS listener; a plain request in
// absolute-URI form is joined to the backend's HTTP listener.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.Backend
{
    /// <summary>
    /// Start binds the listener and runs the accept loop in the background. Each connection reads
    /// at most 64 KiB until a blank line ends the head, then is either tunnelled or forwarded and
    /// piped both ways until both sides close. Dispose cancels the shared token that every loop and
    /// read watches.
    /// </summary>
    public sealed class ConnectProxy : IDisposable
    {
        private const int MaxHeadLength = 64 * 1024;

        private readonly TcpListener _listener;
        private readonly int _httpsPort;
        private readonly int _httpPort;
        private readonly CancellationTokenSource _stop = new CancellationTokenSource();

        public ConnectProxy(int port, int httpsPort, int httpPort)
        {
            _httpsPort = httpsPort;
            _httpPort = httpPort;
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public void Start()
        {
            _listener.Start();
            _ = AcceptLoopAsync();
        }

        private async Task AcceptLoopAsync()
        {
            while (!_stop.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync(_stop.Token).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    return;
                }
                _ = HandleAsync(client);
            }
        }

        private async Task HandleAsync(TcpClient client)
        {
            using (client)
            {
                try
                {
                    client.NoDelay = true;
                    var downstream = client.GetStream();
                    var buffer = new byte[MaxHeadLength];
                    var length = 0;
                    var headEnd = -1;
                    while (headEnd < 0)
                    {
                        if (length == buffer.Length)
                        {
                            return;
                        }
                        var read = await downstream.ReadAsync(buffer.AsMemory(length), _stop.Token).ConfigureAwait(false);
                        if (read == 0)
                        {
                            return;
                        }
                        length += read;
                        headEnd = IndexOfHeadEnd(buffer, length);
                    }

                    var head = Encoding.ASCII.GetString(buffer, 0, headEnd);
                    var requestLine = head.Split("\r\n")[0].Split(' ');
                    if (requestLine.Length < 3)
                    {
                        await WriteAsync(downstream, "HTTP/1.1 400 Bad Request\r\nContent-Length: 0\r\nConnection: close\r\n\r\n").ConfigureAwait(false);
                        return;
                    }

                    using var upstream = new TcpClient { NoDelay = true };
                    if (string.Equals(requestLine[0], "CONNECT", StringComparison.OrdinalIgnoreCase))
                    {
                        // A real proxy dials the host and port named in the CONNECT target, but
                        // requestLine[1] is never read on this branch, so the certificate is
                        // chosen later from the SNI of the client's TLS handshake alone.
                        await upstream.ConnectAsync(IPAddress.Loopback, _httpsPort, _stop.Token).ConfigureAwait(false);
                        await WriteAsync(downstream, "HTTP/1.1 200 Connection established\r\n\r\n").ConfigureAwait(false);
                        var upstreamStream = upstream.GetStream();
                        // Bytes that came after the CONNECT head already belong to the tunnel.
                        var rest = length - (headEnd + 4);
                        if (rest > 0)
                        {
                            await upstreamStream.WriteAsync(buffer.AsMemory(headEnd + 4, rest), _stop.Token).ConfigureAwait(false);
                        }
                        await PipeAsync(downstream, upstreamStream).ConfigureAwait(false);
                    }
                    else if (requestLine[1].StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                    {
                        // Kestrel takes the absolute-form request target as it is, and keeps the Host.
                        await upstream.ConnectAsync(IPAddress.Loopback, _httpPort, _stop.Token).ConfigureAwait(false);
                        var upstreamStream = upstream.GetStream();
                        await upstreamStream.WriteAsync(buffer.AsMemory(0, length), _stop.Token).ConfigureAwait(false);
                        await PipeAsync(downstream, upstreamStream).ConfigureAwait(false);
                    }
                    else
                    {
                        await WriteAsync(downstream, "HTTP/1.1 400 Bad Request\r\nContent-Length: 0\r\nConnection: close\r\n\r\n").ConfigureAwait(false);
                    }
                }
                catch (Exception)
                {
                    // A client or tunnel that goes away ends only its own connection.
                }
            }
        }

        private async Task PipeAsync(NetworkStream a, NetworkStream b)
        {
            // Each direction runs until its sender closes, then passes the close on.
            await Task.WhenAll(CopyAsync(a, b, _stop.Token), CopyAsync(b, a, _stop.Token)).ConfigureAwait(false);
        }

        private static async Task CopyAsync(NetworkStream from, NetworkStream to, CancellationToken token)
        {
            var buffer = new byte[16 * 1024];
            try
            {
                while (true)
                {
                    var read = await from.ReadAsync(buffer, token).ConfigureAwait(false);
                    if (read == 0)
                    {
                        break;
                    }
                    await to.WriteAsync(buffer.AsMemory(0, read), token).ConfigureAwait(false);
                }
                to.Socket.Shutdown(SocketShutdown.Send);
            }
            catch (Exception)
            {
                // A broken direction ends the other one too.
                from.Socket.Close();
                to.Socket.Close();
            }
        }

        private static int IndexOfHeadEnd(byte[] buffer, int length)
        {
            for (var i = 3; i < length; i++)
            {
                if (buffer[i - 3] == '\r' && buffer[i - 2] == '\n' && buffer[i - 1] == '\r' && buffer[i] == '\n')
                {
                    return i - 3;
                }
            }
            return -1;
        }

        private Task WriteAsync(NetworkStream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            return stream.WriteAsync(bytes, 0, bytes.Length, _stop.Token);
        }

        public void Dispose()
        {
            _stop.Cancel();
            _listener.Stop();
        }
    }
}
