using System;
using System.Collections.Generic;

namespace Welrano.PluginFramework
{
    /// <summary>
    /// A service looked up by name in PluginMgr.ServiceList. No plugin declares one, so none is
    /// running and none provides an object.
    /// </summary>
    public class Service : IServiceProvider
    {
        public string Name { get; set; }

        public object GetService(Type serviceType)
        {
            return null;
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
