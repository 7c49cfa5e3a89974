/*
 * Drives the plugin through the stub host, with each test getting its own game, session and a
 * player at (100, 100), objects placed along y = 100 and single grab frames run with chosen keys
 * or trigger values. The assertions pin down which object ends up in which hand or on the back,
 * how long one press keeps searching, and how the settings page binds the keys.
 */
using System.Linq;
using BetterGrabPlugin;
using Menu.Remix.MixedUI;
using Rewired;
using UnityEngine;
using Xunit;

// The host's hooks and keys are static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so every test starts with its own game, room and
/// player.
/// </summary>
public class PluginTests
{
    private readonly RainWorld rainWorld = new RainWorld();
    private readonly RainWorldGame game;
    private readonly Room room;
    private readonly Player player = new Player();

    // Loads the plugin as the example does, on a host with no hooks yet, and puts a player facing
    // right in a room.
    public PluginTests()
    {
        // The On lists are static and outlive a test, so they are emptied before Enable, or hooks
        // from earlier tests' plugins would stay in the chain.
        On.RainWorld.OnModsInitHooks.Clear();
        On.RainWorldGame.ShutDownProcessHooks.Clear();
        On.GameSession.ctorHooks.Clear();
        On.Player.GrabUpdateHooks.Clear();
        new Plugin().Enable();
        rainWorld.OnModsInit();
        game = new RainWorldGame(rainWorld);
        new GameSession(game);
        room = new Room(game);
        room.AddObject(player, new Vector2(100f, 100f));
    }

    /// <summary>
    /// Everything shares the player's y, so x minus 100 is the distance ahead, and a negative value
    /// means behind.
    /// </summary>
    private T Place<T>(T obj, float x, int layer = 0) where T : PhysicalObject
    {
        room.AddObject(obj, new Vector2(x, 100f), layer);
        return obj;
    }

    // One frame with exactly these keys held.
    private void Frame(params KeyCode[] keys)
    {
        Input.heldKeys.Clear();
        Input.heldKeys.UnionWith(keys);
        player.GrabUpdate(true);
    }

    /// <summary>
    /// Null when that grasp is empty.
    /// </summary>
    private PhysicalObject Hand(int grasp) => player.grasps[grasp]?.grabbed;

    [Fact]
    public void LoadingRegistersTheSettingsAndPatchesGrabOnce()
    {
        // After a second OnModsInit, a frame with two edibles in reach still takes only the nearer
        // one and leaves hand 1 empty.
        Assert.Same(Plugin.Options, MachineConnector.GetRegisteredOI("bettergrab"));
        rainWorld.OnModsInit();
        var near = Place(new EdibleItem(), 110f);
        Place(new EdibleItem(), 120f);
        Frame(KeyCode.V);
        Assert.Same(near, Hand(0));
        Assert.Null(Hand(1));
    }

    [Fact]
    public void SettingsPageBindsVAndCAndARebindPicksUp()
    {
        Plugin.Options.Initialize();
        OpTab tab = Assert.Single(Plugin.Options.Tabs);
        Assert.Equal("Keybinds", tab.name);
        Assert.Equal(3, tab.items.OfType<OpLabel>().Count());
        // Food starts on V and weapons on C; after food is rebound to B, holding V takes nothing
        // and the switch to B picks up.
        Assert.Equal(new[] { KeyCode.V, KeyCode.C }, tab.items.OfType<OpKeyBinder>().Select(binder => binder.config.Value));
        var food = Place(new EdibleItem(), 110f);
        Plugin.Options.PickUpFood.Value = KeyCode.B;
        Frame(KeyCode.V);
        Assert.Null(Hand(0));
        Frame(KeyCode.B);
        Assert.Same(food, Hand(0));
    }

    [Fact]
    public void FoodKeyTakesTheNearestEdibleInReach()
    {
        // Forbidden, non-edible and living objects are skipped, and so is the edible 20 behind;
        // the edible 29 ahead on layer 1 wins over the one 50 ahead.
        Place(new EdibleItem { forbiddenToPlayer = 1 }, 104f);
        Place(new Weapon(), 105f);
        Place(new Creature(), 106f);
        Place(new EdibleItem(), 80f);
        var ahead = Place(new EdibleItem(), 129f, 1);
        Place(new EdibleItem(), 150f);
        Frame(KeyCode.V);
        Assert.Same(ahead, Hand(0));

        var dead = Place(new Creature { dead = true }, 107f);
        // The empty frame releases V, so the next frame is a fresh press, and the dead creature
        // counts as food and goes to the free hand 1.
        Frame();
        Frame(KeyCode.V);
        Assert.Same(dead, Hand(1));
    }

    [Fact]
    public void WeaponKeyIsBlockedByATwoHandedLoadAndSendsASpearToTheBackWhenHandsAreFull()
    {
        var spear = Place(new Spear(), 110f);
        // A two-handed load in hand 0 keeps the weapon key from taking the spear.
        player.SlugcatGrab(new PhysicalObject { grabability = Player.ObjectGrabability.TwoHands }, 0);
        Frame(KeyCode.C);
        Assert.Null(player.spearOnBack.spear);

        player.SlugcatGrab(new EdibleItem(), 0);
        player.SlugcatGrab(new EdibleItem(), 1);
        // With both hands full of one-handed items, a fresh press of C puts the spear on the back.
        Frame();
        Frame(KeyCode.C);
        Assert.Same(spear, player.spearOnBack.spear);
    }

    [Fact]
    public void JoystickTriggersPastHalfPickFoodOrWeapons()
    {
        var pad = new Joystick();
        pad.AxisElementIdentifiers.Add(new ControllerElementIdentifier { id = 4, name = "Left Trigger" });
        pad.AxisElementIdentifiers.Add(new ControllerElementIdentifier { id = 5, name = "Right Trigger" });
        rainWorld.recentControllers[0] = pad;
        // The triggers of player 0's recent controller are read: a frame with V held and the right
        // trigger at 0.5 takes nothing, 0.6 takes the food, and 0.6 on the left trigger takes the
        // weapon.
        player.input[0].gamePad = true;
        var food = Place(new EdibleItem(), 110f);
        var weapon = Place(new Weapon(), 112f);

        pad.axisValues[5] = 0.5f;
        Frame(KeyCode.V);
        Assert.Null(Hand(0));
        pad.axisValues[5] = 0.6f;
        Frame();
        Assert.Same(food, Hand(0));
        pad.axisValues[5] = 0f;
        pad.axisValues[4] = 0.6f;
        Frame();
        Assert.Same(weapon, Hand(1));
    }

    [Fact]
    public void APressSearchesFiveFramesAndHoldingDoesNotReArm()
    {
        // Food placed before the fifth held frame is still found; after a release, five held
        // frames use up the search, so food placed before the sixth is left.
        for (int frame = 0; frame < 4; frame++) Frame(KeyCode.V);
        var food = Place(new EdibleItem(), 110f);
        Frame(KeyCode.V);
        Assert.Same(food, Hand(0));

        Frame();
        for (int frame = 0; frame < 5; frame++) Frame(KeyCode.V);
        Place(new EdibleItem(), 110f);
        Frame(KeyCode.V);
        Assert.Null(Hand(1));
    }

    [Fact]
    public void ANewSessionForgetsAnArmedPickup()
    {
        // The press arms a search; the new session has to drop it, so the next frame takes nothing
        // even though it comes within five frames of the press.
        Frame(KeyCode.V);
        new GameSession(game);
        Place(new EdibleItem(), 110f);
        Frame();
        Assert.Null(Hand(0));
    }
}
