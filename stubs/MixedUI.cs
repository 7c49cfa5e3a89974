// Stand-in for the game's options menu (Menu.Remix.MixedUI) and its MachineConnector, which keeps
// each mod's settings page under the mod's id. Not the game's menu: nothing is drawn or saved.
using System.Collections.Generic;
using Menu.Remix.MixedUI;
using UnityEngine;

/// <summary>
/// Registering a page under an id already used replaces the earlier page, and an unknown id gives
/// null; Bind here ignores its key and info and only wraps the default value.
/// </summary>
public static class MachineConnector
{
    private static readonly Dictionary<string, OptionInterface> registered = new Dictionary<string, OptionInterface>();

    public static void SetRegisteredOI(string modID, OptionInterface oi) => registered[modID] = oi;

    public static OptionInterface GetRegisteredOI(string modID) => registered.TryGetValue(modID, out OptionInterface oi) ? oi : null;
}

namespace Menu.Remix.MixedUI
{
    public class OptionInterface
    {
        public readonly ConfigHolder config = new ConfigHolder();
        public OpTab[] Tabs;

        public virtual void Initialize() { }

        public class ConfigHolder
        {
            public Configurable<T> Bind<T>(string key, T defaultValue, ConfigurableInfo info) => new Configurable<T> { Value = defaultValue };
        }
    }

    public class ConfigurableInfo
    {
        public ConfigurableInfo(string description) { }
    }

    public class Configurable<T>
    {
        public T Value;
    }

    public class OpTab
    {
        public readonly string name;
        public readonly List<UIelement> items = new List<UIelement>();

        public OpTab(OptionInterface owner, string name) { this.name = name; }

        public void AddItems(params UIelement[] elements) => items.AddRange(elements);
    }

    public class UIelement { }

    public class OpLabel : UIelement
    {
        public readonly string text;

        public OpLabel(float x, float y, string text, bool bigText = false) { this.text = text; }
    }

    public class OpKeyBinder : UIelement
    {
        public enum BindController { AnyController }

        public readonly Configurable<KeyCode> config;

        public OpKeyBinder(Configurable<KeyCode> config, Vector2 pos, Vector2 size, bool collisionCheck, BindController controllerNo) { this.config = config; }
    }
}
