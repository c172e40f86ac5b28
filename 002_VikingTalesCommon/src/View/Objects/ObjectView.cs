/*
 * Builds the map view of an object model. Create picks the view class from ObjectType, and for
 * items from ItemType: chests, barrels and thrown objects get subclasses, and everything else gets
 * a plain ObjectView. The ObjectView constructor runs first for every subclass and adds a sprite
 * chosen by type. Subclasses then add their own clips, except FlyingObjectView, which discards the
 * base ones and lays out a fixed set of seven. Chest opening and barrel breaking are started by
 * outside calls and report completion through onDone. Flight clips follow IsFlying, Dx and Dy on
 * each Update.
 */
using System;
using VikingTales.Common.Model;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;
using VikingTales.Common.View.Characters;

namespace VikingTales.Common.View.Objects
{
    class ObjectView : MapObjectView
    {
        /// <summary>
        /// Typed view of Model, which the constructor fills from an ObjectModel. The cast throws if
        /// Model holds another type.
        /// </summary>
        public ObjectModel ObjectModel { get { return (ObjectModel)Model; } }

        /// <summary>
        /// Protected, so outside code obtains views through Create.
        /// </summary>
        protected ObjectView(ObjectModel objectModel)
            : base(objectModel)
        {
            // ObjectTypes without a case here, such as Chest, Shield or Axe, get no animation from
            // this constructor.
            switch (ObjectModel.ObjectType)
            {
                case ObjectType.BarrelOpen:
                    AddAnimations(0, "objects/barrel_opened");
                    break;
                case ObjectType.BarrelClosed:
                    AddAnimations(0, "objects/barrel_closed");
                    break;
                case ObjectType.Bomb:
                    AddAnimations(200, "objects/bomb_001");
                    break;
                case ObjectType.RolanaCage:
                    AddAnimations(200, "characters/rolana_in_a_cage_idle_00");
                    break;
                case ObjectType.BrokenCage:
                    AddAnimations(0, "characters/cage_broken");
                    break;
                case ObjectType.BossEgg:
                    AddAnimations(100, "objects/boss1_egg_idle_0");
                    break;
                case ObjectType.PortalEndOfGame:
                    AddAnimations(100, "objects/portal_body_animatiom_idle_0");
                    break;

                // Items choose a map sprite by their ItemType instead of the ObjectType.
                case ObjectType.Item:
                    // The cast holds only if every model marked ObjectType.Item is an
                    // ItemObjectModel; otherwise it throws InvalidCastException.
                    var itemModel = (ItemObjectModel)objectModel;
                    switch (itemModel.ItemType)
                    {
                        case ItemType.HealingPotion:
                            AddAnimations(150, "objects/map/potion_red_idle_0");
                            break;

                        case ItemType.Heart:
                            AddAnimations(30, "objects/map/heart frame0001");
                            break;

                        case ItemType.OrbOfThunder:
                            AddAnimations(30, "objects/map/orb_of_thunder_Animation 1_0");
                            break;

                        case ItemType.OrbOfRage:
                            AddAnimations(60, "objects/map/orb_of_rage_Animation 1_0");
                            break;

                        case ItemType.Spear:
                            AddAnimations(80, "objects/map/spear_Animation 1_0");
                            break;

                        case ItemType.TeleportRuneLesser:
                            AddAnimations(100, "objects/map/instant_teleportation_rune_Animation 1_0");
                            break;

                        case ItemType.Bomb:
                            AddAnimations(50, "objects/map/bomb_Animation 1_00");
                            break;

                        case ItemType.RuneOfRage:
                            AddAnimations(100, "objects/map/rune_of_rage_Animation 1_0");
                            break;

                        case ItemType.TeleportToAxeRune:
                            AddAnimations(100, "objects/map/rune_of_teleport_to_axe_Animation 1_0");
                            break;

                        case ItemType.Dagger:
                            AddAnimations(150, "objects/map/dagger_idle_0");
                            break;

                        case ItemType.RuneOfAxeReturn:
                            AddAnimations(100, "objects/map/rune_of_axe_return_idle_0");
                            break;
                        case ItemType.RuneOfTeleport:
                            AddAnimations(100, "objects/map/rune_of_big_teleport_idle_0");
                            break;

                        case ItemType.RuneOfChange:
                            AddAnimations(100, "objects/map/rune_of_change_idle_0");
                            break;
                        case ItemType.RuneOfCreation:
                            AddAnimations(100, "objects/map/rune_of_construction_idle_0");
                            break;
                        case ItemType.RuneOfDeath:
                            AddAnimations(100, "objects/map/rune_of_death_idle_0");
                            break;
                        case ItemType.RuneOfGravity:
                            AddAnimations(100, "objects/map/rune_of_fall_idle_0");
                            break;
                        case ItemType.RuneOfFate:
                            AddAnimations(100, "objects/map/rune_of_fate_idle_0");
                            break;

                        case ItemType.RuneOfFire:
                            AddAnimations(100, "objects/map/rune_of_fire_idle_0");
                            break;

                        case ItemType.RuneOfDestruction:
                            AddAnimations(100, "objects/map/rune_of_fracture_idle_0");
                            break;
                        case ItemType.RuneOfSpirit:
                            AddAnimations(100, "objects/map/rune_of_ghost_idle_0");
                            break;

                        case ItemType.RuneOfHaste:
                            AddAnimations(100, "objects/map/rune_of_haste_idle_0");
                            break;

                        case ItemType.RuneOfInstantRage:
                            AddAnimations(100, "objects/map/rune_of_instant_rage_idle_0");
                            break;

                        case ItemType.RuneOfDefence:
                            AddAnimations(100, "objects/map/rune_of_protection_idle_0");
                            break;

                        case ItemType.RuneOfPetrification:
                            AddAnimations(100, "objects/map/rune_of_stunning_idle_0");
                            break;

                        case ItemType.OrbOfSwiftness:
                            AddAnimations(100, "objects/map/orb_of_swiftness_idle_0");
                            break;

                        case ItemType.ThunderStone:
                            AddAnimations(150, "objects/map/thunder_stone_idle_0");
                            break;

                        case ItemType.RuneOfCrushing:
                            AddAnimations(100, "objects/map/rune_of_crushing_idle_0");
                            break;
                        case ItemType.ScrollPortalEndOfGame:
                            AddAnimations(70, "objects/scroll_of_portal_to_home_idle_0");
                            break;
                        // Any ItemType without a case here gets the empty_lay sprite.
                        default:
                            AddAnimations(0, "objects/map/empty_lay");
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Factory used in place of the protected constructor. Bomb and BossEgg also have cases in
        /// the constructor, but FlyingObjectView discards those sprites. Dagger and Thunderstone
        /// share one setup that uses axe_fly_0 as the still clip, and therefore as every flight
        /// clip too.
        /// </summary>
        public static ObjectView Create(ObjectModel model)
        {
            switch (model.ObjectType)
            {
                case ObjectType.Chest:
                    return new ChestObjectView(model);
                case ObjectType.Shield:
                    return new FlyingObjectView(model, 70, "objects/map/shield_lay_0", "objects/map/shield_fly_0");
                case ObjectType.Axe:
                    return new FlyingObjectView(model, 70, "objects/map/axe_lay_00", "objects/map/axe_fly_0", flyingSpeed: 50);
                case ObjectType.Dagger:
                case ObjectType.Thunderstone:
                    return new FlyingObjectView(model, 0, "objects/map/axe_fly_0", flyingSpeed: 50);
                case ObjectType.Bomb:
                    return new FlyingObjectView(model, 100, "objects/bomb_001");
                case ObjectType.BossEgg:
                    return new FlyingObjectView(model, 100, "objects/boss1_egg_idle_0");
                case ObjectType.LichProjectile:
                    return new FlyingObjectView(model, 80, "objects/leech_fx_firing_0");
                case ObjectType.Boss2Projectile:
                    return new FlyingObjectView(model, 80, "characters/boss3_shot_flying_0");

                case ObjectType.BarrelOpen:
                case ObjectType.BarrelClosed:
                    return new BarrelObjectView(model);

                case ObjectType.Item:
                    var itemModel = (ItemObjectModel)model;
                    switch (itemModel.ItemType)
                    {
                        // Spear is the only item with direction-specific flight sprites. Its six
                        // names fill the down-left, down, down-right, up-left, up and up-right
                        // slots, in that order.
                        case ItemType.Spear:
                            return new FlyingObjectView(model, 80, "objects/map/spear_Animation 1_0",
                                "objects/spear_down_left",
                                "objects/spear_down",
                                "objects/spear_down_right",
                                "objects/spear_up_left",
                                "objects/spear_up",
                                "objects/spear_up_right");
                    }
                    // Other items fall through to a plain ObjectView, whose constructor picks the
                    // item sprite.
                    return new ObjectView(model);

                default:
                    return new ObjectView(model);
            }
        }
    }


    /// <summary>
    /// The base constructor has no Chest case, so the opening clip added here is the chest's only
    /// animation.
    /// </summary>
    class ChestObjectView : ObjectView
    {
        public ChestObjectView(ObjectModel objectModel) : base(objectModel)
        {
            AddAnimations(70, "objects/sunduk1_opening_00");
            // Stopped, with looping and auto-hide off, so the opening clip waits for a touch and
            // then plays once.
            Animation.Stop();
            Animation.Loop = false;
            Animation.AutoHide = false;
        }

        /// <summary>
        /// Plays the chest sound immediately, then starts the opening clip with onDone as its
        /// completion callback.
        /// </summary>
        public override void OnTouched(CharacterView source, Action onDone)
        {
            Game1.SoundManager.PlaySound(Game1.SOUND_CHEST_OPEN, false);
            Animation.Start(onDone);
        }
    }

    /// <summary>
    /// Animations are laid out as slots 0 to 5 for flight directions and slot 6 for the still clip,
    /// and Update depends on that order. IsFlying, Dx and Dy are set from outside and read every
    /// frame.
    /// </summary>
    class FlyingObjectView : ObjectView
    {
        public int Dx { get; set; }
        public int Dy { get; set; }
        public bool IsFlying { get; set; }

        public FlyingObjectView(ObjectModel objectModel, float speed, string stillAnimation, string animation1 = null, string animation2 = null, string animation3 = null,
            string animation7 = null, string animation8 = null, string animation9 = null, float flyingSpeed = 0) : base(objectModel)
        {

            // Drops both the animation list and the display children added by the base
            // constructor, such as the bomb sprite for ObjectType.Bomb, so the seven-slot layout
            // always starts at index 0.
            Animations.Clear();
            Clear();

            // Missing flight clips fall back to animation1, which itself falls back to the still
            // clip. For example, the Shield passes only shield_fly_0 as animation1, so all six
            // flight slots show it.
            animation1 = animation1 ?? stillAnimation;
            AddAnimations(flyingSpeed, animation1);
            AddAnimations(flyingSpeed, animation2 ?? animation1);
            AddAnimations(flyingSpeed, animation3 ?? animation1);
            AddAnimations(flyingSpeed, animation7 ?? animation1);
            AddAnimations(flyingSpeed, animation8 ?? animation1);
            AddAnimations(flyingSpeed, animation9 ?? animation1);

            // The still clip goes last at index 6 and uses speed, while the flight clips use
            // flyingSpeed, which defaults to 0.
            AddAnimations(speed, stillAnimation);
        }

        /// <summary>
        /// Each frame hides all seven clips, then shows at most one: the still clip when not
        /// flying, otherwise the flight slot matching the direction.
        /// </summary>
        public override void Update(Microsoft.Xna.Framework.GameTime gameTime)
        {
            base.Update(gameTime);

            foreach (var a in Animations)
            {
                a.Visible = false;
            }

            Animations[6].Visible = !IsFlying;
            if (!IsFlying)
                return;


            // Dy > 0 picks slots 0–2 by the sign of Dx (left, straight, right), and Dy < 0 picks
            // slots 3–5. With Dy == 0, Dx > 0 reuses slot 2 and Dx < 0 reuses slot 3. For example,
            // Dx = -4 and Dy = 0 shows the up-left slot. While flying, Dx = Dy = 0 shows no clip.
            if(Dy > 0)
            {
                if (Dx == 0) Animations[1].Visible = true;
                else if (Dx < 0) Animations[0].Visible = true;
                else if (Dx > 0) Animations[2].Visible = true;
            }
            else if (Dy < 0)
            {
                if (Dx == 0) Animations[4].Visible = true;
                else if (Dx > 0) Animations[5].Visible = true;
                else if (Dx < 0) Animations[3].Visible = true;
            }

            else if (Dy == 0)
            {
                if (Dx > 0) Animations[2].Visible = true;
                else if (Dx < 0) Animations[3].Visible = true;
            }
        }
    }

    /// <summary>
    /// The base constructor has cases for both barrel types, so the barrel's still sprite sits at
    /// index 0 and the breaking clip added here lands at index 1.
    /// </summary>
    class BarrelObjectView : ObjectView
    {
        public BarrelObjectView(ObjectModel objectModel) : base(objectModel)
        {
            switch (objectModel.ObjectType)
            {
                case ObjectType.BarrelOpen:
                    AddAnimations(90, "objects/map/barrel_open_breaking_0");
                    break;
                case ObjectType.BarrelClosed:
                    AddAnimations(90, "objects/map/barrel_closed_breaking_0");
                    break;
            }
            // The breaking clip starts hidden, stopped and non-looping, and plays only when Break
            // runs.
            Animations[1].Visible = false;
            Animations[1].Loop = false;
            Animations[1].Stop();
        }

        /// <summary>
        /// Swaps the still sprite for the breaking clip and passes onDone to Start as its
        /// completion callback.
        /// </summary>
        public void Break(Action onDone)
        {
            Animations[0].Visible = false;
            Animations[1].Visible = true;
            Animations[1].Start(onDone);
        }
    }
}
