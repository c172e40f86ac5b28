/*
 * Base view for every character on the map: it builds the matching subclass from a model, keeps a
 * stun effect and frame overlays, plays idle sounds at random intervals, and runs a one-shot death
 * animation. CreateView constructs the subclass and then calls Init, which appends the sprite
 * named by DeathAnimation as the last entry in Animations; Death depends on that position. Update
 * copies the model's SkipTurns into IsStunned and times the idle sounds. SuspendUpdate, which
 * Death sets, stops both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Controls;
using VikingTales.Common.Display;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    partial class CharacterView : MapObjectView
    {
        private bool _isStunned;
        private TimeSpan _idleStart;
        /// <summary>
        /// _idleDelayLow and _idleDelayHigh bound, in milliseconds, the random wait between idle
        /// sounds.
        /// </summary>
        private readonly int _idleDelayLow;
        private readonly int _idleDelayHigh;
        private float _idleDelay;
        private readonly Random _random;

        public CharacterModel CharacterModel { get { return (CharacterModel)Model; } }

        protected SpriteDisplayObject Frame { get; set; }
        protected SpriteDisplayObject RedFrame
        {
            get;
            set;
        }

        /// <summary>
        /// Both frame flags read false and ignore writes while their sprite is null.
        /// </summary>
        public bool IsFrameVisible {
            get
            {
                return Frame != null && Frame.Visible;
            }
            set
            {
                if (Frame != null)
                {
                    Frame.Visible = value;
                }
            }
        }

        public bool IsRedFrameVisible
        {
            get
            {
                return RedFrame != null && RedFrame.Visible;
            }
            set
            {
                if (RedFrame != null)
                {
                    RedFrame.Visible = value;
                }
            }
        }

        protected AnimatedDisplayObject StunEffect
        {
            get;
            set;
        }

        public bool IsStunned
        {
            get
            {
                return _isStunned;
            }
            set
            {
                // Acts only when the value changes, so the assignment Update makes every frame
                // neither recreates the effect nor restarts animations.
                if (_isStunned != value)
                {
                    _isStunned = value;

                    if (value)
                    {
                        StunEffect = new AnimatedDisplayObject(100, "objects/fx_stunned_Animation 1_0");
                        StunEffect.Priority = 2;
                        AddChild(StunEffect);

                        // Stunning freezes whichever sprites are shown; unstunning restarts
                        // NormalStateAnimations, which subclasses can narrow so one-shot sprites
                        // are left out.
                        Animations.Where(x => x.Visible).ForEach(x => x.Stop());
                        return;
                    }
                    else
                    {
                        RemoveChild(StunEffect);
                        StunEffect = null;

                        NormalStateAnimations.ForEach(x=>x.Start(null));
                    }
                }
            }
        }

        /// <summary>
        /// Overridden where visible one-shot sprites must not restart when a stun ends.
        /// </summary>
        protected virtual IEnumerable<AnimatedDisplayObject> NormalStateAnimations
        {
            get { return Animations.Where(x => x.Visible); }
        }

        protected string SoundIdle
        {
            get;
            set;
        }

        protected string SoundDeath
        {
            get;
            set;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (SuspendUpdate)
            {
                return;
            }

            // Stun follows the model: any SkipTurns above 0 shows the effect.
            IsStunned = CharacterModel.SkipTurns > 0;

            if (DeathPopup.IsVisible)
            {
                return;
            }

            // A zero start means the idle timer is unset; the first update seeds it.
            if (_idleStart == TimeSpan.Zero)
            {
                _idleStart = gameTime.TotalGameTime;
                _idleDelay = _random.FromInterval(_idleDelayLow, _idleDelayHigh);
            }

            // With no SoundIdle the timer never resets. Example: seeded at 10 s with a 4000 ms
            // delay, the sound plays on the first update after 14 s and a new delay is drawn.
            if ((gameTime.TotalGameTime - _idleStart).TotalMilliseconds > _idleDelay && SoundIdle != null)
            {
                Game1.SoundManager.PlaySound(SoundIdle, false);
                _idleStart = gameTime.TotalGameTime;
                _idleDelay = _random.FromInterval(_idleDelayLow, _idleDelayHigh);
            }
        }

        /// <summary>
        /// Picks the view class from the AI monster type or the player type; any other model,
        /// including Melee, Lich, Mage and Archer monsters, gets a plain CharacterView whose death
        /// animation comes from the base DeathAnimation switch.
        /// </summary>
        public static CharacterView CreateView(CharacterModel model)
        {
            var ai = model as AICharacterModel;
            var player = model as PlayerCharacterModel;

            CharacterView view=null;

            if (ai != null && ai.MonsterType == MonsterType.Bomber)
            {
                view = new BomberCharacterView(model);
            }
            else if (ai != null && ai.MonsterType == MonsterType.Ghost)
            {
                view = new GhostCharacterView(model);
            }
            else if (ai != null && ai.MonsterType == MonsterType.Golem)
            {
                view = new GolemCharacterView(model);
            }
            else if (ai != null && ai.MonsterType == MonsterType.Boss1)
            {
                view = new Boss1CharacterView(model);
            }
            else if (ai != null && ai.MonsterType == MonsterType.Boss2)
            {
                view = new Boss2CharacterView(model);
            }
            else if (ai != null && ai.MonsterType == MonsterType.BossFinal)
            {
                view = new BossFinalCharacterView(model);
            }
            else if (player != null && player.Type == PlayerCharacterType.Ragnar)
            {
                view = new RagnarCharacterView(model);
            }
            else if (player != null && player.Type == PlayerCharacterType.Rolan)
            {
                view = new RolanCharacterView(model);
            }
            else if (player != null && player.Type == PlayerCharacterType.Rolana)
            {
                view = new RolanaCharacterView(model);
            }
            else if (player != null && player.Type == PlayerCharacterType.Wolf)
            {
                view = new WolfCharacterView(model);
            }
            else if (player != null && player.Type == PlayerCharacterType.Spirit)
            {
                view = new SpiritCharacterView(model);
            }
            else
            {
                view = new CharacterView(model);
            }

            // Init must run after the subclass constructor has added its sprites, so that the
            // death animation ends up last.
            view.Init();

            return view;
        }

        public virtual bool LeaveRemains
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True whenever a death animation is named; BossFinalCharacterView overrides it.
        /// </summary>
        public virtual bool IsCustomDeath
        {
            get
            {
                return DeathAnimation != null;
            }
        }

        public void Init()
        {
            var anim=DeathAnimation;

            if (anim == null)
            {
                return;
            }

            AddAnimations(anim.Item2, anim.Item1);

            // The appended death sprite is made one-shot, stopped and hidden, so it shows only
            // once Death starts it.
            var last = Animations.Last();
            
            last.Loop = false;
            last.Stop();
            last.Visible = false;
            last.AutoHide = false;
        }

        public virtual void Death(Action onDone)
        {
            SuspendUpdate = true;

            // The sprites TakeBut(1) yields are hidden, then the last one, the death animation
            // from Init, plays; updates stay suspended until it finishes so subclass Update code
            // cannot show other sprites over it.
            Animations.TakeBut(1).ForEach(x=>x.Visible=false);

            var anim = Animations.Last();
            anim.Visible = true;
            anim.Start(()=>
            {
                SuspendUpdate = false;
                onDone();
            });

            if (SoundDeath != null)
            {
                Game1.SoundManager.PlaySound(SoundDeath, false);
            }
        }

        /// <summary>
        /// Item1 is the sprite path and Item2 the speed passed to AddAnimations; null, as for
        /// player models or unlisted monster types, means Init adds no death animation.
        /// </summary>
        protected virtual Tuple<string, float> DeathAnimation
        {
            get
            {
                var aiModel = CharacterModel as AICharacterModel;
                if (aiModel == null)
                {
                    return null;
                }

                switch (aiModel.MonsterType)
                {
                    case MonsterType.Melee:
                        return new Tuple<string, float>("characters/fighter_skeleton_death_00", 50);
                    case MonsterType.Golem:
                        return new Tuple<string, float>("characters/golem_death_00", 50);
                    case MonsterType.Lich:
                        return new Tuple<string, float>("characters/leech_death_00", 50);
                    case MonsterType.Mage:
                        return new Tuple<string, float>("characters/mage_death_00", 50);
                    case MonsterType.Archer:
                        return new Tuple<string, float>("characters/marksman_skeleton_death_00", 50);
                }

                return null;
            }
        }
    }
}
