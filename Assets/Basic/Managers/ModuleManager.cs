/*
 * Keeps one main module and a list of side modules, creating each from its Type and driving it
 * through Begin and End. GotoModule ends the previous main module before the new one begins;
 * AddAdditionalModule first ends any side module of exactly the same type. StartWhenLoaded waits
 * until a module stops loading and calls Started only if it is still the main module or still
 * listed, so a module replaced in the meantime never gets Started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Basic.Managers.Helper;

namespace Basic.Managers
{
    // Holds the current (main) module and the additional modules that run beside it. GotoModule replaces the main
    // module (the old one is disposed); additional modules are added and removed by type; data reaches the module.
    public class ModuleManager
    {
        private static ModuleManager _instance;

        public static ModuleManager instance
        {
            get
            {
                if (_instance == null) _instance = new ModuleManager();
                return _instance;
            }
        }

        private readonly List<BaseModule> _additionalModules = new List<BaseModule>();

        public BaseModule currentModule { get; private set; }

        public void GotoModule(Type moduleType, object data = null, Action onStarted = null)
        {
            BaseModule old = currentModule;
            // Cleared before End runs, so code reached from the old module's End sees no main
            // module.
            currentModule = null;
            if (old != null) old.End();
            // moduleType needs a public parameterless constructor and must derive from BaseModule;
            // otherwise CreateInstance or the cast throws, after the old module has already ended.
            BaseModule module = (BaseModule)Activator.CreateInstance(moduleType);
            currentModule = module;
            module.Begin(data);
            if (onStarted != null) onStarted();
        }

        public void AddAdditionalModule(Type moduleType, object data = null)
        {
            // Matches by exact type, so adding a base type does not remove a subclass module.
            RemoveAdditionalModule(moduleType);
            BaseModule module = (BaseModule)Activator.CreateInstance(moduleType);
            _additionalModules.Add(module);
            module.Begin(data);
        }

        public void RemoveAdditionalModule(Type moduleType)
        {
            BaseModule module = _additionalModules.Find(m => m.GetType() == moduleType);
            if (module == null) return;
            _additionalModules.Remove(module);
            module.End();
        }

        public void RemoveAllAdditionalModules()
        {
            List<BaseModule> modules = new List<BaseModule>(_additionalModules);
            _additionalModules.Clear();
            // The list is emptied before any End runs, and modules end in reverse order of
            // addition.
            for (int i = modules.Count - 1; i >= 0; i--) modules[i].End();
        }

        public bool ExistAdditionalModule(Type moduleType)
        {
            return _additionalModules.Exists(m => m.GetType() == moduleType);
        }

        public T FindAdditionalModule<T>() where T : BaseModule
        {
            // Unlike ExistAdditionalModule, this also matches subclasses and returns the first
            // match added, or null.
            return (T)_additionalModules.Find(m => m is T);
        }

        internal void StartWhenLoaded(BaseModule module)
        {
            FrameworkRunner.Run(_WaitLoaded(module));
        }

        private IEnumerator _WaitLoaded(BaseModule module)
        {
            // One frame always passes before isLoading is first checked, so Started never runs in
            // the same frame as StartWhenLoaded.
            yield return null;
            while (module.isLoading) yield return null;
            if (module == currentModule || _additionalModules.Contains(module)) module.Started();
        }
    }
}
