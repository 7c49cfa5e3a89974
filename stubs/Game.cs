// Stand-in for the game's own classes that src/ calls. The game's rules are not rebuilt: where the
// game would decide (grabability, eating meat, line of sight, a spear on the back, the recent
// controller), these answer plainly from what the scene set. The game's own grab logic is empty.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each hookable method here hands an empty or one-line body to its On chain, so calling it runs
/// every registered hook, last added first, and leaves the game's work to them; Room.PlaySound
/// prints the sound id where the game would play a sound.
/// </summary>
public class RainWorld
{
    public readonly Rewired.Controller[] recentControllers = new Rewired.Controller[4];

    public void OnModsInit() => On.RainWorld.Chain(self => { })(this);
}

public class RainWorldGame
{
    public readonly RainWorld rainWorld;

    public RainWorldGame(RainWorld rainWorld) { this.rainWorld = rainWorld; }

    public void ShutDownProcess() => On.RainWorldGame.Chain(self => { })(this);
}

public class GameSession
{
    public RainWorldGame game;

    public GameSession(RainWorldGame game) => On.GameSession.Chain((self, g) => self.game = g)(this, game);
}

public static class RWInput
{
    public static Rewired.Controller PlayerRecentController(int playerNumber, RainWorld rainWorld) => rainWorld.recentControllers[playerNumber];
}

public enum SoundID { Slugcat_Switch_Hands_Init, Slugcat_Pick_Up_Creature, Slugcat_Pick_Up_Misc_Inanimate }

public class Room
{
    public readonly RainWorldGame game;
    public readonly List<PhysicalObject>[] physicalObjects = { new List<PhysicalObject>(), new List<PhysicalObject>() };
    public bool lineOfSight = true;

    public Room(RainWorldGame game) { this.game = game; }

    public void AddObject(PhysicalObject obj, Vector2 pos, int layer = 0)
    {
        obj.room = this;
        obj.bodyChunks[0].pos = pos;
        physicalObjects[layer].Add(obj);
    }

    public void PlaySound(SoundID soundId, BodyChunk chunk) => Console.WriteLine("Sound: " + soundId);

    public bool VisualContact(Vector2 a, Vector2 b) => lineOfSight;
}

public class BodyChunk
{
    public Vector2 pos;
    public float rad = 5f;
}

public class PhysicalObject
{
    public Room room;
    public readonly BodyChunk[] bodyChunks = { new BodyChunk() };
    public Player.ObjectGrabability grabability = Player.ObjectGrabability.OneHand;

    public BodyChunk firstChunk => bodyChunks[0];
}

public class Creature : PhysicalObject
{
    public bool dead;

    public class Grasp
    {
        public PhysicalObject grabbed;
    }
}

public class PlayerCarryableItem : PhysicalObject
{
    public int forbiddenToPlayer;

    public void PickedUp(Creature upPicker) { }
}

public class Weapon : PlayerCarryableItem { }

public class Spear : Weapon { }

public interface IPlayerEdible { }

public class EdibleItem : PlayerCarryableItem, IPlayerEdible { }

public class Player : Creature
{
    public enum ObjectGrabability { OneHand, BigOneHand, TwoHands }

    public struct InputPackage
    {
        public bool gamePad;
    }

    public class PlayerState
    {
        public int playerNumber;
    }

    public class SpearOnBack
    {
        public Spear spear;

        public void SpearToBack(Spear spear) => this.spear = spear;
    }

    public readonly PlayerState playerState = new PlayerState();
    public readonly InputPackage[] input = new InputPackage[1];
    public readonly Grasp[] grasps = new Grasp[2];
    public readonly SpearOnBack spearOnBack = new SpearOnBack();
    public int dontGrabStuff;
    public bool CanPutSpearToBack = true;
    public int flipDirection = 1;

    public BodyChunk mainBodyChunk => bodyChunks[0];

    public ObjectGrabability Grabability(PhysicalObject obj) => obj.grabability;

    public bool CanEatMeat(Creature crit) => crit.dead;

    public bool CanIPickThisUp(PhysicalObject obj) => Array.TrueForAll(grasps, grasp => grasp?.grabbed != obj) && spearOnBack.spear != obj;

    public void SlugcatGrab(PhysicalObject obj, int graspUsed) => grasps[graspUsed] = new Grasp { grabbed = obj };

    public void GrabUpdate(bool eu) => On.Player.Chain((self, e) => { })(this, eu);
}

namespace RWCustom
{
    public static class Custom
    {
        public static bool DistLess(Vector2 a, Vector2 b, float dist) => Vector2.Distance(a, b) < dist;
    }
}
