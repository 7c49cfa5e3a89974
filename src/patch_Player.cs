/*
 * Adds two pickup shortcuts to the player's grab update: a keyboard key or controller trigger
 * opens a short per-player window in which only the nearest food, or only the nearest weapon, is
 * grabbed. Patch installs the hook and ClearMemory resets state between sessions. Each update
 * reads input, picks a target with BetterPickupCandidate, places it in a free hand or on the back,
 * counts the window down, and then hands control to the game's own grab update.
 */
using UnityEngine;
using RWCustom;

namespace BetterGrabPlugin
{
    public class patch_Player
    {
        /// <summary>
        /// Window counters per player, indexed by player number, so the four slots cover player
        /// numbers 0 to 3; a value above zero means pickup is still being tried.
        /// </summary>
        private int[] wantToPickupFood = new int[4];
        private int[] wantToPickupWeapon = new int[4];
        /// <summary>
        /// Whether each player's key was already down on the previous update, so holding a key
        /// opens a window only once per press.
        /// </summary>
        private bool[] foodKeyDown = new bool[4];
        private bool[] weaponKeyDown = new bool[4];

        public void Patch()
        {
            On.Player.GrabUpdate += Player_GrabUpdate;
        }

        /// <summary>
        /// Forgets every player's pickup windows and held keys, so a new session starts clean.
        /// </summary>
        public void ClearMemory()
        {
            wantToPickupFood = new int[4];
            wantToPickupWeapon = new int[4];
            foodKeyDown = new bool[4];
            weaponKeyDown = new bool[4];
        }

        private void Player_GrabUpdate(On.Player.orig_GrabUpdate orig, Player self, bool eu)
        {
            bool shortcutLeftTrigger = false, shortcutRightTrigger = false;

            int playerNumber = self.playerState.playerNumber;
            Rewired.Controller controller = RWInput.PlayerRecentController(playerNumber, self.room.game.rainWorld);

            //Get left/right trigger buttons
            if (controller is Rewired.Joystick)
            {
                Rewired.Joystick joystick = controller as Rewired.Joystick;

                int leftTriggerIndex = -1, rightTriggerIndex = -1;

                // Trigger axes are found by element name on each update; if a pad has no such
                // axis, its index stays -1 and its shortcut stays false.
                for (int i = 0; i < joystick.AxisElementIdentifiers.Count; i++)
                {
                    if (joystick.AxisElementIdentifiers[i].name == "Left Trigger")
                        leftTriggerIndex = joystick.AxisElementIdentifiers[i].id;
                    else if (joystick.AxisElementIdentifiers[i].name == "Right Trigger")
                        rightTriggerIndex = joystick.AxisElementIdentifiers[i].id;
                }

                // An axis value above 0.5 counts as pressed; the right trigger maps to food and
                // the left trigger to weapons.
                if (leftTriggerIndex != -1)
                    shortcutLeftTrigger = joystick.GetAxis(leftTriggerIndex) > 0.5;

                if (rightTriggerIndex != -1)
                    shortcutRightTrigger = joystick.GetAxis(rightTriggerIndex) > 0.5;
            }

            //====FOOD PICKUP====
            //Check if food pickup keys are down
            if ((Input.GetKey(Plugin.Options.PickUpFood.Value) && !self.input[0].gamePad) || shortcutRightTrigger)
            {
                //If not already pressing food key
                if (!foodKeyDown[playerNumber])
                {
                    //Disable weapon pickups
                    wantToPickupWeapon[playerNumber] = 0;

                    //Enable food pickup
                    wantToPickupFood[playerNumber] = 5;
                    // The window lasts five updates: 5 is checked on this update and drops to 4 at
                    // the end, then 4, 3, 2 and 1 are checked before it reaches 0. Keyboard keys
                    // count only when the player's input is not from a gamepad.
                    foodKeyDown[playerNumber] = true;

                    UnityEngine.Debug.Log("Slugcat wants to pick up food");
                }
            }
            else foodKeyDown[playerNumber] = false;

            //====WEAPON PICKUP====
            //Check if weapon pickup keys are down
            if ((Input.GetKey(Plugin.Options.PickUpWeapon.Value) && !self.input[0].gamePad) || shortcutLeftTrigger)
            {
                //If not already pressing weapon key
                if (!weaponKeyDown[playerNumber])
                {
                    //Disable food pickups
                    wantToPickupFood[playerNumber] = 0;

                    //Enable weapon pickup
                    wantToPickupWeapon[playerNumber] = 5;
                    // Because this block runs after the food block, pressing both keys on the same
                    // update leaves only the weapon window open.
                    weaponKeyDown[playerNumber] = true;

                    UnityEngine.Debug.Log("Slugcat wants to pick up weapon");
                }
            }
            else weaponKeyDown[playerNumber] = false;

            //Get the best object to pickup, given what the player wants
            PhysicalObject foundPickupCandidate = null;
            // Weapon is checked first, though the two windows are normally exclusive because
            // opening one zeroes the other.
            if (wantToPickupWeapon[playerNumber] > 0)
            {
                foundPickupCandidate = BetterPickupCandidate(self, false, true);
            }
            else if (wantToPickupFood[playerNumber] > 0)
            {
                foundPickupCandidate = BetterPickupCandidate(self, true, false);
            }

            //If we found an object
            if (foundPickupCandidate != null)
            {
                UnityEngine.Debug.Log($"Pickup candidate found! {foundPickupCandidate}");

                bool canPickUp = true;
                // Nothing is grabbed while the main hand holds a two-handed object or
                // dontGrabStuff is above zero; the window keeps running and may succeed on a later
                // update.
                if (self.grasps[0] != null && self.Grabability(self.grasps[0].grabbed) == Player.ObjectGrabability.TwoHands)
                {
                    canPickUp = false;
                }
                else if (self.dontGrabStuff > 0)
                {
                    canPickUp = false;
                }

                if (canPickUp)
                {
                    bool spearToBack = false;
                    if (foundPickupCandidate is Spear && self.CanPutSpearToBack)
                    {
                        // The spear is stored on the back when either hand holds something of
                        // BigOneHand grabability or heavier, or when both hands are occupied.
                        spearToBack = (self.grasps[0] != null && self.Grabability(self.grasps[0].grabbed) >= Player.ObjectGrabability.BigOneHand)
                            || (self.grasps[1] != null && self.Grabability(self.grasps[1].grabbed) >= Player.ObjectGrabability.BigOneHand)
                            || (self.grasps[0] != null && self.grasps[1] != null);
                    }

                    if (spearToBack)
                    {
                        UnityEngine.Debug.Log("Spear straight to back");

                        self.room.PlaySound(SoundID.Slugcat_Switch_Hands_Init, self.mainBodyChunk);
                        self.spearOnBack.SpearToBack(foundPickupCandidate as Spear);
                        // Both windows close once the item is placed, so a later update will not
                        // grab a second one.
                        wantToPickupFood[playerNumber] = 0;
                        wantToPickupWeapon[playerNumber] = 0;
                    }
                    else
                    {
                        // The first empty hand receives the object; if neither hand is empty,
                        // nothing happens and the window keeps counting.
                        for (int g = 0; g < 2; g++)
                        {
                            if (self.grasps[g] == null)
                            {
                                // Creatures and miscellaneous objects get a sound here, while a
                                // PlayerCarryableItem gets its PickedUp call instead.
                                if (foundPickupCandidate is Creature)
                                {
                                    self.room.PlaySound(SoundID.Slugcat_Pick_Up_Creature, foundPickupCandidate.firstChunk);
                                }
                                else if (foundPickupCandidate is PlayerCarryableItem)
                                {
                                    (foundPickupCandidate as PlayerCarryableItem).PickedUp(self);
                                }
                                else
                                {
                                    self.room.PlaySound(SoundID.Slugcat_Pick_Up_Misc_Inanimate, foundPickupCandidate.firstChunk);
                                }

                                UnityEngine.Debug.Log("Grabbing object: " + foundPickupCandidate);

                                self.SlugcatGrab(foundPickupCandidate, g);
                                wantToPickupFood[playerNumber] = 0;
                                wantToPickupWeapon[playerNumber] = 0;
                                break;
                            }
                        }
                    }
                }
            }

            //Count down the food/weapon pickup counters
            if (wantToPickupFood[playerNumber] > 0)
            {
                // Counting down happens after the grab attempt, so an object found on the press
                // update is still grabbed.
                wantToPickupFood[playerNumber]--;
            }
            if (wantToPickupWeapon[playerNumber] > 0)
            {
                wantToPickupWeapon[playerNumber]--;
            }

            // The game's own grab update runs last, after any grasp filled above.
            orig(self, eu);
        }

        //Get best pickup candidate
        private PhysicalObject BetterPickupCandidate(Player player, bool foodOnly = false, bool weaponsOnly = false)
        {
            // Scans every object layer of the room and keeps the matching object with the smallest
            // adjusted distance. It returns null when nothing qualifies, or when both flags are
            // false, because cond then stays false; foodOnly wins if both flags are set.
            PhysicalObject result = null;
            float bestDistance = float.MaxValue;
            for (int i = 0; i < player.room.physicalObjects.Length; i++)
            {
                for (int j = 0; j < player.room.physicalObjects[i].Count; j++)
                {
                    bool cond = false;
                    PhysicalObject physicalObject = player.room.physicalObjects[i][j];

                    //If we want only food
                    if (foodOnly)
                    {
                        // Food means anything IPlayerEdible, or a creature this player can eat as
                        // meat.
                        if (physicalObject is IPlayerEdible)
                        {
                            cond = true;
                        }
                        else if (physicalObject is Creature)
                        {
                            cond = player.CanEatMeat(physicalObject as Creature);
                        }
                    }
                    //If we want only weapons
                    else if (weaponsOnly)
                    {
                        cond = physicalObject is Weapon;
                    }

                    //If the object fulfills the needed condition, then do calculations
                    if (cond)
                    {
                        // Carryable items with forbiddenToPlayer at 1 or more are skipped; other
                        // objects pass straight on.
                        if (!(physicalObject is PlayerCarryableItem) || (physicalObject as PlayerCarryableItem).forbiddenToPlayer < 1)
                        {
                            // Reach is the object's first-chunk radius plus 40. Beyond radius plus
                            // 20, the object also needs line of sight, and the game's
                            // CanIPickThisUp must agree in every case.
                            if (Custom.DistLess(player.bodyChunks[0].pos, physicalObject.bodyChunks[0].pos, physicalObject.bodyChunks[0].rad + 40f)
                                && (Custom.DistLess(player.bodyChunks[0].pos, physicalObject.bodyChunks[0].pos, physicalObject.bodyChunks[0].rad + 20f)
                                || player.room.VisualContact(player.bodyChunks[0].pos, physicalObject.bodyChunks[0].pos)) && player.CanIPickThisUp(physicalObject))
                            {
                                float distance = UnityEngine.Vector2.Distance(player.bodyChunks[0].pos, physicalObject.bodyChunks[0].pos);

                                // Objects on the side the player faces get 10 subtracted, since an
                                // x below the player's matches facing left. For example, one 35
                                // away in front scores 25 and beats one 30 away behind.
                                if (physicalObject.bodyChunks[0].pos.x < player.bodyChunks[0].pos.x == player.flipDirection < 0)
                                {
                                    distance -= 10f;
                                }
                                // The strict comparison keeps the first-found object when two
                                // distances tie.
                                if (distance < bestDistance)
                                {
                                    result = physicalObject;
                                    bestDistance = distance;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
    }
}
