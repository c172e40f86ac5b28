/*
 * Shows the second boss as three body states plus a ShieldView child that turns on and off with
 * sound. Remaining lives select the body state, and the shield is left out of the view's measured
 * size. While a shield transition plays, updates stay suspended until its animation calls back.
 */
using System;
using System.Linq;
using VikingTales.Common.Display;
using VikingTales.Common.Model.AI;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    class Boss2CharacterView : CharacterView, IUpdateState
    {
        private readonly ShieldView _shield = new ShieldView();

        public Boss2CharacterView(CharacterModel characterModel) : base(characterModel)
        {
            AddAnimations(100, "characters/boss3_body_state1_0", "characters/boss3_body_state2_0", "characters/boss3_body_state3_0");
            
            Animations.Skip(1).ForEach(x => x.Visible = false);

            _shield.Priority = 1;
            // The shield draws above the body (priority 1), 7 units up, centered horizontally on
            // the view.
            AddChild(_shield, 0, -7);
            _shield.CenterX = CenterX;

            var ai = (Boss2AI)((AICharacterModel)characterModel).AI;
            // A boss that is already shielded when created shows the shield at once instead of
            // playing its appearing animation.
            if (ai.IsShielded)
            {
                _shield.TurnOnWithoutAnimation();
            }
        }

        public override float Width
        {
            get
            {
                // Measured as the furthest right edge among all children except the shield, so the
                // shield never widens the view; the setter still forwards to the base, and this
                // getter ignores that value.
                return Children.Where(x => x != _shield).Max(x => x.X + x.Width * x.Scale);
            }
            set
            {
                base.Width = value;
            }
        }

        public override float Height
        {
            get
            {
                return Children.Where(x=>x!=_shield).Max(x => x.Y + x.Height*x.Scale);
            }
            set
            {
                base.Height = value;
            }
        }

        protected override Tuple<string, float> DeathAnimation
        {
            get { return new Tuple<string, float>("characters/boss3_body_death_00", 45); }
        }

        public void ShieldAppear(Action onDone)
        {
            Game1.SoundManager.PlaySound(Game1.SOUND_BOSS2_SHIELD_ON, false);
            // Updates stay suspended until the shield animation finishes, then resume before
            // onDone runs.
            SuspendUpdate = true;
            _shield.TurnOn(()=>
            {
                SuspendUpdate = false;
                onDone();
            });
        }

        public void ShieldDisappear(Action onDone)
        {
            Game1.SoundManager.PlaySound(Game1.SOUND_BOSS2_SHIELD_OFF, false);
            SuspendUpdate = true;

            _shield.TurnOff(() =>
            {
                SuspendUpdate = false;
                onDone();
            });
        }

        public override void Death(Action onDone)
        {
            base.Death(onDone);

            Game1.ScreenManager.ShowBossFlash();
        }

        public void UpdateState()
        {
            var lives = ((AICharacterModel)Model).Lives;

            // At 0 lives the current body stays visible; otherwise 3, 2 and 1 lives show indices
            // 0, 1 and 2.
            if (lives == 0)
            {
                return;
            }

            Animations.ForEach(x=>x.Visible=false);
            Animations[3 - lives].Visible = true;
        }
    }
}
