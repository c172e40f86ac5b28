/*
 * Holds one active screen as a child and switches between screens. Each switch first stops all
 * sounds, then starts the new screen's music where it has any, then replaces the screen. Flashes
 * are filled rectangles covering the display, faded from a start alpha to zero by a tween and
 * removed when the fade ends.
 */
using Microsoft.Xna.Framework;

namespace VikingTales.Common.Screens
{
    class ScreenManager : Display.DisplayObjectContainer
    {
        private BaseScreen _activeScreen;
        public BaseScreen ActiveScreen
        {
            get { return _activeScreen; }
            private set
            {
                // The old screen is removed from the children before the new one is added, so old
                // screens do not pile up in the display tree.
                if (_activeScreen != value)
                {
                    if (_activeScreen != null)
                        RemoveChild(_activeScreen);
                    _activeScreen = value;
                    AddChild(_activeScreen);
                }
            }
        }

        public ScreenManager()
        {
            // Constructing the manager already stops sounds, starts the main menu music and shows
            // the main menu with a screen flash.
            ActivateMainMenuScreen();
        }

        public void ActivateMapScreen(bool noSound = false)
        {
            Game1.SoundManager.StopAll();
            if (!noSound)
                Game1.SoundManager.PlaySound(Game1.SOUND_GAME, true);
            
            ActiveScreen = new MapScreen();
            ShowScreenFlash();
        }

        public void ActivateMainMenuScreen()
        {
            Game1.SoundManager.StopAll();
            Game1.SoundManager.PlaySound(Game1.SOUND_MAIN, true);
            ActiveScreen = new MainMenuScreen();
            ShowScreenFlash();
        }

        public void ActivateHighScoresScreen()
        {
            Game1.SoundManager.StopAll();
            ActiveScreen = new HighScoresScreen();
            ShowScreenFlash();
        }

        public void ActivateIntroScreen(System.Action onDone, bool endingMode = false)
        {
            Game1.SoundManager.StopAll();
            Game1.SoundManager.PlaySound(Game1.SOUND_INTRO, true);
            // Unlike the other switches, the intro screen is shown without a screen flash.
            ActiveScreen = new IntroScreen(onDone, endingMode);
        }

        public void ShowFlash(string colorHex, float alpha, float fadeOut)
        {
            var rect = new Common.Display.RectangleShape(Game1.DisplayWidth, Game1.DisplayHeight, colorHex.ToColor())
            {
                IsFilled = true,
                Alpha = alpha
            };
            AddChild(rect);
            // fadeOut is used as the tween's duration. Each flash adds its own rectangle, so
            // flashes that overlap stack their alphas.
            TweenFloat(alpha, 0, fadeOut, (a) => rect.Alpha = a, () => RemoveChild(rect));
        }

        public void ShowItemFlash()
        {
            ShowFlash("80EDFF", 0.11f, 150);
        }

        public void ShowRuneFlash()
        {
            ShowFlash("FFFEF0", 0.22f, 300);
        }

        public void ShowBossFlash()
        {
            ShowFlash("FF12AD", 0.22f, 300);
        }

        public void ShowScreenFlash()
        {
            ShowFlash("000000", 1f, 1000);
        }

        public void ShowItemPickupFlash()
        {
            ShowFlash("FFF9D2", 0.5f, 1000);
        }

        public void ShowVictoryFlash()
        {
            ShowFlash("000000", 1f, 650);
        }

        public MapScreen MapScreen
        {
            get
            {
                // Only valid while a MapScreen is active; with any other screen type active, the
                // cast throws.
                return (MapScreen) ActiveScreen;
            }
        }
    }
}
