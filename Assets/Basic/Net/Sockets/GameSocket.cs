/*
 * Keeps one TCP connection to a game server and hands its results to whoever polls. Connect starts
 * a thread that connects with a timeout and then reads frames until the stream ends or fails;
 * every outcome goes into a concurrent queue that Poll drains. A generation counter, raised under
 * _lock on each Connect and Close, lets a thread from an older connection discard its results
 * instead of touching the current one. Send writes on the calling thread and locks on the stream
 * while it writes.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Threading;

namespace Basic.Net.Sockets
{
    // TCP client of the game socket. Connecting and receiving run on background threads; everything they
    // produce (connect result, decoded packages, close) is queued and taken by Poll on the main thread.
    public class GameSocket
    {
        public enum EventType { Connected, ConnectFailed, Closed, Package }

        public struct SocketEvent
        {
            public EventType type;
            public PackageIn package;
            public string message;
        }

        public const int CONNECT_TIMEOUT_MS = 5000;

        private readonly object _lock = new object();
        private readonly ConcurrentQueue<SocketEvent> _events = new ConcurrentQueue<SocketEvent>();
        private TcpClient _client;
        private NetworkStream _stream;
        private int _generation;

        public string ip { get; private set; }
        public int port { get; private set; }

        public bool Connected
        {
            get
            {
                lock (_lock) { return _client != null && _stream != null && _client.Connected; }
            }
        }

        public void Connect(string ip, int port)
        {
            // Closing first with byUser true drops any old connection without queuing a Closed
            // event for it.
            Close(true);
            this.ip = ip;
            this.port = port;
            int gen;
            lock (_lock) { gen = ++_generation; }
            var t = new Thread(() => _ConnectThread(gen, ip, port));
            t.IsBackground = true;
            t.Name = "GameSocket.Connect";
            t.Start();
        }

        private void _ConnectThread(int gen, string ip, int port)
        {
            var client = new TcpClient();
            client.NoDelay = true;
            try
            {
                // Wait wraps a ConnectAsync failure in an AggregateException, which is why the
                // message below prefers InnerException when there is one.
                if (!client.ConnectAsync(ip, port).Wait(CONNECT_TIMEOUT_MS)) throw new TimeoutException("connect timeout");
            }
            catch (Exception e)
            {
                client.Dispose();
                // A failure for a connection that has since been replaced or closed is not
                // reported.
                lock (_lock) { if (gen != _generation) return; }
                _events.Enqueue(new SocketEvent { type = EventType.ConnectFailed, message = ip + ":" + port + " " + (e.InnerException ?? e).Message });
                return;
            }
            NetworkStream stream;
            lock (_lock)
            {
                // The generation check and the publishing of _client and _stream happen in one
                // lock, so Close cannot run between them and leave a live client behind.
                if (gen != _generation) { client.Dispose(); return; }
                _client = client;
                _stream = stream = client.GetStream();
            }
            _events.Enqueue(new SocketEvent { type = EventType.Connected });
            _ReceiveLoop(gen, stream);
        }

        private void _ReceiveLoop(int gen, NetworkStream stream)
        {
            string reason = "closed by server";
            try
            {
                while (true)
                {
                    var frame = PackageIn.ReadFrame(stream);
                    // Null means the server ended the stream, so the Closed reason keeps its
                    // default text.
                    if (frame == null) break;
                    _events.Enqueue(new SocketEvent { type = EventType.Package, package = PackageIn.Unpack(frame) });
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
            }
            lock (_lock)
            {
                // When Close ran first, its _Drop disposed the client and the read threw. This
                // check then stops a second drop and a second Closed event.
                if (gen != _generation) return;
                _Drop();
            }
            _events.Enqueue(new SocketEvent { type = EventType.Closed, message = reason });
        }

        public void Send(byte[] bytes)
        {
            NetworkStream stream;
            lock (_lock) { stream = _stream; }
            if (stream == null) throw new InvalidOperationException("socket not connected");
            // Locking on the stream keeps frames from two senders from interleaving on the wire.
            lock (stream) { stream.Write(bytes, 0, bytes.Length); }
        }

        // byUser: closed by the client itself (no Closed event is queued)
        public void Close(bool byUser)
        {
            bool had;
            lock (_lock)
            {
                had = _client != null;
                ++_generation;
                _Drop();
            }
            // Nothing is queued when there was no client, so closing twice reports at most once.
            if (had && !byUser) _events.Enqueue(new SocketEvent { type = EventType.Closed, message = "closed" });
        }

        private void _Drop()
        {
            if (_client != null)
            {
                try { _client.Client.Shutdown(SocketShutdown.Both); } catch (Exception) { }
                _client.Dispose();
            }
            _client = null;
            _stream = null;
        }

        public bool Poll(out SocketEvent e)
        {
            return _events.TryDequeue(out e);
        }
    }
}
