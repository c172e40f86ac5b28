/*
 * Drives the menu screens of the shared running game the way a player would, by pressing buttons,
 * tapping and holding. Each check runs inside the fixture's Run, which hands back the delegate's
 * value. Frames is called between steps whose results are read later. SetBought and ToMainMenu set
 * the purchase state and the main menu before most tests, so the menu is built for that state.
 * Tests that leave the game bought set it back before they end. NoticesOf compares the
 * notification list before and after an action to pick out only that action's notices, and TextOf
 * reads the single text in a notice.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Controls;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;
using VikingTales.Common.Screens;
using VikingTales.Common.View.Menus;
using Xunit;
using static VikingTalesCommon.Tests.Ui;

namespace VikingTalesCommon.Tests
{
    /// <summary>
    /// The main menu, the intro, the high scores, the in-game settings and the purchase popups,
    /// driven as a player drives them: touches on a button's centre, taps and holds on the screen.
    /// </summary>
    [Collection("Game")]
    public class MenuScreensTests
    {
        /// <summary>
        /// Every test in the Game collection shares this one fixture instance. Any purchase, screen
        /// or setting a test leaves behind is seen by the next test.
        /// </summary>
        private readonly GameFixture _game;
        private Game1 Game => _game.Game;

        public MenuScreensTests(GameFixture game)
        {
            _game = game;
        }

        // Bought: the store is set so by the test's own call, and the game learns it from the store
        // through its purchase call. Unpaid: the game's own removal of the purchase.
        void SetBought(bool bought)
        {
            // The store flag is set before the Run so that BuyFullVersion, called inside it, finds
            // the purchase. Unpaid needs no store change, because the game's removal alone clears
            // it.
            if (bought)
                _game.Store.SetBoughtForTest();
            _game.Run(() =>
            {
                if (bought)
                    Game.BuyFullVersion(_ => { });
                else
                    Game.RemoveBuyFullVersion();
            });
        }

        void ToMainMenu(bool bought = false)
        {
            // The purchase state goes first so that the main menu, activated after it, is built
            // with the buttons for that state.
            SetBought(bought);
            _game.Run(() => Game.ScreenManager.ActivateMainMenuScreen());
            _game.Frames(2);
        }

        // The notifications that act shows, taken in the same frame.
        DisplayObject[] NoticesOf(Action act) => _game.Run(() =>
        {
            // This takes a snapshot of the notices already shown. Except then leaves only the ones
            // act added, so older notices never count; Except also drops duplicates.
            var before = Notification.Shown.ToArray();
            act();
            return Notification.Shown.Except(before).ToArray();
        });

        /// <summary>
        /// Single throws unless the notice holds exactly one TextBlock, so a notice with no text or
        /// with several texts fails the test here.
        /// </summary>
        static string TextOf(DisplayObject notice) => All(notice).OfType<TextBlock>().Single().Text;

        [Fact]
        public void MainMenu_ShowsItsButtons_HighScoresAndRemovePurchaseOnlyWhileBought()
        {
            ToMainMenu();
            // While unpaid, these three buttons are visible and High Scores and Remove Purchase
            // stay hidden.
            var labels = new[] { LocalResources.MainMenu_Continue, LocalResources.MainMenu_NewGame, LocalResources.MainMenu_Order };
            Assert.All(labels, x => Assert.True(_game.Run(() => ButtonOf(x).Visible)));
            Assert.False(_game.Run(() => ButtonOf(LocalResources.MainMenu_RemovePurchase).Visible || ButtonOf(LocalResources.MainMenu_HighScores).Visible));

            // Buying swaps Order for High Scores. Pressing Remove Purchase then returns the game
            // to unpaid and brings Order back.
            ToMainMenu(bought: true);
            Assert.False(_game.Run(() => ButtonOf(LocalResources.MainMenu_Order).Visible));
            Assert.True(_game.Run(() => ButtonOf(LocalResources.MainMenu_HighScores).Visible));
            _game.Run(() => Click(ButtonOf(LocalResources.MainMenu_RemovePurchase)));
            _game.Frames(2);

            Assert.False(_game.Run(() => Game.Persistent.IsBought));
            Assert.True(_game.Run(() => ButtonOf(LocalResources.MainMenu_Order).Visible && !ButtonOf(LocalResources.MainMenu_RemovePurchase).Visible));
        }

        [Fact]
        public void MainMenu_BackShowsPressAgainToExit_ASecondBackWhileShownExits()
        {
            ToMainMenu();
            var exits = 0;
            // The handler counts each exit request and cancels it, so the shared game keeps
            // running for the later tests.
            EventHandler<ExitingEventArgs> keepRunning = (s, e) => { exits++; e.Cancel = true; };
            ((Microsoft.Xna.Framework.Game)Game).Exiting += keepRunning;
            try
            {
                // The purchase popup hears the back key first and keeps it from the menu.
                _game.Run(() => Click(ButtonOf(LocalResources.MainMenu_Order)));
                Assert.Empty(NoticesOf(() => Game.PressBack()));
                Assert.Empty(_game.Run(() => Game.ScreenManager.ActiveScreen.Children.OfType<ConfirmPurchasePopup>().ToArray()));
                Assert.Equal(0, exits);

                // With the popup closed, the second back shows the exit hint and does not exit.
                // The third back, while the hint is still shown, asks to exit exactly once.
                Assert.Equal(LocalResources.Message_PressAgainToExit, TextOf(Assert.Single(NoticesOf(() => Game.PressBack()))));
                Assert.Equal(0, exits);
                _game.Run(() => Game.PressBack());
                _game.Frames(2);
                Assert.Equal(1, exits);
            }
            finally
            {
                ((Microsoft.Xna.Framework.Game)Game).Exiting -= keepRunning;
            }
        }

        [Fact]
        public void NewGame_SavesANewGameAndPlaysTheIntroOncePerSession()
        {
            ToMainMenu();
            _game.Run(() =>
            {
                // IntroOnce is set and the save is deleted, so New Game starts with no save and
                // the test can see the intro flag clear.
                Game.IntroOnce = true;
                _game.Service.DeleteFile("save");
                Click(ButtonOf(LocalResources.MainMenu_NewGame));
            });

            // New Game lands on the intro, clears IntroOnce, starts at level 1 and writes a save
            // whose text holds a map element.
            Assert.IsType<IntroScreen>(_game.Run(() => Game.ScreenManager.ActiveScreen));
            Assert.False(_game.Run(() => Game.IntroOnce));
            Assert.Equal(1, _game.Run(() => Game.GameState.MapModel.Level));
            Assert.Contains("<map", System.Text.Encoding.UTF8.GetString(_game.Service.LoadFile("save")));
        }

        [Fact]
        public void Intro_TapsShowTheTenFramesInTurn_TheNextTapEnds()
        {
            var done = 0;
            _game.Run(() => Game.ScreenManager.ActivateIntroScreen(() => done++));
            // Each pass checks the text and picture of frame n, then taps. The "00" format turns 1
            // into "01", so the names run from intro/frame_01 to intro/frame_10. done stays 0
            // through the ninth tap and becomes 1 on the tenth.
            for (var n = 1; n <= 10; n++)
            {
                var frame = Game.SpriteSheetAtlas1.Sprite(string.Format("intro/frame_{0:00}", n));
                Assert.Contains(LocalResources.ResourceManager.GetString(string.Format("Intro_{0:00}", n)), _game.Run(() => Texts(Game.ScreenManager)));
                Assert.Contains(_game.Run(() => All(Game.ScreenManager.ActiveScreen).OfType<SpriteDisplayObject>().ToArray()), x => x.SpriteFrame == frame);
                _game.Run(() => Gesture(GestureType.Tap, 100, 700));
                Assert.Equal(n == 10 ? 1 : 0, done);
            }
        }

        [Fact]
        public void Intro_HoldSkipsIt_TheEndingHasOneFrame()
        {
            var done = 0;
            _game.Run(() => Game.ScreenManager.ActivateIntroScreen(() => done++));
            // A hold ends the intro at once, so done goes from 0 to 1 without any taps.
            _game.Run(() => Gesture(GestureType.Hold, 100, 700));
            Assert.Equal(1, done);

            // The extra true argument shows the ending, which is a single frame: one tap ends it
            // and done reaches 2.
            _game.Run(() => Game.ScreenManager.ActivateIntroScreen(() => done++, true));
            Assert.Contains(LocalResources.Intro_end_01, _game.Run(() => Texts(Game.ScreenManager)));
            Assert.Contains(_game.Run(() => All(Game.ScreenManager.ActiveScreen).OfType<SpriteDisplayObject>().ToArray()),
                x => x.SpriteFrame == Game.SpriteSheetAtlas1.Sprite("intro/end_01"));
            _game.Run(() => Gesture(GestureType.Tap, 100, 700));
            Assert.Equal(2, done);
        }

        [Fact]
        public void HighScores_ShowTheSavedTablesByScoreAndByLevel_BackReturns()
        {
            _game.Run(() =>
            {
                // The tables are set before the menu opens so that the screen reads them. The "Me"
                // row carries this player's UniqueKey.
                Game.Persistent.HighscoresByScores = new[] { new ScoreInfo { Score = 900, Level = 3, Number = 1, Name = "Olaf", Key = "o" }, new ScoreInfo { Score = 50, Level = 1, Number = 2, Name = "Me", Key = Game.Persistent.UniqueKey } };
                Game.Persistent.LowscoresByScores = new[] { new ScoreInfo { Score = 10, Level = 1, Number = 9, Name = "Last", Key = "l" } };
                // By level only the low list has a row.
                Game.Persistent.HighscoresByLevel = new ScoreInfo[0];
                Game.Persistent.LowscoresByLevel = new[] { new ScoreInfo { Score = 300, Level = 8, Number = 1, Name = "Sigrid" } };
            });
            // The game is bought here because the High Scores button is shown only then.
            ToMainMenu(bought: true);
            _game.Run(() => Click(ButtonOf(LocalResources.MainMenu_HighScores)));
            _game.Frames(2);
            // row finds the one TextBlock with that text, and shown holds only when that block and
            // every container above it are visible. A hidden table still keeps its rows in the
            // tree, which is why row finds "Sigrid" even while she is not shown.
            Func<string, TextBlock> row = name => All(Game.ScreenManager.ActiveScreen).OfType<TextBlock>().Single(x => x.Text == name);
            Func<string, bool> shown = name => _game.Run(() => row(name).ParentChain.All(x => x.Visible));

            Assert.IsType<HighScoresScreen>(_game.Run(() => Game.ScreenManager.ActiveScreen));
            // By score, the rows of both lists and a row of sixteen dots are shown, and the
            // player's own row is coloured Yellow1.
            Assert.True(shown("Olaf") && shown("Last") && shown(new string('.', 16)));
            Assert.Equal(Colors.Yellow1, _game.Run(() => row("Me").TextColor));
            Assert.False(shown("Sigrid"));

            // The buttons are taken in child order: the third switches to the by-level tables and
            // the first goes back.
            var buttons = _game.Run(() => Game.ScreenManager.ActiveScreen.Children.OfType<Button>().ToArray());
            _game.Run(() => Click(buttons[2]));
            _game.Frames(2);
            Assert.True(shown("Sigrid"));
            Assert.False(shown("Olaf"));

            _game.Run(() => Click(buttons[0]));
            Assert.IsType<MainMenuScreen>(_game.Run(() => Game.ScreenManager.ActiveScreen));
            // This leaves the shared game unpaid for the next test.
            SetBought(false);
        }

        [Fact]
        public void Buttons_AnImagesLabel_ANewHeight_ToggleGroupsApart()
        {
            _game.Run(() =>
            {
                // An image button still shows its label, and setting Height resizes its text block
                // along with it.
                Assert.Contains("BACK", Texts(new Button("interface/back_arrow", null, "BACK")));
                Assert.Equal(20, new Button("OK", 100, 40) { Height = 20 }.TextBlock.Height);

                var panel = new DisplayObjectContainer();
                // The toggles sit side by side in groups 0, 0 and 1. Pressing the third and then
                // the first leaves both on, because the first belongs to a different group; the
                // second was never pressed.
                var toggles = new[] { 0, 0, 1 }.Select(group => new ToggleButton("", 10, 10) { GroupIndex = group }).ToArray();
                for (int i = 0; i < toggles.Length; i++)
                    panel.AddChild(toggles[i], 20 * i, 0);
                Click(toggles[2]);
                Click(toggles[0]);
                Assert.Equal(new[] { true, false, true }, toggles.Select(x => x.IsToggled));
            });
        }

        /// <summary>
        /// Adds a settings view at the origin of the active screen. Callers call it inside the
        /// fixture's Run.
        /// </summary>
        SettingsView OpenSettings()
        {
            var view = new SettingsView(0, 0);
            Game.ScreenManager.ActiveScreen.AddChild(view);
            return view;
        }

        /// <summary>
        /// Builds the sound row's label from the current setting, so the button is found by the
        /// text it shows right now; the label changes after each toggle.
        /// </summary>
        string SoundText() => string.Format(LocalResources.Settings_Sound, Game.Persistent.IsMusicEnabled ? LocalResources.Settings_On : LocalResources.Settings_Off);

        string LanguageText() => string.Format(LocalResources.Settings_Language, Game.IsEng ? LocalResources.Settings_Lang_Eng : LocalResources.Settings_Lang_Rus);

        [Fact]
        public void Settings_SoundIsSavedAndMutes_LanguageAndTutorialSwitch_MainMenuReturns()
        {
            ToMainMenu();
            var sound = _game.Run(() => Game.Persistent.IsMusicEnabled);
            _game.Run(() => { OpenSettings(); Click(ButtonOf(SoundText())); });

            // A fresh Persistent loaded from storage shows the flip was saved. The sound manager's
            // mute now equals the old setting, so if music was on before, the game is muted now.
            var saved = new Persistent();
            saved.Load();
            Assert.Equal(!sound, saved.IsMusicEnabled);
            Assert.Equal(sound, _game.Run(() => Game.SoundManager.IsMuted));
            Assert.Contains(_game.Run(() => SoundText()), _game.Run(() => Texts(Game.ScreenManager)));
            _game.Run(() => Click(ButtonOf(SoundText())));
            Assert.Equal(sound, _game.Run(() => Game.Persistent.IsMusicEnabled));

            // The rows are shown in Russian, then in English again.
            var english = _game.Run(() => SoundText());
            _game.Run(() => Click(ButtonOf(LanguageText())));
            // Each language click switches between ru-RU and en-US, and the rows are shown again
            // in the new language.
            Assert.Equal("ru-RU", _game.Run(() => Game.CultureInfo.Name));
            Assert.Contains(_game.Run(() => SoundText()), _game.Run(() => Texts(Game.ScreenManager)));
            Assert.DoesNotContain(english, _game.Run(() => Texts(Game.ScreenManager)));
            _game.Run(() => Click(ButtonOf(LanguageText())));
            Assert.Equal("en-US", _game.Run(() => Game.CultureInfo.Name));
            Assert.Contains(english, _game.Run(() => Texts(Game.ScreenManager)));

            var tutorial = _game.Run(() => Game.Persistent.TutorialEnabled);
            // The tutorial row's label is built the same way, from its current value.
            _game.Run(() => Click(ButtonOf(string.Format(LocalResources.Settings_Tutorial, tutorial ? LocalResources.Settings_On : LocalResources.Settings_Off))));
            Assert.Equal(!tutorial, _game.Run(() => Game.Persistent.TutorialEnabled));

            var menu = _game.Run(() => Game.ScreenManager.ActiveScreen);
            // Main Menu replaces the active screen with a new one and leaves no settings view
            // anywhere.
            _game.Run(() => Click(ButtonOf(LocalResources.Settings_MainMenu)));
            Assert.NotSame(menu, _game.Run(() => Game.ScreenManager.ActiveScreen));
            Assert.Empty(_game.Run(() => All(Game.ScreenManager).OfType<SettingsView>().ToArray()));
        }

        [Fact]
        public void Settings_LeaderboardIsRefusedWhileUnpaid_OpensOnceBought()
        {
            ToMainMenu();
            // While unpaid, the leaderboard row shows one notice, closes the settings and stays on
            // the main menu.
            var notices = NoticesOf(() => { OpenSettings(); Click(ButtonOf(LocalResources.Settings_LEADERBOARD)); });

            Assert.IsType<MainMenuScreen>(_game.Run(() => Game.ScreenManager.ActiveScreen));
            Assert.Equal(LocalResources.Settings_OnlyInFullVersion, TextOf(Assert.Single(notices)));
            Assert.Empty(_game.Run(() => All(Game.ScreenManager).OfType<SettingsView>().ToArray()));

            // Once the game is bought, the same row opens the high scores screen.
            SetBought(true);
            _game.Run(() => { OpenSettings(); Click(ButtonOf(LocalResources.Settings_LEADERBOARD)); });
            Assert.IsType<HighScoresScreen>(_game.Run(() => Game.ScreenManager.ActiveScreen));
            // ToMainMenu, with its default unpaid argument, resets the purchase for the later
            // tests.
            ToMainMenu();
        }

        [Fact]
        public void Order_PurchaseFailsInThePopup_ItsTwoMessagesStandApart_TheGameStaysUnpaid_BackReturns()
        {
            ToMainMenu();
            _game.Run(() => Click(ButtonOf(LocalResources.MainMenu_Order)));
            Assert.Single(_game.Run(() => Game.ScreenManager.ActiveScreen.Children.OfType<ConfirmPurchasePopup>().ToArray()));

            // The store's reason, then "FAILED" below it.
            var notices = NoticesOf(() => Click(ButtonOf(LocalResources.ConfirmPurchasePopup_PURCHASE)));
            Assert.Equal(2, notices.Length);
            Assert.Equal("FAILED", TextOf(notices[1]));
            // The second notice starts at or below the first one's bottom edge, so the two do not
            // overlap.
            Assert.True(_game.Run(() => notices[1].Y >= notices[0].Y + notices[0].Height));
            Assert.False(_game.Run(() => Game.Persistent.IsBought));
            // After the failure the game is still unpaid and the popup is still open.
            Assert.Single(_game.Run(() => Game.ScreenManager.ActiveScreen.Children.OfType<ConfirmPurchasePopup>().ToArray()));

            var menu = _game.Run(() => Game.ScreenManager.ActiveScreen);
            // BACK puts up a new main menu screen instead of keeping the old one.
            _game.Run(() => Click(ButtonOf(LocalResources.ConfirmPurchasePopup_BACK)));
            Assert.NotSame(menu, _game.Run(() => Game.ScreenManager.ActiveScreen));
            Assert.IsType<MainMenuScreen>(_game.Run(() => Game.ScreenManager.ActiveScreen));
        }

        [Fact]
        public void FullVersionPopup_MutesWhileShown_PurchaseNowFails_BackToMenuCloses()
        {
            ToMainMenu();
            // The mute state before the popup is kept to check that it is restored afterwards.
            var muted = _game.Run(() => Game.SoundManager.IsMuted);
            _game.Run(() => FullVersionPopup.Show(() => { }));
            Assert.True(FullVersionPopup.IsShown && _game.Run(() => Game.SoundManager.IsMuted));

            // The purchase shows notices, the last of which is FAILED. The popup stays open and
            // the game stays unpaid.
            Assert.Equal("FAILED", TextOf(NoticesOf(() => Click(ButtonOf(LocalResources.FullVersionPopup_PURCHASENOW))).Last()));
            Assert.True(FullVersionPopup.IsShown);
            Assert.False(_game.Run(() => Game.Persistent.IsBought));

            // Back to Menu closes the popup, puts the mute state back as it was and shows the main
            // menu.
            _game.Run(() => Click(ButtonOf(LocalResources.FullVersionPopup_BACKTOMENU)));
            Assert.False(FullVersionPopup.IsShown);
            Assert.Equal(muted, _game.Run(() => Game.SoundManager.IsMuted));
            Assert.IsType<MainMenuScreen>(_game.Run(() => Game.ScreenManager.ActiveScreen));
        }
    }
}
