using System;
using System.Collections.Generic;

namespace Welrano.PluginFramework
{
    /// <summary>
    /// A service that a plugin declares: PluginMgr.StartupServices creates an instance of its
    /// type at the start-up stage it names, and StopServices ends it.
    /// </summary>
    public class Service : IServiceProvider
    {
        private object instance;

        public string Name { get; set; }

        public Type ServiceType { get; set; }

        public StartupKind StartupKind { get; set; }

        public object GetService(Type serviceType)
        {
            return (instance != null && serviceType.IsInstanceOfType(instance)) ? instance : null;
        }

        internal void Start()
        {
            if (instance == null)
                instance = Activator.CreateInstance(ServiceType);
        }

        internal void Stop()
        {
            IDisposable disposable = instance as IDisposable;
            if (disposable != null)
                disposable.Dispose();
            instance = null;
        }
    }

    /// <summary>
    /// Services by name (null for an unknown name).
    /// </summary>
    public class Services : List<Service>
    {
        public Service this[string name]
        {
            get { return Find(s => s.Name == name); }
        }
    }

    /// <summary>
    /// What a plugin's service offers to the other plugins.
    /// </summary>
    public interface IServicePlugin
    {
    }

    /// <summary>
    /// Settings that the host lends the plugins to read.
    /// </summary>
    public interface IReadOnlySettings
    {
    }

    public interface IReadOnlySettingsProvider
    {
        IReadOnlySettings ReadOnlySettings { get; }
    }

    public class ReadOnlySettings : IReadOnlySettings
    {
    }
}
