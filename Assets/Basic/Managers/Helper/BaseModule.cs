using PureMVC.Patterns;

namespace Basic.Managers.Helper
{
    // A game module: ModuleManager creates it, hands it the data of GotoModule/AddAdditionalModule and calls _Init.
    // _Init loads the module's scene when it names one (_LoadLevel, then waits while isLoading) and then calls _Start,
    // where the module registers its mediators, proxies and commands; _Dispose removes them when the module goes.
    public abstract class BaseModule
    {
        protected string _scene;
        protected object _data;

        protected static Facade facade
        {
            get { return Facade.Instance; }
        }

        public BaseModule()
        {
        }

        public BaseModule(string scene)
        {
            _scene = scene;
        }

        public virtual float prepareTime
        {
            get { return 0f; }
        }

        public virtual bool isLoading
        {
            get { return false; }
        }

        internal void Begin(object data)
        {
            _data = data;
            _Init();
        }

        internal void End()
        {
            _Dispose();
        }

        internal void Started()
        {
            _Start();
        }

        protected virtual void _Init()
        {
            if (string.IsNullOrEmpty(_scene))
            {
                _Start();
                return;
            }
            _LoadLevel();
            ModuleManager.instance.StartWhenLoaded(this);
        }

        protected virtual void _LoadLevel()
        {
        }

        protected virtual void _Start()
        {
        }

        protected virtual void _Dispose()
        {
        }
    }
}
