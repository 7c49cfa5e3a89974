// Stand-in for BepInEx, the plugin loader that hosts this mod: the plugin attribute and the plugin
// base class with its logger. Not BepInEx itself; it holds only what src/ calls.
using System;
using System.Reflection;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) { }
    }

    public class BaseUnityPlugin
    {
        protected PluginLogger Logger { get; } = new PluginLogger();

        // Unity calls a behaviour's private OnEnable when the behaviour is enabled; the host calls this.
        public void Enable() => GetType().GetMethod("OnEnable", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
    }

    public class PluginLogger
    {
        public void LogError(object data) => Console.Error.WriteLine("[Error] " + data);
    }
}
