// Stand-in for the On.* hook types that MonoMod's HookGen makes from the game. As HookGen's do, the
// hook added last runs first, its orig calls the one added before it, and the first one's orig runs
// the game's own body.
using System;
using System.Collections.Generic;

namespace On
{
    /// <summary>
    /// Chain wraps the body once per hook in the order added, so with hooks A then B a call runs B,
    /// whose orig runs A, whose orig runs the body; each call rebuilds the chain from the current
    /// list.
    /// </summary>
    internal static class Hooks
    {
        internal static T Chain<T, THook>(List<THook> hooks, T body, Func<THook, T, T> wrap)
        {
            foreach (THook hook in hooks) body = wrap(hook, body);
            return body;
        }
    }

    public static class RainWorld
    {
        public delegate void orig_OnModsInit(global::RainWorld self);
        public delegate void hook_OnModsInit(orig_OnModsInit orig, global::RainWorld self);
        public static readonly List<hook_OnModsInit> OnModsInitHooks = new List<hook_OnModsInit>();
        public static event hook_OnModsInit OnModsInit { add => OnModsInitHooks.Add(value); remove => OnModsInitHooks.Remove(value); }
        internal static orig_OnModsInit Chain(orig_OnModsInit body) => Hooks.Chain(OnModsInitHooks, body, (hook, orig) => self => hook(orig, self));
    }

    public static class RainWorldGame
    {
        public delegate void orig_ShutDownProcess(global::RainWorldGame self);
        public delegate void hook_ShutDownProcess(orig_ShutDownProcess orig, global::RainWorldGame self);
        public static readonly List<hook_ShutDownProcess> ShutDownProcessHooks = new List<hook_ShutDownProcess>();
        public static event hook_ShutDownProcess ShutDownProcess { add => ShutDownProcessHooks.Add(value); remove => ShutDownProcessHooks.Remove(value); }
        internal static orig_ShutDownProcess Chain(orig_ShutDownProcess body) => Hooks.Chain(ShutDownProcessHooks, body, (hook, orig) => self => hook(orig, self));
    }

    public static class GameSession
    {
        public delegate void orig_ctor(global::GameSession self, global::RainWorldGame game);
        public delegate void hook_ctor(orig_ctor orig, global::GameSession self, global::RainWorldGame game);
        public static readonly List<hook_ctor> ctorHooks = new List<hook_ctor>();
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }
        internal static orig_ctor Chain(orig_ctor body) => Hooks.Chain(ctorHooks, body, (hook, orig) => (self, game) => hook(orig, self, game));
    }

    public static class Player
    {
        public delegate void orig_GrabUpdate(global::Player self, bool eu);
        public delegate void hook_GrabUpdate(orig_GrabUpdate orig, global::Player self, bool eu);
        public static readonly List<hook_GrabUpdate> GrabUpdateHooks = new List<hook_GrabUpdate>();
        public static event hook_GrabUpdate GrabUpdate { add => GrabUpdateHooks.Add(value); remove => GrabUpdateHooks.Remove(value); }
        internal static orig_GrabUpdate Chain(orig_GrabUpdate body) => Hooks.Chain(GrabUpdateHooks, body, (hook, orig) => (self, eu) => hook(orig, self, eu));
    }
}
