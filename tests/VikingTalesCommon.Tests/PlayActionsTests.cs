/*
 * Plays abilities, items, prayers, the death popup and the tutorial on the shared running game.
 * Most tests build a board with Ragnar through MapRulesTests' Board, then act on its models
 * directly or through the views' buttons. Row picks a menu row by the start of its text, and TapAt
 * sends a whole press, tap and release touch. Every test works inside the fixture's Run. The death
 * and tutorial tests also call the fixture's Frames between steps before they read the popups and
 * screens.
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
using VikingTales.Common.Model;
using VikingTales.Common.Model.Actions;
using VikingTales.Common.Model.Actions.ItemAction;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;
using VikingTales.Common.View.Menus;
using Xunit;
using static VikingTalesCommon.Tests.MapRulesTests;
using static VikingTalesCommon.Tests.Ui;

namespace VikingTalesCommon.Tests
{
    /// <summary>
    /// Abilities, inventory, prayers, the in-play popups and the death score, on the running game.
    /// </summary>
    [Collection("Game")]
    public class PlayActionsTests
    {
        /// <summary>
        /// Every test in the Game collection shares this one fixture, so state left by one test is
        /// seen by the next.
        /// </summary>
        private readonly GameFixture _game;

        public PlayActionsTests(GameFixture game)
        {
            _game = game;
        }

        private Game1 Game
        {
            get { return _game.Game; }
        }

        private static ScrollableMenuItem Row(DisplayObjectContainer menu, string text)
        {
            // Matching by prefix lets a row be named without its cost or second line. Single
            // throws if no row, or more than one row, starts with the text.
            return All(menu).OfType<ScrollableMenuItem>().Single(x => x.TextBlock.Text.StartsWith(text));
        }

        /// <summary>
        /// A finger's tap on the screen: press, the tap, release.
        /// </summary>
        private void TapAt(float x, float y)
        {
            var at = new Vector2(x, y);
            // Touch id 1 is pressed and released at the same point around the tap gesture.
            // Handlers that follow the raw touch therefore see a whole touch as well as the tap.
            Game.ScreenManager.OnTouch(new TouchGestureArgs(new TouchLocation(1, TouchLocationState.Pressed, at)));
            Gesture(GestureType.Tap, x, y);
            Game.ScreenManager.OnTouch(new TouchGestureArgs(new TouchLocation(1, TouchLocationState.Released, at)));
        }

        [Fact]
        public void AbilitiesMenu_ListsCostAndCooldown_GreyedRowsRefuseTheTap()
        {
            _game.Run(() =>
            {
                var ragnar = Board();
                // Rage 10 and one life leave Ragnar below the 20 rage that Leap and Shield Push
                // cost.
                ragnar.Rage = 10;
                ragnar.Lives = 1;
                IAction chosen = null;
                var view = new AbilitiesView(ragnar.Actions.Where(x => x.IsActive).ToArray(), 0, 0);
                view.Ability += (s, e) => chosen = e.Action;

                // Each row reads the name, then the rage cost and cooldown. Only Throw Axe is
                // enabled.
                Assert.Equal(new[] { "Throw Axe\nRage 0, Cooldown 0", "Leap\nRage 20, Cooldown 1", "Shield Push\nRage 20, Cooldown 0", "Frenzy (Only 1 life)\nRage 0, Cooldown 0" },
                    All(view).OfType<ScrollableMenuItem>().Select(x => x.TextBlock.Text));
                Assert.Equal(new[] { true, false, false, false }, All(view).OfType<ScrollableMenuItem>().Select(x => x.IsEnabled));

                // Tapping a greyed row raises no Ability event. Tapping an enabled row raises one
                // carrying that row's action.
                Click(Row(view, "Leap").Button);
                Assert.Null(chosen);
                Click(Row(view, "Throw Axe").Button);
                Assert.IsType<ThrowAxeAction>(chosen);
            });
        }

        [Fact]
        public void Leap_TwoTilesAway_MovesTheHeroCostsRageAndCoolsDownForItsTurns()
        {
            _game.Run(() =>
            {
                var ragnar = Board();
                var leap = ragnar.Actions.OfType<LeapAction>().Single();

                // The target is two tiles from the hero's start; a non-null result means the leap
                // was done.
                Assert.NotNull(leap.Perform(ragnar.MapModel.GetTile(0, 2)));

                Assert.Equal(ragnar.MapModel.GetTile(0, 2), ragnar.StandOnTile);
                // Rage falls from 100 to 100 − 20 = 80. Cooldown 2 needs two UpdateState calls:
                // Leap is still disabled after the first and enabled after the second.
                Assert.Equal(80, ragnar.Rage);
                Assert.Equal(2, leap.CoolDownRemains);
                leap.UpdateState();
                Assert.False(leap.IsEnabled);
                leap.UpdateState();
                Assert.True(leap.IsEnabled);
            });
        }

        [Fact]
        public void Refusals_NoTargetLivesOrRoom_CostAndUseNothing()
        {
            _game.Run(() =>
            {
                var ragnar = Board();
                var map = ragnar.MapModel;
                var frenzy = ragnar.Actions.OfType<FrenzyAction>().Single();

                // No monster stands next to the hero.
                Assert.Null(frenzy.Perform(map.GetTile(0, 0)));
                // Lives 3, rage 100 and no cooldown show that the refused frenzy spent nothing.
                Assert.Equal(new[] { 3, 100, 0 }, new[] { ragnar.Lives, ragnar.Rage, frenzy.CoolDownRemains });

                bool advance;
                var inventory = Game.GameState.Inventory;
                // With lives at 3, the healing potion is refused: the call returns null, no turn
                // is spent and the potion stays.
                inventory.Add(ItemType.HealingPotion);
                Assert.Null(inventory.UseItem(inventory.Items[0], out advance));
                Assert.False(advance);
                Assert.Single(inventory.Items);
                // The orb of rage cannot be used at all.
                Assert.False(ItemType.OrbOfRage.IsUseable());

                // The potion, bomb and dagger fill the three slots, so the spear is refused and
                // the error message is set.
                inventory.Add(ItemType.Bomb);
                inventory.Add(ItemType.Dagger);
                Assert.False(inventory.Add(ItemType.Spear));
                Assert.Equal("Inventory is full", inventory.ErrorMessage);
                // A spear lies on the next tile. Walking onto it with a full inventory leaves it
                // on the map and keeps the item count at 3.
                var spear = new ItemObjectModel(map) { ItemType = ItemType.Spear, StandOnTile = map.GetTile(0, 1) };
                map.Objects.Add(spear);
                map.PlayerMoved(ragnar, spear.StandOnTile);
                Assert.Contains(spear, map.Objects);
                Assert.Equal(3, inventory.Items.Count);
            });
        }

        /// <summary>
        /// Ragnar at 2 of 3 lives and 50 of 100 rage uses one item: the action it hands back, whether
        /// the turn is spent, whether it left the inventory, and lives/rage/state/extra turns after.
        /// </summary>
        [Theory]
        [InlineData(ItemType.HealingPotion, typeof(SelfHealAction), true, false, "3 50 Normal 0")]
        [InlineData(ItemType.RuneOfRage, null, true, true, "2 100 Normal 0")]
        [InlineData(ItemType.RuneOfInstantRage, null, false, true, "2 100 Normal 0")]
        [InlineData(ItemType.RuneOfDefence, null, true, true, "2 50 Stone 0")]
        [InlineData(ItemType.RuneOfHaste, null, false, true, "2 50 Normal 1")]
        [InlineData(ItemType.Dagger, typeof(ThrowDaggerAction), true, false, "2 50 Normal 0")]
        [InlineData(ItemType.RuneOfTeleport, typeof(TeleportAction), true, false, "2 50 Normal 0")]
        public void UseItem_EachKindsEffect(object type, Type actionType, bool spendsTurn, bool usedUp, string after)
        {
            _game.Run(() =>
            {
                var ragnar = Board();
                ragnar.Lives = 2;
                ragnar.Rage = 50;
                var inventory = Game.GameState.Inventory;
                // The item kind arrives as object from the inline data and is cast back to
                // ItemType for Add.
                inventory.Add((ItemType)type);
                bool advance;

                var action = inventory.UseItem(inventory.Items[0], out advance);

                Assert.Equal(actionType, action == null ? null : action.GetType());
                Assert.Equal(spendsTurn, advance);
                Assert.Equal(usedUp, inventory.Items.Count == 0);
                // The result is joined as lives, rage, state and extra turns. For example, the
                // healing potion gives 2 + 1 = 3 lives, the rage rune takes rage from 50 to 100,
                // and the haste rune gives one extra turn without spending the turn.
                Assert.Equal(after, string.Join(" ", ragnar.Lives, ragnar.Rage, ragnar.State, ragnar.MapModel.PlayerAdditionalTurns));
            });
        }

        [Fact]
        public void RuneOfFire_BurnsEachOfTheFourTilesOfItsLineOnce()
        {
            _game.Run(() =>
            {
                var ragnar = Board(-1, 1);
                var map = ragnar.MapModel;
                // Along this line the four tiles are (0,0) to (3,-3).
                var rolan = Hero(map, 0, 0, PlayerCharacterType.Rolan);
                var lives = rolan.Lives;
                var skeleton = Monster(map.GetTile(3, -3), MonsterType.Melee);
                var inventory = Game.GameState.Inventory;
                inventory.Add(ItemType.RuneOfFire);
                bool advance;

                var fire = inventory.UseItem(inventory.Items[0], out advance);

                // The rune is aimed at the far tile. Rolan, a hero standing on the first tile,
                // loses one life and the skeleton on the last tile is left at 0, so heroes in the
                // line are hit too.
                Assert.NotNull(fire.Perform(map.GetTile(3, -3)));
                Assert.Equal(new[] { lives - 1, 0 }, new[] { rolan.Lives, skeleton.Lives });
            });
        }

        [Fact]
        public void InventoryMenu_RowsThenEmptyAndLockedSlots_DropAsksFirst()
        {
            _game.Run(() =>
            {
                Board();
                var inventory = Game.GameState.Inventory;
                inventory.Add(ItemType.HealingPotion);
                Item used = null;
                var view = new InventoryView(inventory, 0, 0);
                view.ItemUsed += (s, e) => used = e.Item;

                // There is one row per slot: the potion, two empty slots and two locked ones. Null
                // texts are dropped.
                Assert.Equal(new[] { "Healing Potion", "EMPTY", "EMPTY", "LOCKED", "LOCKED" }, Texts(view).Where(x => x != null));
                // Tapping the row raises ItemUsed with that same item.
                Click(Row(view, "Healing Potion").Button);
                Assert.Same(inventory.Items[0], used);

                // The remove button only asks. The item stays until YES is pressed, and then it
                // leaves both the inventory and the view.
                Click(Row(view, "Healing Potion").RemoveButton);
                Assert.Single(inventory.Items);
                var ask = Game.ScreenManager.ActiveScreen.Children.OfType<PopupYesNo>().Single();
                Assert.Contains("Throw away Healing Potion?", Texts(ask));
                Click(ButtonOf("YES", ask));
                Assert.Empty(inventory.Items);
                Assert.DoesNotContain("Healing Potion", Texts(view));
            });
        }

        /// <summary>
        /// Two heroes' panels are built before either shows; each choice acts on its own hero.
        /// </summary>
        [Fact]
        public void PrayerChoices_ActOnThePanelsHero()
        {
            _game.Run(() =>
            {
                var ragnar = Board();
                var rolan = new PlayerCharacterModel(ragnar.MapModel, PlayerCharacterType.Rolan);
                // Both panels exist before any click, and only Ragnar's panel has a Done handler.
                var panel = new CharacterLevelUp(ragnar.PlayerCharInfo);
                var rolanPanel = new CharacterLevelUp(rolan.PlayerCharInfo);
                var done = 0;
                panel.Done += (s, e) => done++;

                Assert.Equal(new[] { "NEW: Throw Shield", "UPGRADE Throw Axe", "UPGRADE Leap", "UPGRADE Shield Push", "INCREASE LIVES", "RESTORE LIVES", "INCREASE RAGE", "EXPAND INVENTORY", "NO, THANKS" },
                    panel.Items.Select(x => x.TextBlock.Text));

                // The test expects RESTORE LIVES to raise no Done here.
                Click(Row(panel, "RESTORE LIVES").Button);
                Assert.Equal(0, done);
                Click(Row(panel, "INCREASE LIVES").Button);
                Click(Row(panel, "INCREASE RAGE").Button);
                Click(Row(panel, "EXPAND INVENTORY").Button);
                Click(Row(panel, "NEW: Throw Shield").Button);
                Click(Row(panel, "UPGRADE Leap").Button);
                Click(Row(rolanPanel, "UPGRADE Shield Bash").Button);
                Click(Row(panel, "NO, THANKS").Button);

                // Ragnar's panel raises six Done events: five choices plus NO, THANKS. The Rolan
                // click goes to his own panel and acts on his own hero.
                Assert.Equal(6, done);
                // Ragnar's lives and max lives go from 3 to 4, his rage to 125, and the inventory
                // capacity from 3 to 4. Rolan shows 6 of 6 lives.
                Assert.Equal(new[] { 4, 4, 125, 125, 6, 6 }, new[] { ragnar.Lives, ragnar.PlayerCharInfo.MaxLives, ragnar.Rage, ragnar.PlayerCharInfo.MaxRage, rolan.Lives, rolan.PlayerCharInfo.MaxLives });
                Assert.Equal(4, Game.GameState.Inventory.Capacity);
                Assert.True(ragnar.Actions.OfType<ThrowShieldAction>().Single().IsActive);
                // The new ability is active on the hero and is also stored as "True" under
                // isActive in his info.
                Assert.Equal("True", ragnar.PlayerCharInfo.Actions.Single(x => x.ActionType == typeof(ThrowShieldAction)).Values["isActive"]);
                // Upgrade Leap gives a leap distance of 3, Upgrade Shield Bash sets Rolan's rage
                // cost to 30, and NO, THANKS marks the prayer as declined.
                Assert.Equal(3, ragnar.Actions.OfType<LeapAction>().Single().LeapDistance);
                Assert.Equal(30, rolan.Actions.OfType<ShieldBashAction>().Single().RageCost);
                Assert.True(ragnar.MapModel.DeclinedPrayer);
            });
        }

        /// <summary>
        /// Score = (10*Level + Kills + RoundBonus) * (1 + 0.03 per declined prayer): 102 * 1.06 = 108,
        /// over the personal best score but under its level and under the world's best.
        /// </summary>
        [Fact]
        public void Death_ShowsTheScore_TheEnteredNameBecomesTheLocalTopRecord()
        {
            var done = false;
            _game.Run(() =>
            {
                var ragnar = Board();
                ragnar.Lives = 0;
                var stats = Game.GameState.GameStatistics;
                stats.Level = 5;
                stats.Kills = 40;
                stats.RoundBonus = 12;
                stats.PrayerDeclines = 2;
                // The personal best of 100 is under 108, so it is beaten. The top level of 9 is
                // over 5, so that record stays. The world lists, at 500 and at level 12, rule out
                // a global record.
                Game.Persistent.TopScoreInfo = new ScoreInfo { Score = 100, Level = 4 };
                Game.Persistent.TopLevelScoreInfo = new ScoreInfo { Score = 90, Level = 9 };
                Game.Persistent.HighscoresByScores = new[] { new ScoreInfo { Score = 500 } };
                Game.Persistent.HighscoresByLevel = new[] { new ScoreInfo { Level = 12 } };
                DeathPopup.Show(() => done = true);
            });
            _game.Frames(60);

            var popup = _game.Run(() => Game.ScreenManager.Children.OfType<DeathPopup>().Single());
            var texts = _game.Run(() => Texts(popup));
            // The base score is 10*5 + 40 + 12 = 102. Two declines give x1.06, and 102 * 1.06 =
            // 108.12, which is shown as 108.
            Assert.Equal(new[] { "Ragnar has fallen", "DEFEAT", "Level", "5", "Base score", "102", "Prayer bonus", "x1.06", "Total score", "108", "New personal record!", "" },
                texts.Take(12));
            Assert.DoesNotContain("New global record!", texts);

            _game.Run(() =>
            {
                var name = All(popup).OfType<TextEdit>().Single();
                // A tap inside the name field starts editing. A tap at (2,2), outside the field,
                // ends editing, and the next tap there closes the popup and calls its callback.
                Gesture(GestureType.Tap, name.GlobalX + 5, name.GlobalY + 5, popup);
                Assert.True(name.IsInEdit);
                name.Text = "Olaf";
                Gesture(GestureType.Tap, 2, 2, popup);
                Assert.False(name.IsInEdit);
                Gesture(GestureType.Tap, 2, 2, popup);
            });

            Assert.True(done);
            // The top score is now named Olaf with 108 at level 5, the player name is saved as
            // Olaf, and the level record is left at 9.
            Assert.Equal(new object[] { "Olaf", 108, 5, "Olaf", 9 }, _game.Run(() => new object[]
            {
                Game.Persistent.TopScoreInfo.Name, Game.Persistent.TopScoreInfo.Score, Game.Persistent.TopScoreInfo.Level,
                Game.Persistent.Name, Game.Persistent.TopLevelScoreInfo.Level
            }));
        }
    
        /// <summary>
        /// A new game on the first run asks for the tutorial; yes starts it. Its tap stages move on
        /// with a tap; the others wait for the button they teach (abilities at 7, inventory at 20).
        /// </summary>
        [Fact]
        public void Tutorial_StartsFromTheFirstRunPrompt_StagesMoveOnByTapOrByTheTaughtButton()
        {
            Func<int> stage = () => _game.Run(() => Game.GameState.MapModel.TutorialStage);
            var sp = _game.Run(() => Game.ScreenPoint);
            var width = _game.Run(() => Game.ScaledDisplayWidth);
            // This is 28 screen points above the bottom edge, the height of the taps on the bottom
            // row below.
            var bottom = _game.Run(() => Game.ScaledDisplayHeight) - 28 * sp;
            _game.Run(() =>
            {
                // First run is set and IntroOnce is cleared so that New Game asks about the
                // tutorial.
                Game.Persistent.FirstRun = true;
                Game.IntroOnce = false;
                Game.ScreenManager.ActivateMainMenuScreen();
                Click(ButtonOf(LocalResources.MainMenu_NewGame));
            });
            _game.Frames(2);
            _game.Run(() =>
            {
                var ask = Game.ScreenManager.ActiveScreen.Children.OfType<PopupYesNo>().Single();
                Assert.Contains(LocalResources.MainMenu_FirstRunPrompt, Texts(ask));
                var no = ButtonOf("NO", ask);
                // The right edge of NO, its X plus its scaled width, sits at 85% of the screen
                // width, checked to two decimals.
                Assert.Equal(width * 0.85f, no.X + no.Width * no.Scale, 2);
                Click(ButtonOf("YES", ask));
            });
            Assert.Equal(1, stage());
            // The first tutorial text is read only after these frames.
            _game.Frames(90);
            Assert.Contains("Tutorial 1", _game.Run(() => Texts(Game.ScreenManager.ActiveScreen)));
            // A tap in the middle of the screen moves the first tap stage from 1 to 2.
            _game.Run(() => TapAt(width / 2, 200));
            Assert.Equal(2, stage());

            // The test jumps to stage 7, which waits for its button. A mid-screen tap leaves it at
            // 7, while a tap at the bottom centre opens the abilities view and moves it to 8.
            _game.Run(() => Game.GameState.MapModel.Tutorial(7));
            _game.Frames(30);
            _game.Run(() => TapAt(width / 2, 200));
            Assert.Equal(7, stage());
            _game.Run(() => TapAt(width / 2, bottom));
            Assert.Equal(8, stage());
            Assert.Single(_game.Run(() => All(Game.ScreenManager.ActiveScreen).OfType<AbilitiesView>().ToArray()));

            _game.Run(() =>
            {
                // The stages are set to 18 and then 20. Stage 20 moves to 21 only on the tap at
                // the bottom left, at x = 28 points.
                Game.GameState.MapModel.Tutorial(18);
                Game.GameState.MapModel.Tutorial(20);
            });
            _game.Frames(2);
            _game.Run(() => TapAt(28 * sp, bottom));
            Assert.Equal(21, stage());
            Assert.Contains("Tutorial 21", _game.Run(() => Texts(Game.ScreenManager.ActiveScreen)));
        }
    }
}
