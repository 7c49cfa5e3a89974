// The host's part, as the stand-ins in stubs/ play it: BepInEx creates the plugin and Unity enables
// it; the game fires mod init, opens the settings page, builds a session and a room, and calls the
// player's GrabUpdate every frame while a pickup key is held.
using System;
using BetterGrabPlugin;
using Menu.Remix.MixedUI;
using UnityEngine;

var plugin = new Plugin();
plugin.Enable();
var rainWorld = new RainWorld();
rainWorld.OnModsInit();

var options = MachineConnector.GetRegisteredOI("bettergrab");
options.Initialize();
foreach (OpTab tab in options.Tabs)
{
    Console.WriteLine($"Settings tab: {tab.name}");
    foreach (UIelement item in tab.items)
        Console.WriteLine(item is OpKeyBinder binder ? $"  key binder: {binder.config.Value}" : $"  label: {((OpLabel)item).text}");
}

var game = new RainWorldGame(rainWorld);
new GameSession(game);
var room = new Room(game);
var player = new Player();
room.AddObject(player, new Vector2(100f, 100f));
room.AddObject(new EdibleItem(), new Vector2(115f, 100f));
room.AddObject(new Spear(), new Vector2(85f, 100f));
room.AddObject(new Weapon(), new Vector2(130f, 100f));

void HoldKey(KeyCode key)
{
    Console.WriteLine($"Holding {key}");
    Input.heldKeys.Add(key);
    for (int frame = 0; frame < 3; frame++) player.GrabUpdate(true);
    Input.heldKeys.Remove(key);
    Console.WriteLine($"Hands: {player.grasps[0]?.grabbed?.ToString() ?? "empty"}, {player.grasps[1]?.grabbed?.ToString() ?? "empty"}; back: {player.spearOnBack.spear?.ToString() ?? "empty"}");
}

HoldKey(Plugin.Options.PickUpFood.Value);
HoldKey(Plugin.Options.PickUpWeapon.Value);
game.ShutDownProcess();
