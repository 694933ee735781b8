/*
 * View contract taking module names through SetModules and showing them through ShowModules.
 */
using System.Collections.Generic;

namespace fendeVel.Infrastructure
{
    public interface IPluginView
    {
        void SetModules(List<string> moduleNames);

        void ShowModules();
    }
}
