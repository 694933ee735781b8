/*
 * Plugin contract: a readable PluginName plus LoadPlugin to load it.
 */
namespace fendeVel.Infrastructure
{
   public  interface IPlugin
    {
       void LoadPlugin();

        string PluginName { get; }

    }
}
