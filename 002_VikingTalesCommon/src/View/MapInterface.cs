/*
 * Builds the map's on-screen overlay: a level caption, a character info panel, inventory,
 * abilities and settings buttons along the bottom, a fast-travel button, and edge arrows that
 * point at characters outside the screen. The constructor wires button clicks and the back press
 * to toggle methods that create a menu view, insert it just before the inventory button among the
 * children, and clear the field again when it closes. Update runs every frame and re-derives which
 * buttons are enabled from the open-menu fields, the armed action and the tutorial stage. It also
 * refreshes the arrows and rebuilds the info panel when the active character changes. Picking an
 * ability or item either arms a targeted action on MapModel or performs it at once and hands the
 * result to MapView.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Common;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Controls;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;
using VikingTales.Common.Model;
using VikingTales.Common.Model.Actions;
using VikingTales.Common.Model.Actions.ItemAction;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;
using VikingTales.Common.View.Characters;
using VikingTales.Common.View.Menus;

namespace VikingTales.Common.View
{
    partial class MapInterface: DisplayObjectContainer
    {
        public MapModel MapModel { get; set; }
        /// <summary>
        /// Must be set before the first Update, because _UpdateArrows reads MapView.Characters
        /// every frame and the click handlers call into it.
        /// </summary>
        public MapView MapView { get; set; }
        private float ScreenPoint
        {
            get { return Game1.ScreenPoint; }
        }

        /// <summary>
        /// Gap, in unscaled units, that keeps the right and bottom arrows off the screen edge.
        /// </summary>
        private const int Margin = 10;

        private TextBlock _levelTextblock;
        /// <summary>
        /// Written only in the else-if branch of Update, so it keeps the previous player while an
        /// AI character is shown. All three buttons need it non-null, and _CreateAndShowAbilities
        /// reads its actions.
        /// </summary>
        private PlayerCharacterModel _playerChar;
        private PlayerCharacterModel _tempPlayerChar;
        /// <summary>
        /// Compared first in Update, so a change of AI character rebuilds the enemy panel and skips
        /// the player refresh for that frame.
        /// </summary>
        private AICharacterModel _aiChar;

        /// <summary>
        /// Open menu views; null means closed. Button enabling and IsMenuOpen depend on these
        /// fields being reset to null whenever a view is removed.
        /// </summary>
        private InventoryView _inventory;
        private SettingsView _settings;
        private AbilitiesView _abilities;

        public Button NextLevelButton { get; private set; }
        /// <summary>
        /// One arrow sprite per character view and screen edge. _UpdateArrows hides an arrow by
        /// setting its entry to null and keeps the key, while ClearArrows removes the key.
        /// </summary>
        private readonly DictionaryNull<CharacterView, SpriteDisplayObject> _arrowsLeft = new DictionaryNull<CharacterView, SpriteDisplayObject>();
        private readonly DictionaryNull<CharacterView, SpriteDisplayObject> _arrowsTop = new DictionaryNull<CharacterView, SpriteDisplayObject>();
        private readonly DictionaryNull<CharacterView, SpriteDisplayObject> _arrowsRight = new DictionaryNull<CharacterView, SpriteDisplayObject>();
        private readonly DictionaryNull<CharacterView, SpriteDisplayObject> _arrowsBottom = new DictionaryNull<CharacterView, SpriteDisplayObject>();

        private readonly Button _buttonAbilities;
        private readonly Button _buttonSettings;
        private readonly Button _buttonInventory;

        /// <summary>
        /// Rebuilt whenever the shown character changes. Its height becomes the top margin passed
        /// to every menu view.
        /// </summary>
        private readonly DisplayObjectContainer _infoPanel = new DisplayObjectContainer();

        /// <summary>
        /// Both margins stay zero until the player branch of Update first runs, so a menu opened
        /// before then gets no margins.
        /// </summary>
        private float _menuTopMargin;
        private float _menuBottomMargin;

        public MapInterface(MapModel mapModel)
        {
            MapModel = mapModel;

            _levelTextblock = new TextBlock(300)
                {
                    TextHAlignment = TextHAlignment.Right,
                    TextColor = Color.White,
                    Font = Game1.BitFont,
                    FontSize = 16 * ScreenPoint
                };
            // This position is temporary; the player branch of Update right-aligns the caption 8
            // points from the right edge and 3 points from the top.
            AddChild(_levelTextblock, 240, 10);


            AddChild(_infoPanel);

            // The inventory button's place among the children is the insertion point for every
            // menu view, so menus sit just before it in the child list.
            _buttonInventory = new Button("interface/inventory_button_enabled", "interface/inventory_button_disabled") { Scale = ScreenPoint, Priority = 1 };
            _buttonInventory.Click += (s, e) => _ClickInventory();
            AddChild(_buttonInventory, 8 * ScreenPoint, Game1.ScaledDisplayHeight - 48 * ScreenPoint);

            _buttonAbilities = new Button("interface/abilities_button_enabled", "interface/abilities_button_disabled") { Scale = ScreenPoint, Priority = 1 };
            _buttonAbilities.Click += (s, e) => _ClickAbilities();
            AddChild(_buttonAbilities, (Game1.ScaledDisplayWidth - _buttonAbilities.ActualWidth)/2, Game1.ScaledDisplayHeight - 48 * ScreenPoint);

            // Starts disabled, but Update recomputes its enabled state on the first frame.
            _buttonSettings = new Button("interface/settings_button_enabled", "interface/settings_button_disabled") { Scale = ScreenPoint, IsButtonEnabled = false, Priority = 1 };
            AddChild(_buttonSettings, Game1.ScaledDisplayWidth - _buttonSettings.ActualWidth - 8 * ScreenPoint, Game1.ScaledDisplayHeight - 48 * ScreenPoint);
            _buttonSettings.Click += (s, e) => _ClickSettings();

            // Each check runs on its own, so one back press can close several menus and also clear
            // the armed action. e.Cancel is set whenever anything was closed or cleared.
            Game1.AndroidPressBack += (s, e) =>
                {
                    if (_inventory != null)
                    {
                        _ClickInventory();
                        e.Cancel = true;
                    }
                    if (_abilities != null)
                    {
                        _ClickAbilities();
                        e.Cancel = true;
                    }
                    if (_settings != null)
                    {
                        _ClickSettings();
                        e.Cancel = true;
                    }
                    if (MapModel.ActiveAction != null)
                    {
                        MapModel.ActiveAction = null;
                        e.Cancel = true;
                    }
                };

            NextLevelButton = new Button("interface/fast_travel", null, null) {Scale = Game1.ScreenPoint};
            AddChild(NextLevelButton, 7 * Game1.ScreenPoint, 62 * Game1.ScreenPoint);
            NextLevelButton.Click += (s, e) =>
                {
                    // Fast travel is refused while enemies remain, while the game is locked, or
                    // once victory is already set, so repeated clicks do nothing.
                    if (MapModel.AICharacters.Count() > 0 || Game1.IsLocked || MapModel.State == MapState.Victory)
                        return;

                    MapModel.State = MapState.Victory;
                    MapView.UpdateState();
                };
        }

        /// <summary>
        /// If an action is armed, the click only cancels that action and returns before battle
        /// assist is reset. Otherwise the click toggles the inventory view.
        /// </summary>
        private void _ClickInventory()
        {
            if (MapModel.ActiveAction != null)
            {
                MapModel.ActiveAction = null;
                return;
            }

            if (_inventory == null)
            {
                _CreateAndShowInventory();

                // _CreateAndShowInventory has to run first, because this block sets a property on
                // the _inventory it assigns.
                if (MapModel.TutorialStage == (int)TutorialStage.Inventory_Show)
                {
                    TutorialPopup.ClosePopup();
                    _inventory.PreventScrolling = true;
                    MapModel.Tutorial((int)TutorialStage.Inventory_UseItem, false);
                }
            }
            else
            {
                RemoveChild(_inventory, true);
                _inventory = null;
            }

            MapModel.BattleAssist.Set(false);
        }

        private void _ClickAbilities()
        {
            // Opening is refused while an action is armed; that press clears the action instead,
            // so a second press is needed to open the panel.
            if (_abilities == null)
            {
                if (MapModel.ActiveAction == null)
                {
                    // Tutorial stage T3_4 only opens the abilities panel while a player character
                    // is active.
                    if (MapModel.TutorialStage == (int)TutorialStages.T3_4 && !(MapModel.ActiveCharacter is PlayerCharacterModel))
                        return;

                    _abilities = _CreateAndShowAbilities();

                    // Stages T1_7 and T2_3 move the tutorial on by one and lock scrolling. Stages
                    // T3_3 and T3_4 only lock scrolling.
                    if (MapModel.TutorialStage == (int)TutorialStages.T1_7 || MapModel.TutorialStage == (int)TutorialStages.T2_3)
                    {
                        TutorialPopup.ClosePopup();
                        MapModel.Tutorial(MapModel.TutorialStage+1, false);
                        _abilities.PreventScrolling = true;
                    }

                    if (MapModel.TutorialStage == (int)TutorialStages.T3_3 || MapModel.TutorialStage == (int)TutorialStages.T3_4)
                    {
                        TutorialPopup.ClosePopup();
                        _abilities.PreventScrolling = true;
                    }
                }
                else
                {
                    MapModel.ActiveAction = null;
                }
            }
            else
            {
                RemoveChild(_abilities, true);
                _abilities = null;
            }
            // Battle assist is switched off after every path through this method, including the
            // early tutorial return.
            MapModel.BattleAssist.Set(false);
        }

        private void _ClickSettings()
        {
            if (_settings == null)
            {
                _settings = new SettingsView(_menuTopMargin, _menuBottomMargin);
                // Clears the field when the view closes itself, so the next click creates a new
                // view instead of removing one that is already gone.
                _settings.OnClosed += (ss, ee) =>
                    {
                        _settings = null;
                    };
                var index = Children.ToList().IndexOf(_buttonInventory);
                InsertChild(index, _settings);
            }
            else
            {
                RemoveChild(_settings, true);
                _settings = null;
            }
        }

        private AbilitiesView _CreateAndShowAbilities()
        {
            // Only the active character's actions with IsActive set are offered. _playerChar must
            // be non-null here, which Update guarantees by keeping the abilities button disabled
            // otherwise.
            var abilities = _playerChar.Actions.Where(x => x.IsActive).ToArray();

            var abilitiesView = new AbilitiesView(abilities, _menuTopMargin, _menuBottomMargin);
            abilitiesView.Ability += (s, e) =>
            {
                // In tutorial stages that wait for a specific ability, any other pick returns
                // early and leaves the panel open. In AbilityAmmo1_Show only ThrowAxeAction
                // passes, in Leap_Show and ColorSkin_Show only LeapAction, and in the two
                // ShieldPush stages only ShieldPushAction.
                if (MapModel.TutorialStage == (int) TutorialStage.AbilityAmmo1_Show)
                {
                    if (e.Action is ThrowAxeAction)
                    {
                        TutorialPopup.ClosePopup();
                        MapModel.Tutorial((int) TutorialStage.AbilityAmmo2_Description, false);
                    }
                    else
                        return;
                }

                if (MapModel.TutorialStage == (int) TutorialStage.Leap_Show)
                {
                    if (e.Action is LeapAction)
                    {
                        TutorialPopup.ClosePopup();
                        MapModel.Tutorial((int) TutorialStage.Leap_Description, false);
                    }
                    else
                        return;
                }

                if (MapModel.TutorialStage == (int) TutorialStage.ColorSkin_Show && !(e.Action is LeapAction))
                    return;

                if (MapModel.TutorialStage == (int) TutorialStage.ShieldPush_Show ||
                    MapModel.TutorialStage == (int) TutorialStage.ShieldPush_Description)
                {
                    if (!(e.Action is ShieldPushAction))
                        return;
                }

                var action = e.Action;
                // Picking the ability that is already armed disarms it. Any other targeted ability
                // replaces the armed one and turns off battle assist.
                if (action.IsTargetedAction)
                {
                    if (MapModel.ActiveAction == action)
                        MapModel.ActiveAction = null;
                    else
                    {
                        MapModel.ActiveAction = action;
                        MapModel.BattleAssist.Set(false);
                    }
                }
                else
                {
                    // An untargeted action runs at once against the first tile. Enumerable.First
                    // throws if Tiles is empty, so the map must have tiles.
                    var result = action.Perform(MapModel.Tiles.First());
                    MapView.OnMapUpdateResult(result);
                }

                // The panel closes after every pick that passes the tutorial checks.
                RemoveChild(_abilities, true);
                _abilities = null;
            };
            var index = Children.ToList().IndexOf(_buttonInventory);
            InsertChild(index, abilitiesView);
            return abilitiesView;
        }

        private void _CreateAndShowInventory()
        {
            _inventory = new InventoryView(Game1.GameState.Inventory, _menuTopMargin, _menuBottomMargin);
            var index = Children.ToList().IndexOf(_buttonInventory);
            InsertChild(index, _inventory);

            _inventory.ItemUsed += (s, e) =>
                {
                    // An unusable item shows a notification and leaves the inventory open.
                    if (!e.Item.Type.IsUseable())
                    {
                        Notification.Show("道具不可用");
                        return;
                    }

                    if (MapModel.TutorialStage == (int)TutorialStage.Inventory_UseItem)
                    {
                        // While the tutorial waits for an item use, only a healing potion is
                        // accepted; other items are ignored and the view stays open.
                        if (e.Item.Type != ItemType.HealingPotion)
                            return;
                        TutorialPopup.ClosePopup();
                    }

                    bool attemptToGetEquipment;
                    // The inventory is closed before the returned action runs. A null action with
                    // attemptToGetEquipment set refreshes the map state, and a null action without
                    // it does nothing further.
                    var action = Game1.GameState.Inventory.UseItem(e.Item, out attemptToGetEquipment);
                    RemoveChild(_inventory, true);
                    _inventory = null;

                    if (action == null)
                    {
                        if (attemptToGetEquipment)
                        {
                            MapView.UpdateState();
                        }
                    }
                    else
                    {
                        if (action.IsTargetedAction)
                        {
                            MapModel.ActiveAction = action;
                            MapModel.BattleAssist.Set(false);
                        }
                        else
                        {
                            var result = action.Perform(MapModel.Tiles.First());
                            MapView.OnMapUpdateResult(result);
                        }
                    }

                };
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Fast travel is offered only on a cleared, non-boss map outside the tutorial, with no
            // open portal and no pending reward. The click handler repeats part of this test.
            NextLevelButton.Visible = MapModel.AICharacters.Count() == 0 && !MapModel.IsBossLevel && MapModel.TutorialStage == (int)TutorialStage.Off && !MapModel.IsPortalOpened && !MapModel.RewardPending;

            var isItemActionActive = MapModel.ActiveAction is BaseItemAction;
            // The inventory button stays usable while an item action is armed, so pressing it
            // cancels that action through _ClickInventory. None of the three rules test a button's
            // own menu, so an open menu's button stays enabled and can close it.
            _buttonInventory.IsButtonEnabled = ((MapModel.ActiveAction == null || isItemActionActive) && _playerChar != null && _settings == null && _abilities == null);
            _buttonSettings.IsButtonEnabled = (MapModel.ActiveAction == null && _inventory == null && _playerChar != null && _abilities == null);
            _buttonAbilities.IsButtonEnabled = (!isItemActionActive && _inventory == null && _playerChar != null && _settings == null);

            // The int comparison treats every stage numerically above Off as tutorial. That
            // overrides the rules above, leaving settings disabled and the other two buttons
            // enabled only in the listed stages.
            if (MapModel.TutorialStage > (int) TutorialStage.Off)
            {
                _buttonInventory.IsButtonEnabled = MapModel.TutorialStage == (int)TutorialStage.Inventory_Show || MapModel.TutorialStage == (int)TutorialStage.Inventory_UseItem;
                _buttonSettings.IsButtonEnabled = false;
                _buttonAbilities.IsButtonEnabled = (MapModel.TutorialStage == (int)TutorialStages.T1_7 ||
                                                    MapModel.TutorialStage == (int)TutorialStages.T2_3 || MapModel.TutorialStage == (int)TutorialStages.T3_1 ||
                                                    MapModel.TutorialStage == (int)TutorialStages.T3_3 || MapModel.TutorialStage == (int)TutorialStages.T3_4);
            }

            _UpdateArrows();

            var playerChar = MapModel.ActiveCharacter as PlayerCharacterModel;
            var tempPlayerChar = MapModel.TempActiveCharacter as PlayerCharacterModel;
            var aiChar = MapModel.ActiveCharacter as AICharacterModel;

            if (aiChar != _aiChar)
            {
                _aiChar = aiChar;
                _UpdateAIPlayerInfo();
            }
            else if (playerChar != _playerChar || MapModel.InterfaceUpdatePending || _tempPlayerChar != MapModel.TempActiveCharacter)
            {
                // The caption is given a function rather than a fixed string, so the level number
                // and the defeated or active wording are re-read each time the text block
                // evaluates it.
                _levelTextblock.TextFunc = () => (" " + String.Format(LocalResources.Level_X_It_S_Enemies, MapModel.Level.ToString(), (MapModel.AICharacters.Count() == 0 ? LocalResources.Level_Defeated : LocalResources.Level_Active)));
                _levelTextblock.X = Game1.Instance.ScaledDisplayWidth - _levelTextblock.Width - 8 * ScreenPoint;
                _levelTextblock.Y = 3 * ScreenPoint;

                _playerChar = playerChar;
                _tempPlayerChar = tempPlayerChar;
                // A temporary active player character takes precedence over the real one.
                _UpdatePlayerInfo(tempPlayerChar ?? playerChar);
                // Read after _UpdatePlayerInfo so it reflects the panel as that call leaves it.
                // The bottom margin of 50 points clears the buttons placed 48 points above the
                // bottom edge.
                _menuTopMargin = _infoPanel.ActualHeight;
                _menuBottomMargin = ScreenPoint*50;
            }

        }

        private void _UpdateAIPlayerInfo()
        {
            // Clearing first drops whatever panel content the player branch built before.
            _infoPanel.Clear(true);
            var spriteMonster = new SpriteDisplayObject("interface/enemy_face") { Scale = ScreenPoint };
            _infoPanel.AddChild(spriteMonster, 7 * ScreenPoint, 6 * ScreenPoint);
            var textMonsters = new TextBlock(200)
            {
                Text = LocalResources.Interface_MONSTERS,
                TextColor = Color.White,
                Font = Game1.BitFont,
                FontSize = 16 * ScreenPoint,
                EnableCaching = false
            };
            _infoPanel.AddChild(textMonsters, spriteMonster.X + spriteMonster.ActualWidth / Game1.Scale + 7 * ScreenPoint, 3 * ScreenPoint);
        }

        private DisplayObjectContainer _CreateLifePanel(PlayerCharacterModel playerChar)
        {
            var pictureLifes = new DisplayObjectContainer();
            // Draws one heart per maximum life, full for indices below Lives, and stops at nine.
            // If MaxLives is 12 and Lives is 4, it draws 4 full and 5 empty hearts, then a plus
            // sign at i = 9 and breaks. If MaxLives is 9, it draws nine hearts and no plus.
            for (var i = 0; i < playerChar.PlayerCharInfo.MaxLives; i++)
            {
                if (i >= 9)
                {
                    var plus = new TextBlock(0)
                    {
                        TextColor = Color.White,
                        Text = "+",
                        FontSize = 22 * ScreenPoint,
                        TextVAlignment = TextVAlignment.Top
                    };
                    pictureLifes.AddChild(plus, pictureLifes.ActualWidth + 2 * ScreenPoint, -8 * ScreenPoint);
                    break;
                }
                var imagePath = i + 1 <= playerChar.PlayerCharInfo.Lives
                                    ? "interface/heart_full"
                                    : "interface/heart_empty";
                var heart = new SpriteDisplayObject(imagePath)
                {
                    Scale = ScreenPoint
                };
                // Each heart is placed at i times its width plus 2 points, so spacing depends on
                // the first heart's scaled width.
                pictureLifes.AddChild(heart, i * (heart.ActualWidth + 2*ScreenPoint), 0);
            }
            return pictureLifes;
        }

        private void _UpdateArrows()
        {
            // If any arrow belongs to a character view that MapView no longer lists, every arrow
            // in all four dictionaries is removed and nulled. Their keys remain, and the loop
            // below recreates arrows as needed.
            if (_arrowsLeft.Keys.Union(_arrowsBottom.Keys).Union(_arrowsTop.Keys).Union(_arrowsRight.Keys).Where(x => !MapView.Characters.Any(y => x == y)).Any())
            {
                foreach (var arrows in new[] { _arrowsBottom, _arrowsLeft, _arrowsRight, _arrowsTop })
                {
                    foreach (var charView in arrows.Keys.ToArray())
                    {
                        if (arrows[charView] != null)
                        {
                            RemoveChild(arrows[charView], true);
                        }

                        arrows[charView] = null;
                    }
                }
            }

            foreach (var charView in MapView.Characters.ToArray())
            {
                var globalX = charView.GlobalX;
                var globalY = charView.GlobalY;

                // The tests use the view's centre against the unscaled display size. A view 60
                // wide at GlobalX -40 has its centre at -10 and counts as off the left edge; at
                // GlobalX -20 its centre is at 10 and it does not.
                var leftOut = globalX + charView.ActualWidth/2 < 0;
                var rightOut = globalX + charView.ActualWidth/2 > Game1.Instance.DisplayWidth;
                var topOut = globalY + charView.ActualHeight/2 < 0;
                var bottomOut = globalY + charView.ActualHeight/2 > Game1.Instance.DisplayHeight;

                // Creates an arrow the first time its edge test passes and repositions it every
                // frame while it does. It removes the arrow and nulls its entry once the character
                // is back in view. A character past a corner gets two arrows.
                Action<bool, DictionaryNull<CharacterView, SpriteDisplayObject>, string, Action<SpriteDisplayObject>> modArrows =
                    delegate(bool isOut, DictionaryNull<CharacterView, SpriteDisplayObject> dict, string arrowName, Action<SpriteDisplayObject> setPos)
                        {
                            var arrow = dict[charView];
                            if (isOut)
                            {
                                if (arrow == null)
                                {
                                    arrow = new SpriteDisplayObject(arrowName);
                                    dict[charView] = arrow;
                                    arrow.Scale = 3;
                                    arrow.Priority = 4;
                                    AddChild(arrow);
                                }

                                setPos(arrow);
                            }
                            else
                            {
                                if (arrow != null)
                                {
                                    RemoveChild(arrow, true);
                                    dict[charView] = null;
                                }
                            }

                        };

                // Player characters get green arrows and every other character red ones.
                var isPlayerChar = charView.CharacterModel is PlayerCharacterModel;
                modArrows(leftOut, _arrowsLeft, isPlayerChar? "objects/arrows/arrow_green_left": "objects/arrows/arrow_red_left", arrow =>
                {
                    arrow.X = 0;
                    // Positions divide global coordinates by GlobalScale to turn them into this
                    // container's units. The clamp at 0 keeps a left or right arrow on screen when
                    // the character is also above the top.
                    arrow.Y = Math.Max(0, globalY / GlobalScale + charView.ActualHeight / 2);
                });

                modArrows(rightOut, _arrowsRight, isPlayerChar ? "objects/arrows/arrow_green_right" : "objects/arrows/arrow_red_right", arrow =>
                {
                    arrow.X = Game1.Instance.DisplayWidth / GlobalScale - arrow.Width - Margin;
                    arrow.Y = Math.Max(0, globalY / GlobalScale + charView.ActualHeight / 2);
                });

                modArrows(topOut, _arrowsTop, isPlayerChar ? "objects/arrows/arrow_green_up" : "objects/arrows/arrow_red_up", arrow =>
                {
                    arrow.X = globalX / GlobalScale + charView.ActualWidth / 2;
                    // Top arrows sit one arrow height below the top edge rather than at 0.
                    arrow.Y = arrow.Height;
                });

                modArrows(bottomOut, _arrowsBottom, isPlayerChar ? "objects/arrows/arrow_green_down" : "objects/arrows/arrow_red_down", arrow =>
                {
                    arrow.X = globalX / GlobalScale + charView.ActualWidth / 2;
                    arrow.Y = Game1.Instance.DisplayHeight / GlobalScale - arrow.Height - Margin;
                });

            }
        }

        public void ClearArrows()
        {
            // Hides fast travel as well. Only keys that hold a sprite are removed, so nulled
            // entries stay in the dictionaries.
            NextLevelButton.Visible = false;
            foreach (var arrows in new[] { _arrowsBottom, _arrowsLeft, _arrowsRight, _arrowsTop })
            {
                foreach (var charView in arrows.Keys.ToArray())
                {
                    if (arrows[charView] != null)
                    {
                        RemoveChild(arrows[charView], true);
                        arrows.Remove(charView);
                    }
                }
            }
        }

        public override void OnGameEvent(GameEvent gameEvent)
        {
            base.OnGameEvent(gameEvent);

            // After the delay, MapView shows the boss popup, and its callback runs the reward and
            // speech steps below.
            if (gameEvent.EventType == GameEventType.EnemiesDefeated)
            {
                Timer.Start(500, () => MapView.ShowBossDeadPopup(()=>
                    {
                        // The cleared board brings the prayer for a reward, once per level.
                        if (MapModel.RewardPending)
                        {
                            AddChild(new LevelupPopup());
                        }
                        // A speech bubble is queued only if a boss character is still in the
                        // model's character list.
                        var boss = MapModel.Characters.FirstOrDefault(x => x is AICharacterModel && ((AICharacterModel)x).CharacterType == CharacterType.AIBossCharacter);
                        if (boss != null)
                        {

                            Random rand = new Random();
                        // Next(0, 100) yields 0 to 99. The values 80 to 99, 60 to 79, 40 to 59 and
                        // 20 to 39 each pick one line (20 in 100 each), 2 to 19 picks the last (18
                        // in 100), and 0 or 1 queues nothing.
                        int roll = rand.Next(0, 100);
                        if(roll>=80)
                        {
                            MapView.PerformQueueAction(() => new SpeechBubble("如果你不获得 \"一个通行证\", 找到一个方法来打开这扇门, 他会让你通过你的, 如果我的预感是正确的。"), null);

                        }else if(roll>=60)
                        {
                             MapView.PerformQueueAction(() => new SpeechBubble("我真的感觉到难满足这个生物的血液渴望...该死！"), null);
                            
                        }else if(roll>=40)
                        {
                             MapView.PerformQueueAction(() => new SpeechBubble("太好了,图标签上的\" M \"！ 我是获得邪恶的权力。 有多少成本"), null);
                         
                        }else if(roll>=20)
                        {
                             MapView.PerformQueueAction(() => new SpeechBubble("这是一整套新的技能！谢谢朋友"), null);
                        }else if(roll>1)
                        {
                           
                             MapView.PerformQueueAction(() => new SpeechBubble("像海尔，但是更多。 神如我啊。。。 有多少成本"), null);
                        }
                        
                        }

                    }
                ), true);
            }
        }
        public void ShowVictoryPopup(Action action)
        {
            // Starts fully transparent at priority 20 and is tweened to opaque, so the map fades
            // to black before the popup appears.
            var rect = new RectangleShape(Game1.ScaledDisplayWidth, Game1.ScaledDisplayHeight, Color.Black) { IsFilled = true, Priority = 20, Alpha = 0f};
            AddChild(rect);
            TweenFloat(0, 1, 500, c => rect.Alpha = c, () =>
                {
                    // Once the fade ends, the fade rectangle is removed and all sound stops before
                    // the short victory sound plays.
                    RemoveChild(rect, true);
                    Game1.SoundManager.StopAll();
                    Game1.SoundManager.PlaySound(Game1.SOUND_VICTORY_SHORT,false);
                    var cover = new RectangleShape(Game1.ScaledDisplayWidth, Game1.ScaledDisplayHeight, Color.Black) { IsFilled = true, Priority = 10 };
                    VictoryPopup popup = new VictoryPopup(_menuTopMargin);
                    // The cover goes onto the screen manager just before the popup closes, and it
                    // stays there while the caller's action runs, so the screen remains black
                    // until action returns.
                    popup.OnBeforeClosed += (s, e) => Game1.ScreenManager.AddChild(cover);
                    popup.OnClosed += (s, e) =>
                        {
                            action();
                            Game1.ScreenManager.RemoveChild(cover, true);
                        };
                    Game1.ScreenManager.ShowVictoryFlash();
                    AddChild(popup);
                }, null);
        }

        public bool IsMenuOpen
        {
            // True while any of the three menu views is open. This relies on every close path
            // resetting its field to null.
            get { return _settings != null || _inventory != null || _abilities != null; }
        }
    }
}
