/*
 * Connects a view to PluginManage: InitModules loads plugins from the "plugins" folder under the
 * application base and hands their display names to the view, and LoadModuleByName maps a chosen
 * name back to its type name, then resolves and loads that plugin.
 */
using System;
using System.Collections.Generic;

namespace fendeVel.Infrastructure
{
    public class PluginPresenter
    {
        private IPluginView view;
        private Dictionary<string, string> _plugins;
        private string pluginsPath = System.IO.Path.Combine(System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "plugins");
        public PluginPresenter(IPluginView view)
        {
            this.view = view;
        }
        public void InitModules()
        {
            if (!System.IO.Directory.Exists(pluginsPath))
            {
                // Creating the folder lets Load return an empty map rather than throw.
                System.IO.Directory.CreateDirectory(pluginsPath);
            }
            _plugins = PluginManage.Load(pluginsPath);
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, string> kv in _plugins)
            {
                keys.Add(kv.Key);
            }
            view.SetModules(keys);
        }
        public void LoadModuleByName(string ModuleName)
        {
            // InitModules must have run first; an unknown name throws KeyNotFoundException.
            IPlugin module = PluginManage.Resolve(_plugins[ModuleName]);
            module.LoadPlugin();
            view.ShowModules();
        }
    }
}
