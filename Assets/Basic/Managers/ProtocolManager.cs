/*
 * Keeps a code-to-Command table, filled by Init from [Cmd] classes, and per-code lists of listener
 * delegates of any type. Send goes through offlineSender when one is set; otherwise it builds a
 * PackageOut and passes it to NetManager.sendFunction. Receive notifies the receive handlers,
 * shows a hint for an error code unless the known command turns that off, and then calls each
 * listener. Replies are decoded at most once per target type, and an exception in one listener is
 * logged without stopping the others.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Basic.Net.Protocol;
using Basic.Net.Sockets;
using UnityEngine;

namespace Basic.Managers
{
    // Protocol registry and dispatch: [Cmd] classes give each code its reply type; listeners get
    // (errCode, decoded reply). Wire format: see Basic.Net.Sockets.PackageOut.
    public class ProtocolManager
    {
        private static ProtocolManager _instance;
        public static ProtocolManager instance
        {
            get
            {
                if (_instance == null) _instance = new ProtocolManager();
                return _instance;
            }
        }

        /// <summary>
        /// AddCommand with a code already present replaces the earlier command.
        /// </summary>
        private readonly Dictionary<int, Command> _commands = new Dictionary<int, Command>();
        private readonly Dictionary<int, List<Delegate>> _listeners = new Dictionary<int, List<Delegate>>();
        private readonly List<Action<int>> _sendHandlers = new List<Action<int>>();
        private readonly List<Action<int, int>> _receiveHandlers = new List<Action<int, int>>();

        /// <summary>
        /// When set, the static Send routes every message through it instead of SendMessage.
        /// </summary>
        public IProtocolSender offlineSender;

        public void Init(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes())
            {
                if (type.IsAbstract || !typeof(Command).IsAssignableFrom(type)) continue;
                // Classes without their own [Cmd] attribute (inherit is false) or without a public
                // parameterless constructor are skipped.
                if (type.GetCustomAttribute<CmdAttribute>(false) == null || type.GetConstructor(Type.EmptyTypes) == null) continue;
                AddCommand((Command)Activator.CreateInstance(type));
            }
        }

        public void AddCommand(Command cmd)
        {
            _commands[cmd.code] = cmd;
        }

        public Command GetCommand(int code)
        {
            Command cmd;
            _commands.TryGetValue(code, out cmd);
            return cmd;
        }

        public void RegistSendHandler(Action<int> handler)
        {
            _sendHandlers.Add(handler);
        }

        public void RegistReceiveHandler(Action<int, int> handler)
        {
            _receiveHandlers.Add(handler);
        }

        // Sends through the offline sender (queues while disconnected, reconnects) when there is one.
        public static void Send(int code, object data = null)
        {
            if (instance.offlineSender != null) instance.offlineSender.Send(code, data);
            else instance.SendMessage(code, data);
        }

        public void SendMessage(int code, object data = null)
        {
            var pkg = new PackageOut(code);
            if (data != null) PackageConverter.ObjectToPackage(data, pkg);
            NetManager.sendFunction(pkg);
        }

        public void OnSend(int code)
        {
            // The handlers are copied to an array first, so a handler may add or remove handlers
            // while this loop runs.
            foreach (var h in _sendHandlers.ToArray()) h(code);
        }

        public static void AddListener<T>(int code, T handler) where T : Delegate
        {
            instance._Add(code, handler);
        }

        public static void RemoveListener<T>(int code, T handler) where T : Delegate
        {
            instance._Remove(code, handler);
        }

        // handler(args): args[0] = error code, args[1] = decoded reply
        public static void AddListener(int code, Action<object[]> handler)
        {
            instance._Add(code, handler);
        }

        public static void RemoveListener(int code, Action<object[]> handler)
        {
            instance._Remove(code, handler);
        }

        public static void AddListener(int code, Delegate handler)
        {
            instance._Add(code, handler);
        }

        public static void RemoveListener(int code, Delegate handler)
        {
            instance._Remove(code, handler);
        }

        public void AddProtocolListent<T>(int code, T handler) where T : Delegate
        {
            _Add(code, handler);
        }

        public void RemoveProtocolListent<T>(int code, T handler) where T : Delegate
        {
            _Remove(code, handler);
        }

        private void _Add(int code, Delegate handler)
        {
            if (handler == null) return;
            List<Delegate> list;
            if (!_listeners.TryGetValue(code, out list)) _listeners[code] = list = new List<Delegate>();
            // Delegate equality applies, so the same method on the same target is kept only once
            // per code.
            if (!list.Contains(handler)) list.Add(handler);
        }

        private void _Remove(int code, Delegate handler)
        {
            List<Delegate> list;
            // A list emptied this way stays in the dictionary; Receive returns early for it.
            if (handler != null && _listeners.TryGetValue(code, out list)) list.Remove(handler);
        }

        // Main thread: a package from the server (reply or push).
        public void Receive(PackageIn pkg)
        {
            // Receive handlers get (code, package index) for every package, before error handling
            // and even when no listener exists.
            foreach (var h in _receiveHandlers.ToArray()) h(pkg.code, pkg.pkgIndex);

            var cmd = GetCommand(pkg.code);
            if (pkg.errCode != 0 && (cmd == null || cmd.showError))
            {
                Debug.LogWarning("protocol " + pkg.code + " error " + pkg.errCode);
                // The error code itself is the text key, so with no text for it the hint shows the
                // bare number.
                Hint.Show(OTManager.Get(pkg.errCode.ToString()));
            }

            List<Delegate> list;
            if (!_listeners.TryGetValue(pkg.code, out list) || list.Count == 0) return;

            // Per-package cache keyed by target type, so listeners asking for the same type share
            // one decoded object.
            var decoded = new Dictionary<Type, object>();
            // Iterating a copy lets a listener remove itself or others during dispatch.
            foreach (var handler in list.ToArray())
            {
                try
                {
                    _Invoke(handler, pkg, cmd, decoded);
                }
                catch (Exception e)
                {
                    // DynamicInvoke wraps a listener's exception in TargetInvocationException, so
                    // the inner exception is logged instead.
                    Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
                }
            }
        }

        private static object _Decode(Type type, PackageIn pkg, Dictionary<Type, object> decoded)
        {
            // Error replies and unknown reply types decode to null, so listeners get null for the
            // reply.
            if (type == null || pkg.errCode != 0) return null;
            object value;
            if (!decoded.TryGetValue(type, out value))
            {
                // Each new type is decoded from the start of the package, so an earlier decode
                // does not shift the read position.
                pkg.position = 0;
                value = PackageConverter.PackageToObject(type, pkg);
                decoded[type] = value;
            }
            return value;
        }

        private static void _Invoke(Delegate handler, PackageIn pkg, Command cmd, Dictionary<Type, object> decoded)
        {
            // The parameters of the delegate's Invoke method decide how it is called.
            var ps = handler.GetType().GetMethod("Invoke").GetParameters();
            if (handler is Action<object[]>)
            {
                // Action<object[]> listeners get the command's resultType decoded, or null when
                // the code has no command.
                var down = _Decode(cmd == null ? null : cmd.resultType, pkg, decoded);
                ((Action<object[]>)handler)(new object[] { pkg.errCode, down });
            }
            else if (handler is PtAction)
            {
                ((PtAction)handler)(pkg.errCode);
            }
            else if (ps.Length == 2)
            {
                var type = ps[1].ParameterType;
                // A listener whose second parameter is object, or a base of resultType, gets
                // resultType decoded; if the parameter isn't assignable from resultType, the
                // package is decoded as the parameter's own type.
                var resultType = cmd != null && cmd.resultType != null && type.IsAssignableFrom(cmd.resultType) ? cmd.resultType : type;
                handler.DynamicInvoke(pkg.errCode, _Decode(resultType, pkg, decoded));
            }
            else
            {
                // A delegate with no parameters or more than two makes DynamicInvoke throw, which
                // Receive catches and logs.
                handler.DynamicInvoke(pkg.errCode);
            }
        }
    }
}
