/*
 * Builds the main menu: a centred column of text buttons over a black backdrop, plus a version
 * label that shows a build string while held. Update reads the purchase flag every frame to pick
 * which buttons show. Continue opens the map. New game resets and saves the game state, then runs
 * a shared action, either after the intro on the first new game of a run or straight away. That
 * action opens the map and may offer or start the tutorial. Android back needs two presses to
 * exit, and Dispose removes that handler.
 */
using System;
using static System.Extensions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Controls;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;
using VikingTales.Common.Model;
using VikingTales.Common.Dependency;

namespace VikingTales.Common.Screens
{
    internal class MainMenuScreen : BaseScreen
    {
        bool _once;
        readonly TextBlock _textVersion;
        private Button _highScoresButton;
        private Button _purchaseButton;
        private Button _removeBuyBtn;
        private RectangleShape _rect;

        /// <summary>
        /// One column of text buttons, 40 points apart, over a black backdrop; the version shows at
        /// the bottom left.
        /// </summary>
        public MainMenuScreen()
        {
            _rect = new RectangleShape(Game1.ScaledDisplayWidth, Game1.ScaledDisplayHeight, Color.Black) { IsFilled = true };
            AddChild(_rect);

            var y = 150 * Game1.ScreenPoint;
            // The lambda captures y, so each call places its button 40 points below the last; the
            // order of the calls is the order on screen.
            Func<string, EventHandler, Button> addButton = (text, onClick) =>
            {
                var button = new Button(text, 160, 28, "3a2a1a".ToColor())
                {
                    TextBlock = { TextColor = Colors.Yellow1, FontSize = 16 },
                    Scale = Game1.ScreenPoint
                };
                button.Click += onClick;
                // Centred horizontally using the scaled width.
                AddChild(button, (Game1.ScaledDisplayWidth - button.ActualWidth) / 2, y);
                y += 40 * Game1.ScreenPoint;
                return button;
            };
            addButton(LocalResources.MainMenu_Continue, btnPlay_Click);
            addButton(LocalResources.MainMenu_NewGame, btnNewGame_Click);
            _highScoresButton = addButton(LocalResources.MainMenu_HighScores, btnResults_Click);
            _purchaseButton = addButton(LocalResources.MainMenu_Order, btnOrder_Click);
            // Remove purchase takes the purchase button's place: Update shows one of the two.
            y -= 40 * Game1.ScreenPoint;
            _removeBuyBtn = addButton(LocalResources.MainMenu_RemovePurchase, btnRemoveBuy_Click);

            // The version string comes from Registrar.Service; VersionTextBlock handles the hold
            // gesture that swaps it for the build text.
            _textVersion = new VersionTextBlock { Text = Registrar.Service.GetCurrentVersion(), TextColor = Color.Gray, FontSize = 12 * Game1.ScreenPoint };
            AddChild(_textVersion, 10 * Game1.ScreenPoint, Game1.ScaledDisplayHeight - 20 * Game1.ScreenPoint);
            Game1.AndroidPressBack += Game1_AndroidPressBack;
        }

        /// <summary>
        /// Holds the last exit notification so a second back press can check whether it is still on
        /// screen.
        /// </summary>
        private DisplayObject _exitMessage;

        // The first back shows the message; a second back while it is still shown leaves the game.
        private void Game1_AndroidPressBack(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Notification.Shown.Contains(_exitMessage))
            {
                Game1.Instance.Exit();
                return;
            }
            // Cancel is set only on the first press; the exit path returns before it, leaving the
            // event unchanged.
            e.Cancel = true;
            _exitMessage = Notification.Show(LocalResources.Message_PressAgainToExit);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Game1.AndroidPressBack -= Game1_AndroidPressBack;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // The store's answer may come after the menu is built, so the purchase state is read
            // on each frame: the offer while unpaid, its removal and the high scores only while bought.
            _purchaseButton.Visible = !Game1.Persistent.IsBought;
            _highScoresButton.Visible = Game1.Persistent.IsBought;
            _removeBuyBtn.Visible = Game1.Persistent.IsBought;
        }

        #region ui

        void btnResults_Click(object s, EventArgs e)
        {
            Game1.ScreenManager.ActivateHighScoresScreen();
        }

        static void btnOrder_Click(object s, EventArgs e)
        {
            ConfirmPurchasePopup.Show();
        }


        //событие при нажатии на "играть"
        void btnPlay_Click(object s, EventArgs e)
        {
            // Passes false, whereas the new-game action passes Persistent.FirstRun.
            Game1.ScreenManager.ActivateMapScreen(false);
        }

        void btnNewGame_Click(object s, EventArgs e)
        {
            //ресет игрового процесса
            Game1.Instance.GameState.Reset();
            // A fresh MapModel(1) replaces the reset state's map, and the state is saved before
            // any screen changes.
            Game1.Instance.GameState.MapModel = new MapModel(1);

            Game1.Instance.GameState.Save();

            //делегат анонимный -создает экран карты и в зависимости от "первый ли это запуск" подключает обучение
            Action act = () =>
            {
                // Runs either after the intro finishes or at once, and opens the map with FirstRun
                // still holding its old value.
                Game1.ScreenManager.ActivateMapScreen(Game1.Persistent.FirstRun);

                //если первый запуск программы
                if (Game1.Persistent.FirstRun)
                {
                    // FirstRun is cleared and saved before the prompt, so the prompt appears only
                    // once even if the game closes while it is open.
                    Game1.Persistent.FirstRun = false;
                    Game1.Persistent.Save();

                    // Both answers start the game sound; only yes also starts the tutorial at step
                    // 1.
                    PopupYesNo.Show(LocalResources.MainMenu_FirstRunPrompt,
                        () =>
                        {
                            Game1.Instance.GameState.MapModel.Tutorial(1, false);
                            Game1.SoundManager.PlaySound(Game1.SOUND_GAME, true);
                        }, () => { Game1.SoundManager.PlaySound(Game1.SOUND_GAME, true); });
                }
                else
                {
                    // TutorialEnabled is one-shot: it is cleared as soon as it triggers the
                    // tutorial.
                    if (Game1.Persistent.TutorialEnabled)
                    {
                        Game1.SoundManager.PlaySound(Game1.SOUND_GAME, true);
                        Game1.Persistent.TutorialEnabled = false;
                        Game1.Instance.GameState.MapModel.Tutorial(1, false);
                    }
                }
            };


            //если интро ещё не показывалось
            if (Game1.IntroOnce)
            {
                //активируем экран интро и после - анонимный метод (действие выше)
                Game1.ScreenManager.ActivateIntroScreen(act, false);

                // Cleared after activating the intro, so later new games run the action directly.
                Game1.IntroOnce = false;
            }
            else
                act();
        }

        void btnRemoveBuy_Click(object s, EventArgs e)
        {
            // The work is done in Game1; Update hides the removal button once IsBought turns
            // false.
            Game1.RemoveBuyFullVersion();
        }

        #endregion
    }

    /// <summary>
    /// A text label that answers a Hold by showing the build text for a while.
    /// </summary>
    internal class VersionTextBlock : TextBlock
    {
        public VersionTextBlock(float width = 0) : base(width)
        {
        }

        public VersionTextBlock(float width, float height, TextVAlignment textVAlignment = TextVAlignment.Center)
            : base(width, height, textVAlignment)
        {
        }

        public override void OnGesture(TouchGestureArgs args)
        {
            base.OnGesture(args);

            if (args.Gesture.GestureType == GestureType.Hold)
            {
                var oldText = Text;
                var newText = $"build {Registrar.Service.GetCurrentVersion()}";
                // A hold during the three seconds would otherwise capture the build text as
                // oldText, and the label would never go back to the plain version.
                if (oldText == newText)
                {
                    return;
                }
                // _width is cleared before each text change, both here and in the timer callback.
                _width = 0;
                Text = newText;
                // After 3000, the timer callback clears _width again and restores the text
                // captured before the swap.
                Common.Timer.Start(3000, () =>
                {
                    _width = 0;
                    Text = oldText;
                }, true);
            }
        }
    }
}
