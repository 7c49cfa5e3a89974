/*
 * Constant identity values passed to the BepInPlugin attribute on Plugin.
 */
namespace BetterGrabPlugin
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "BetterGrab";
        public const string PLUGIN_NAME = "BetterGrab";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}
