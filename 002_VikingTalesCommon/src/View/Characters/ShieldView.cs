/*
 * Shows a shield with three stacked animations: an appearing clip, a disappearing clip and a
 * looping idle clip, all hidden at first. TurnOnWithoutAnimation just reveals the idle loop.
 * TurnOn plays the appearing clip and swaps to idle when it ends. TurnOff hides idle at once and
 * plays the disappearing clip. Each onDone callback runs only after its one-shot clip finishes.
 */
using System;
using VikingTales.Common.Display;

namespace VikingTales.Common.View.Characters
{
    class ShieldView : DisplayObjectContainer
    {
        private AnimatedDisplayObject _appearing;
        private AnimatedDisplayObject _disappearing;
        private AnimatedDisplayObject _idle;

        public ShieldView()
        {
            _appearing = new AnimatedDisplayObject(40, "characters/boss3_shelter_appearing_0", false);
            _disappearing = new AnimatedDisplayObject(70, "characters/boss3_shelter_disappearing_0", false);
            _idle = new AnimatedDisplayObject(100, "characters/boss3_shelter_idle_0", false);

            _idle.Loop = true;
            // Idle is started here and never stopped, so later calls only need to toggle its
            // visibility.
            _idle.Start();


            AddChilds(new[] {_appearing, _disappearing, _idle});
            _appearing.Visible = _disappearing.Visible = _idle.Visible = false;
        }

        public void TurnOnWithoutAnimation()
        {
            _idle.Visible = true;
        }

        public void TurnOn(Action onDone)
        {
            _appearing.Visible = true;
            _appearing.Start(() =>
                {
                    _appearing.Visible = false;
                    _idle.Visible = true;
                    onDone();
                });
        }

        public void TurnOff(Action onDone)
        {
            _disappearing.Visible = true;
            _idle.Visible = false;

            _disappearing.Start(() =>
                {
                    _disappearing.Visible = false;
                    onDone();
                });
        }
    }
}
