/*
 * Entry point that wires the mod into the game. The constructor creates the shared options object
 * that patch_Player reads through Plugin.Options. OnEnable hooks mod initialisation, where the
 * player patch is installed, session and shutdown hooks are added and the options are registered
 * under the id bettergrab. Starting a new game session or shutting down the game process wipes the
 * patch's per-player pickup state.
 */
using System;
using BepInEx;

namespace BetterGrabPlugin
{
    [BepInPlugin(PluginInfo.PLUGIN_GUID, PluginInfo.PLUGIN_NAME, PluginInfo.PLUGIN_VERSION)]
    public class Plugin : BaseUnityPlugin
    {
        public static BetterGrabOptions Options;
        private bool IsInit;
        private patch_Player PlayerPatch;

        private void OnEnable()
        {
            On.RainWorld.OnModsInit += RainWorld_OnOnModsInit;
        }

        public Plugin()
        {
            Options = new BetterGrabOptions();
        }

        private void RainWorld_OnOnModsInit(On.RainWorld.orig_OnModsInit orig, RainWorld self)
        {
            // The game's own mod initialisation runs before any of this mod's setup.
            orig(self);
            try
            {
                // IsInit makes a repeated call return early, so the hooks are never added twice.
                if (IsInit) return;

                PlayerPatch = new patch_Player();
                PlayerPatch.Patch();

                //HOOKS
                On.RainWorldGame.ShutDownProcess += RainWorldGameOnShutDownProcess;
                On.GameSession.ctor += GameSessionOnctor;

                MachineConnector.SetRegisteredOI("bettergrab", Options);

                IsInit = true;

                UnityEngine.Debug.Log("Plugin BetterGrab is loaded!");
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                // The error is logged through BepInEx, then rethrown so the failure still reaches
                // the caller.
                throw;
            }
        }

        private void RainWorldGameOnShutDownProcess(On.RainWorldGame.orig_ShutDownProcess orig, RainWorldGame self)
        {
            orig(self);
            ClearMemory();
        }

        private void GameSessionOnctor(On.GameSession.orig_ctor orig, GameSession self, RainWorldGame game)
        {
            orig(self, game);
            ClearMemory();
        }

        private void ClearMemory()
        {
            PlayerPatch.ClearMemory();
        }
    }
}
