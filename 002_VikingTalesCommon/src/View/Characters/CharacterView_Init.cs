/*
 * Sets up a character's view from its model: two hidden arrow markers first, then a choice by
 * kind. Heroes other than the wolf and the spirit get neither an idle clip nor sounds. Each listed
 * monster kind gets its idle and death sounds through _InitKind, and some also get a looping idle
 * clip. A monster kind the switch does not list gets none of these.
 */
using System;
using VikingTales.Common.Display;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    partial class CharacterView
    {
        /// <summary>
        /// Adds the markers over the head (green for the active character, red for a hero picked
        /// for a look), the looping idle sprite of the kinds whose view adds none, and the idle and
        /// death sounds of each monster kind.
        /// </summary>
        public CharacterView(CharacterModel model)
            : base(model)
        {
            _random = new Random();
            _idleDelayLow = 8000;
            _idleDelayHigh = 20000;

            Frame = new SpriteDisplayObject("objects/arrows/arrow_green_down") { Visible = false, Priority = 3 };
            RedFrame = new SpriteDisplayObject("objects/arrows/arrow_red_down") { Visible = false, Priority = 3 };
            // Both markers sit at the same offset above the head and start hidden, so at most one
            // should be made visible at a time.
            AddChild(Frame, 7, -12);
            AddChild(RedFrame, 7, -12);

            // The wolf and the spirit have no idle art of their own: their appearing clip, looped
            // at the idle pace, stands in for it.
            var player = model as PlayerCharacterModel;
            if (player != null)
            {
                if (player.Type == PlayerCharacterType.Wolf || player.Type == PlayerCharacterType.Spirit)
                {
                    _InitKind(player.Type == PlayerCharacterType.Wolf ? "characters/wolf_appearing_0" : "characters/ghost_friendly_appearing_0", null, null);
                }
                // This return also skips the monster switch for every hero, so a hero's SoundIdle
                // and SoundDeath are never set here.
                return;
            }

            // Any model that is not a PlayerCharacterModel must be an AICharacterModel, or this
            // cast throws InvalidCastException.
            switch (((AICharacterModel)model).MonsterType)
            {
                case MonsterType.Melee:
                    _InitKind("characters/fighter_skeleton_idle_0", Game1.SOUND_IDLE_MELEE, Game1.SOUND_DEATH_MELEE);
                    break;
                case MonsterType.Archer:
                    _InitKind("characters/marksman_skeleton_idle_0", Game1.SOUND_IDLE_ARCHER, Game1.SOUND_DEATH_ARCHER);
                    break;
                case MonsterType.Mage:
                    _InitKind("characters/mage_idle_0", Game1.SOUND_IDLE_MAGE, Game1.SOUND_DEATH_MAGE);
                    break;
                case MonsterType.Lich:
                    _InitKind("characters/leech_idle_0", Game1.SOUND_IDLE_LICH, Game1.SOUND_DEATH_LICH);
                    break;
                case MonsterType.Bomber:
                    // These kinds pass null for the clip, so only their sounds are set.
                    _InitKind(null, Game1.SOUND_IDLE_BOMBER, Game1.SOUND_DEATH_BOMBER);
                    break;
                case MonsterType.Ghost:
                    _InitKind(null, Game1.SOUND_IDLE_GHOST, Game1.SOUND_DEATH_GHOST);
                    break;
                case MonsterType.Golem:
                    _InitKind(null, Game1.SOUND_IDLE_GOLEM, Game1.SOUND_DEATH_GOLEM);
                    break;
                case MonsterType.Boss1:
                    _InitKind(null, Game1.SOUND_IDLE_BOSS1, Game1.SOUND_DEATH_BOSS1);
                    break;
                case MonsterType.Boss2:
                    _InitKind(null, Game1.SOUND_IDLE_BOSS2, Game1.SOUND_DEATH_BOSS2);
                    break;
                case MonsterType.BossFinal:
                    _InitKind(null, Game1.SOUND_IDLE_BOSS3, Game1.SOUND_DEATH_BOSS3);
                    break;
            }
        }

        /// <summary>
        /// Stores the two sound names first, so they are kept even when no idle clip is given.
        /// </summary>
        private void _InitKind(string idleAnimation, string soundIdle, string soundDeath)
        {
            SoundIdle = soundIdle;
            SoundDeath = soundDeath;
            // With no clip name, no animation is added, looped or started.
            if (idleAnimation == null)
            {
                return;
            }

            AddAnimations(1000, idleAnimation);
            // Loop is set before Start so the idle clip repeats from its first frame instead of
            // stopping after one pass.
            Animation.Loop = true;
            Animation.Start();
        }
    }
}
