/*
 * Defines the mod's Remix options: two keyboard bindings, one for a food-only pickup and one for a
 * weapon-only pickup, bound in the constructor with defaults V and C. Initialize builds a single
 * Keybinds tab that shows a label and a key binder for each binding.
 */
using BepInEx;
using UnityEngine;
using Menu.Remix.MixedUI;

using static BetterGrabPlugin.Plugin;

namespace BetterGrabPlugin
{
    public class BetterGrabOptions : OptionInterface
    {
        public readonly Configurable<KeyCode> PickUpFood;
        public readonly Configurable<KeyCode> PickUpWeapon;

        public BetterGrabOptions()
        {
            PickUpFood = config.Bind("PickUpFood", KeyCode.V, new ConfigurableInfo("Pressing this button will pick up only nearby food."));
            PickUpWeapon = config.Bind("PickUpWeapon", KeyCode.C, new ConfigurableInfo("Pressing this button will pick up only nearby weapons (spears, bombs, rubbish, etc...)."));
        }

        private UIelement[] UIArrPlayerKeybinds;
        public override void Initialize()
        {
            OpTab PlayerKeybindTab = new OpTab(this, "Keybinds");

            this.Tabs = new OpTab[] { PlayerKeybindTab };

            // Elements stack downward from y 550 in 30-pixel steps, so each binder sits 30 below
            // its label; both binders accept any controller.
            UIArrPlayerKeybinds = new UIelement[] {
        new OpLabel(10f, 550f, "Keybinds", true), //title
            new OpLabel(10f, 520f, "Pick Up Only Food"),
            new OpKeyBinder(PickUpFood, new Vector2(10f, 490f), new Vector2(146, 30), false, OpKeyBinder.BindController.AnyController),
        
        new OpLabel(10f, 460f, "Pick Up Only Weapon"),
            new OpKeyBinder(PickUpWeapon, new Vector2(10f, 430f), new Vector2(146, 30), false, OpKeyBinder.BindController.AnyController)
            };

            PlayerKeybindTab.AddItems(UIArrPlayerKeybinds);
        }
    }
}
