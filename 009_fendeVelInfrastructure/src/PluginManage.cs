/*
 * Finds plugin classes in ".plg" assemblies in a folder, registers each in a shared static Unity
 * container under its full type name, and returns display names mapped to those full names. Load
 * must run before Resolve, which looks a type up by one of the full names returned as values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Unity;

namespace fendeVel.Infrastructure
{
    public class PluginManage
    {
        /// <summary>
        /// Load plugins from specified path
        /// </summary>
        /// <param name="path">specified path</param>
        /// <returns>pluginname-classfullname pairs</returns>
        public static Dictionary<string, string> Load(string path)
        {
            // A missing folder throws instead of giving an empty map.
            if (!System.IO.Directory.Exists(path))
            {
                throw new System.IO.DirectoryNotFoundException();
            }
            Dictionary<string, string> dlls = new Dictionary<string, string>();
            foreach (string filename in System.IO.Directory.GetFiles(path))
            {
                // The extension check ignores case, so "A.PLG" also matches.
                if (filename.ToLower().EndsWith(".plg"))
                {
                    Assembly assembly = Assembly.LoadFrom(filename);
                    Type[] types = assembly.GetTypes();
                    foreach (Type type in types)
                    {

                        // Matches the interface by its simple name only.
                        Type iface = type.GetInterface(typeof(IPlugin).Name);
                        if (iface != null)
                        {
                            // This instance is used only to read PluginName; the container builds
                            // its own instance later on Resolve.
                            IPlugin plugin = assembly.CreateInstance(type.FullName) as IPlugin;
                            if (plugin != null)
                            {
                                _container.RegisterType(typeof(IPlugin), type, type.FullName, new Unity.Lifetime.ExternallyControlledLifetimeManager());
                                string pluginname = string.IsNullOrEmpty(plugin.PluginName) ? type.FullName : plugin.PluginName;
                                // Only one suffix is tried: a second plugin with the same name
                                // becomes "Name_1", and a third would repeat "Name_1" and make Add
                                // throw.
                                pluginname = dlls.ContainsKey(pluginname) ? pluginname + "_1" : pluginname;
                                dlls.Add(pluginname, type.FullName);
                            }
                        }
                    }
                }
            }
            return dlls;
        }
        /// <summary>
        /// Resolve a class by its full name
        /// </summary>
        /// <param name="name">full name</param>
        /// <returns></returns>
        public static IPlugin Resolve(string name)
        {
            System.GC.Collect();
            // The name must be a registered full type name, as found in the values that Load
            // returns.
            return _container.Resolve<IPlugin>(name);
        }
        private static Unity.IUnityContainer _container = new Unity.UnityContainer();
    }
}
