/*
 * Holds one GameSocket behind a lazily created singleton and drains its events once a frame: Init
 * creates a single dispatcher object, and its Update calls Tick. Tick sends connect results to
 * SocketWacher and packages to ProtocolManager. Send drops a package while the socket is
 * disconnected and reports it to ProtocolManager.OnSend only after a successful write.
 * SocketWacher keeps the last address given to its own Connect so that Reconnect can dial it
 * again. SenderWatcher counts sends against replies and never goes below zero.
 */
using System;
using Basic.Net.Sockets;
using UnityEngine;

namespace Basic.Managers
{
    // Owns the game socket; a hidden "SocketManager" GameObject dispatches what the socket received on the
    // main thread every frame (Update), so protocol handlers run on the engine's frame.
    public class SocketManager
    {
        private static SocketManager _instance;
        public static SocketManager instance
        {
            get
            {
                if (_instance == null) _instance = new SocketManager();
                return _instance;
            }
        }

        /// <summary>
        /// The same GameSocket is kept for the manager's whole life, and every Connect and Close
        /// acts on this instance again.
        /// </summary>
        private readonly GameSocket _socket = new GameSocket();
        /// <summary>
        /// Stays null until Init runs, and it also serves as the mark that Init has run.
        /// </summary>
        private SocketDispatcher _dispatcher;

        public GameSocket socket { get { return _socket; } }

        public void Init()
        {
            // Connect calls Init every time, so this return keeps the scene to one dispatcher
            // object.
            if (_dispatcher != null) return;
            var go = new GameObject("SocketManager");
            // Keeps the dispatcher alive across scene loads; without it, polling and therefore all
            // package handling would stop at the first scene change.
            UnityEngine.Object.DontDestroyOnLoad(go);
            _dispatcher = go.AddComponent<SocketDispatcher>();
        }

        public void Connect(string ip, int port)
        {
            Init();
            Debug.Log("SocketManager: connect " + ip + ":" + port);
            _socket.Connect(ip, port);
        }

        public void Close()
        {
            _socket.Close(true);
        }

        // through the offline sender when there is one: it logs in again (10001) on the new connection
        public void Reconnect()
        {
            // With no offline sender, the fallback only redials the address that SocketWacher
            // recorded.
            if (ProtocolManager.instance.offlineSender != null) ProtocolManager.instance.offlineSender.Reconnect();
            else SocketWacher.instance.Reconnect();
        }

        public void Send(PackageOut pkg)
        {
            // A package sent while disconnected is only logged: ProtocolManager.OnSend is not
            // called for it.
            if (!_socket.Connected)
            {
                Debug.LogWarning("SocketManager: not connected, package " + pkg.code + " dropped");
                return;
            }
            try
            {
                _socket.Send(pkg.Pack());
            }
            catch (Exception e)
            {
                Debug.LogWarning("SocketManager: send " + pkg.code + " failed: " + e.Message);
                // After a failed write the socket is closed and the early return skips OnSend, so
                // only packages whose Send did not throw get counted.
                _socket.Close(false);
                return;
            }
            ProtocolManager.instance.OnSend(pkg.code);
        }

        // Runs on the main thread (SocketDispatcher.Update): connect results, then received packages.
        public void Tick()
        {
            GameSocket.SocketEvent e;
            // Drains every queued event in one frame in queue order, so a single Tick can deliver
            // a connect result followed by several packages.
            while (_socket.Poll(out e))
            {
                switch (e.type)
                {
                    case GameSocket.EventType.Connected:
                        SocketWacher.instance.OnConnected();
                        break;
                    case GameSocket.EventType.ConnectFailed:
                        Debug.LogWarning("SocketManager: connect failed " + e.message);
                        SocketWacher.instance.OnError();
                        break;
                    case GameSocket.EventType.Closed:
                        Debug.Log("SocketManager: socket closed (" + e.message + ")");
                        SocketWacher.instance.OnClosed();
                        break;
                    case GameSocket.EventType.Package:
                        ProtocolManager.instance.Receive(e.package);
                        break;
                }
            }
        }
    }

    public class SocketDispatcher : MonoBehaviour
    {
        void Update()
        {
            SocketManager.instance.Tick();
        }
    }

    /// <summary>
    /// Records only addresses passed to its own Connect; a direct SocketManager.Connect leaves _ip
    /// unchanged, so Reconnect would dial the previous address.
    /// </summary>
    public class SocketWacher
    {
        private static SocketWacher _instance;
        public static SocketWacher instance
        {
            get
            {
                if (_instance == null) _instance = new SocketWacher();
                return _instance;
            }
        }

        private string _ip;
        private int _port;

        public event Action socketConnected;
        // the connection lost (not closed by the client) or not made; kept over Clear (the UI's offline notice)
        public event Action socketClosed;
        public event Action socketError;

        public void Connect(string ip, int port)
        {
            _ip = ip;
            _port = port;
            SocketManager.instance.Connect(ip, port);
        }

        public void Reconnect()
        {
            // Nothing has been recorded until Connect has run here at least once.
            if (string.IsNullOrEmpty(_ip))
            {
                Debug.LogWarning("SocketWacher: nothing to reconnect to");
                return;
            }
            SocketManager.instance.Connect(_ip, _port);
        }

        public void Clear()
        {
            // Only the connected subscribers are dropped; socketClosed and socketError listeners
            // stay subscribed across Clear.
            socketConnected = null;
        }

        public void OnConnected()
        {
            // The delegate is copied to a local before the null test so the list cannot change
            // between the test and the call.
            var handler = socketConnected;
            if (handler != null) handler();
        }

        public void OnClosed()
        {
            if (socketClosed != null) socketClosed();
        }

        public void OnError()
        {
            if (socketError != null) socketError();
        }
    }

    // Counts requests that wait for their reply.
    public class SenderWatcher
    {
        private static SenderWatcher _instance;
        public static SenderWatcher instance
        {
            get
            {
                if (_instance == null) _instance = new SenderWatcher();
                return _instance;
            }
        }

        private int _sendCount;
        public int sendCount { get { return _sendCount; } }

        public void OnSend()
        {
            ++_sendCount;
        }

        public void OnReceive()
        {
            // A reply that has no counted request leaves the count at 0 instead of making it
            // negative.
            if (_sendCount > 0) --_sendCount;
        }

        public void Clear()
        {
            _sendCount = 0;
        }
    }
}
