// Stand-in for PureMVC's patterns (PureMVC.Patterns): a real Facade that routes notifications to the
// mediators that list them and to commands (a new instance each time), and holds proxies and mediators by name.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body = null, string type = null)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public string Name { get; private set; }
        public object Body { get; set; }
        public string Type { get; set; }
    }

    public class Notifier
    {
        protected Facade Facade
        {
            get { return Facade.Instance; }
        }

        public void SendNotification(string notificationName, object body = null, string type = null)
        {
            Facade.Instance.SendNotification(notificationName, body, type);
        }
    }

    public class Mediator : Notifier
    {
        private readonly string _mediatorName;

        public Mediator(string mediatorName = null)
        {
            _mediatorName = mediatorName ?? "Mediator";
        }

        public virtual string MediatorName
        {
            get { return _mediatorName; }
        }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification)
        {
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    public class Proxy : Notifier
    {
        private readonly string _proxyName;

        public Proxy(string proxyName = null)
        {
            _proxyName = proxyName ?? "Proxy";
        }

        public virtual string ProxyName
        {
            get { return _proxyName; }
        }

        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    public class SimpleCommand : Notifier
    {
        public virtual void Execute(INotification notification)
        {
        }
    }

    public class Facade
    {
        private static Facade _instance;
        private static readonly object _staticLock = new object();

        private readonly object _lock = new object();
        private readonly Dictionary<string, Proxy> _proxies = new Dictionary<string, Proxy>();
        private readonly Dictionary<string, Mediator> _mediators = new Dictionary<string, Mediator>();
        private readonly Dictionary<string, Type> _commands = new Dictionary<string, Type>();
        // observers per notification name, in registration order: a mediator, or the command key (the name itself)
        private readonly Dictionary<string, List<object>> _observers = new Dictionary<string, List<object>>();

        protected Facade()
        {
        }

        public static Facade Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_staticLock)
                    {
                        if (_instance == null) _instance = new Facade();
                    }
                }
                return _instance;
            }
        }

        public void RegisterProxy(Proxy proxy)
        {
            lock (_lock) _proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public Proxy RetrieveProxy(string proxyName)
        {
            lock (_lock)
            {
                Proxy proxy;
                return proxyName != null && _proxies.TryGetValue(proxyName, out proxy) ? proxy : null;
            }
        }

        public Proxy RemoveProxy(string proxyName)
        {
            Proxy proxy;
            lock (_lock)
            {
                if (proxyName == null || !_proxies.TryGetValue(proxyName, out proxy)) return null;
                _proxies.Remove(proxyName);
            }
            proxy.OnRemove();
            return proxy;
        }

        public void RegisterMediator(Mediator mediator)
        {
            lock (_lock)
            {
                if (_mediators.ContainsKey(mediator.MediatorName)) return;
                _mediators[mediator.MediatorName] = mediator;
            }
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
            {
                lock (_lock)
                {
                    foreach (string name in interests) AddObserver(name, mediator);
                }
            }
            mediator.OnRegister();
        }

        public Mediator RetrieveMediator(string mediatorName)
        {
            lock (_lock)
            {
                Mediator mediator;
                return mediatorName != null && _mediators.TryGetValue(mediatorName, out mediator) ? mediator : null;
            }
        }

        public Mediator RemoveMediator(string mediatorName)
        {
            Mediator mediator;
            lock (_lock)
            {
                if (mediatorName == null || !_mediators.TryGetValue(mediatorName, out mediator)) return null;
                _mediators.Remove(mediatorName);
                foreach (List<object> list in _observers.Values) list.Remove(mediator);
            }
            mediator.OnRemove();
            return mediator;
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            lock (_lock)
            {
                if (!_commands.ContainsKey(notificationName)) AddObserver(notificationName, notificationName);
                _commands[notificationName] = commandType;
            }
        }

        public void RemoveCommand(string notificationName)
        {
            lock (_lock)
            {
                if (!_commands.Remove(notificationName)) return;
                List<object> list;
                if (_observers.TryGetValue(notificationName, out list)) list.Remove(notificationName);
            }
        }

        public void SendNotification(string notificationName, object body = null, string type = null)
        {
            NotifyObservers(new Notification(notificationName, body, type));
        }

        private void NotifyObservers(INotification notification)
        {
            object[] observers;
            lock (_lock)
            {
                List<object> list;
                if (notification.Name == null || !_observers.TryGetValue(notification.Name, out list)) return;
                observers = list.ToArray();
            }
            foreach (object observer in observers)
            {
                Mediator mediator = observer as Mediator;
                if (mediator != null)
                {
                    mediator.HandleNotification(notification);
                    continue;
                }
                Type commandType;
                lock (_lock)
                {
                    if (!_commands.TryGetValue((string)observer, out commandType)) continue;
                }
                // Only SimpleCommand subclasses can run here, and any other registered type throws
                // InvalidCastException; PureMVC casts to its ICommand interface instead, so
                // command types outside SimpleCommand, such as MacroCommand, run there.
                SimpleCommand command = (SimpleCommand)Activator.CreateInstance(commandType);
                command.Execute(notification);
            }
        }

        private void AddObserver(string notificationName, object observer)
        {
            List<object> list;
            if (!_observers.TryGetValue(notificationName, out list))
            {
                list = new List<object>();
                _observers[notificationName] = list;
            }
            list.Add(observer);
        }
    }
}
