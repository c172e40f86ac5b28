/*
 * Draws a map model as layered display objects and turns touch input and model events into
 * animations. Init builds a background layer of floor and wall tiles cached as one texture
 * (_tilesLayer), and above it a map layer of tile overlays, characters and objects (_mapLayer).
 * Player taps go to MapModel.PlayerMove, and OnMapUpdateResult sends each resulting event through
 * _OnMapEvent to an animation handler; each handler passes completion to _OnMapEventDone, which
 * either starts the event's children or fires its OnDone. For a normal result, OnDone is set to
 * UpdateState, which asks the model for its next step, so model steps and animations alternate
 * while Game1.IsLocked blocks input. Update runs every frame: it rebuilds changed tiles, refreshes
 * route highlights and recenters on a newly active player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using VikingTales.Common.Common;
using VikingTales.Common.Controls;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;
using VikingTales.Common.Model;
using VikingTales.Common.Model.AI;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;
using VikingTales.Common.Screens;
using VikingTales.Common.View.Characters;
using VikingTales.Common.View.Menus;
using VikingTales.Common.View.Objects;
using Microsoft.Xna.Framework.Input.Touch;

namespace VikingTales.Common.View
{
    internal partial class MapView : DisplayObjectContainer
    {
        #region Properties

        /// <summary>
        /// The model this view reads from. The view changes only a few of its members: IsSeen,
        /// TempActiveCharacter, ActiveAction, ChangedTiles and a character's SkipTurns.
        /// </summary>
        public MapModel MapModel { get; private set; }
        /// <summary>
        /// One view per character model. _GetView(CharacterModel) searches this list, so views
        /// created or removed during events must be added to or removed from it as well (see
        /// _CreateCharacter, _CharacterDeath, _RemoveCharacter).
        /// </summary>
        public List<CharacterView> Characters { get; private set; }
        /// <summary>
        /// Background tile views, one per tile model, used for hit testing and route highlighting.
        /// Update replaces the entry of any tile the model reports as changed, so
        /// _GetView(TileModel) keeps finding exactly one.
        /// </summary>
        public List<TileView> Tiles { get; private set; }

        public CharacterView ActiveCharacter
        {
            get
            {
                if (MapModel.ActiveCharacter != null)
                {
                    // Single throws when no view, or more than one view, wraps the model's active
                    // character.
                    return Characters.Single(x => x.CharacterModel == MapModel.ActiveCharacter);
                }
                return null;
            }
        }

        private bool _IsDone
        {
            // True once no player character view is left. Views leave the list only when a death
            // or removal event runs, so this turns true after the last player's death animation.
            // OnTouch ignores input from then on.
            get { return Characters.Count(x => x.CharacterModel is PlayerCharacterModel) == 0; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds the floor and wall background tiles and is drawn from a cached texture, so every
        /// change to it must be followed by ClearTexture to rebuild the cache.
        /// </summary>
        private readonly DisplayObjectContainer _tilesLayer = new DisplayObjectContainer();
        /// <summary>
        /// Holds the overlay tiles, characters, objects and battle-assist markers. Handlers set
        /// Priority on its children to values from -1 to 10 during animations and reset them
        /// afterwards.
        /// </summary>
        private readonly DisplayObjectContainer _mapLayer = new DisplayObjectContainer();
        /// <summary>
        /// Tiles shown as a route or as ability targets. Update copies membership into
        /// TileView.IsRoute every frame.
        /// </summary>
        private readonly List<TileModel> _routedTiles = new List<TileModel>();
        /// <summary>
        /// Tiles an AI character can attack, shown through TileView.IsAttackRoute.
        /// </summary>
        private readonly List<TileModel> _attackTiles = new List<TileModel>();
        /// <summary>
        /// Marker containers added by DrawBattleAssist; they are also children of _mapLayer, so
        /// they must be removed from it before this list is cleared.
        /// </summary>
        private readonly List<DisplayObjectContainer> _battleAssistTiles = new List<DisplayObjectContainer>();
        /// <summary>
        /// Lets the first DrawSpriteBatch call show the level-start popups and timers once per
        /// view.
        /// </summary>
        private bool _once = true;
        /// <summary>
        /// Tile of the last press. Pressing the same tile again clears the selection and the
        /// highlights.
        /// </summary>
        private TileView _selectedTile;
        /// <summary>
        /// True while _routedTiles holds ability targets, so that Update clears the highlights once
        /// ActiveAction goes back to null.
        /// </summary>
        private bool _actionHighlight;
        /// <summary>
        /// Set by Init and cleared by ShowBossDeadPopup, so the boss-dead popup shows at most once
        /// per Init.
        /// </summary>
        private bool _shouldShowBossDeadPopup;
        /// <summary>
        /// Active character seen at the last check in Update; a difference from the model triggers
        /// recentering and a frame refresh.
        /// </summary>
        private CharacterModel _activeChar;
        /// <summary>
        /// Temporary active character seen at the last check in Update; it is compared the same way
        /// as _activeChar.
        /// </summary>
        private CharacterModel _tempActiveChar;
        /// <summary>
        /// Last seen MapScreen.IsDragging, so characters are told about dragging only when the
        /// value changes.
        /// </summary>
        private bool _mapScreenDragging;
        
        #endregion
        
        #region Public

        /// <summary>
        /// Called by Update with the global center point of the newly active player view, which
        /// callers can use to scroll the map.
        /// </summary>
        public Action<Vector2> OnCenter;

        public MapView(MapModel mapModel)
        {
            MapModel = mapModel;

            // Init is shared with Reinit, which clears all layers and lists before calling it
            // again.
            Init();
        }

        /// <summary>
        /// Rebuilds every view from the current MapModel. The layers and lists are emptied first,
        /// because Init adds to them without clearing.
        /// </summary>
        public void Reinit()
        {
            _tilesLayer.Clear();
            _mapLayer.Clear();
            _routedTiles.Clear();
            _attackTiles.Clear();
            _battleAssistTiles.Clear();
            // Removes both layers from this container, so Init can add them again as fresh
            // children.
            Clear(false);
            Init();
        }

        public void Init()
        {
            // Input is unlocked here. A new map therefore starts accepting taps even if an earlier
            // event chain left the lock set.
            Game1.IsLocked = false;

            // CreateView chooses the view class for each character model.
            Characters = MapModel.Characters.Select(x => CharacterView.CreateView(x)).ToList();

            // Tiles background
            //
            Tiles = MapModel.Tiles.Select(x => new TileView(x)).ToList();
            // Three sets of tile views come from MapModel.Tiles: a background view for every tile
            // in _tilesLayer, a second background view for each wall tile, and an overlay view for
            // every tile in _mapLayer. Each one needs UpdatePosition to take its screen position.
            Tiles.ForEach(x => x.UpdatePosition());
            _tilesLayer.AddChilds(Tiles);

            // The tiles layer is added first, so it is child 0 of this container.
            // WidthWithoutHoles and HeightWithoutHoles depend on that when they skip the first
            // child.
            AddChild(_tilesLayer);

            // Walls background
            //
            var walls = MapModel.Tiles.Where(x => x.Type == TileType.Wall).ToArray();
            
            var wallsView = walls.Select(x => new TileView(x, true, true)).ToArray();
            wallsView.ForEach(x => x.UpdatePosition());
            _tilesLayer.AddChilds(wallsView);

            // ClearTexture drops any stale cache, so the next draw renders the newly added tiles
            // into the texture.
            _tilesLayer.CacheAsTexture = true;
            _tilesLayer.ClearTexture();
            
            // Tiles
            //
            var tilesView = MapModel.Tiles.Select(x => new TileView(x, false, false)).ToArray();
            tilesView.ForEach(x => x.UpdatePosition());
            // Overlay tiles keep SuspendUpdateDragging set. Characters have the flag switched by
            // Update whenever dragging starts or stops.
            tilesView.ForEach(x => x.SuspendUpdateDragging = true);
            _mapLayer.AddChilds(tilesView);

            // Priority 1 places the map layer above the tiles layer, whose priority is left unset.
            _mapLayer.Priority = 1;

            AddChild(_mapLayer);

            // Characters and map objects on top of walls
            //
            _mapLayer.AddChilds(Characters);
            // Object views are created by ObjectView.Create from each object model's type.
            _mapLayer.AddChilds(MapModel.Objects.Select(x => ObjectView.Create(x)));

            // Characters are MapObjectViews too, so this positions characters and objects
            // together.
            _mapLayer.Children.OfType<MapObjectView>().ForEach(x => x.UpdatePosition());

            // Every object except open and closed barrels gets priority -1 within the map layer.
            _mapLayer.Children.OfType<ObjectView>().Where(x => x.ObjectModel.ObjectType != ObjectType.BarrelClosed && x.ObjectModel.ObjectType != ObjectType.BarrelOpen).ForEach(x => x.Priority = -1);
           
            // Only views that implement IUpdateState refresh their state; other views are skipped.
            Characters.ForEach(x => x.IfContract<IUpdateState>(y => y.UpdateState()));
            // Sets the active and temporary-active frames before the first draw.
            _UpdateViewState();

            MapModel.IsSeen = true;

            // The music track is switched only when the wanted track is not already playing, so a
            // Reinit on the same kind of level keeps the music running.
            if (MapModel.IsBossLevel && 
                !Game1.SoundManager.IsPlaying(Game1.SOUND_GAME_BOSS))
            {
                Game1.SoundManager.StopAll();
                Game1.SoundManager.PlaySound(Game1.SOUND_GAME_BOSS, true);
            }
            if (!MapModel.IsBossLevel && !Game1.SoundManager.IsPlaying(Game1.SOUND_GAME))
            {
                Game1.SoundManager.StopAll();
                Game1.SoundManager.PlaySound(Game1.SOUND_GAME, true);
            }

            // Allows one boss-dead popup for this map (see ShowBossDeadPopup).
            _shouldShowBossDeadPopup = true;
        }

        /// <summary>
        /// Previews on press, without changing the model: the route from the active character to
        /// the pressed tile, or the attack range of an AI character on that tile. The move itself
        /// happens on the Tap gesture in OnGesture.
        /// </summary>
        public override void OnTouch(TouchGestureArgs args)
        {
            base.OnTouch(args);

            // Nothing is previewed while input is locked, while an ability is being aimed, once
            // all players are gone, or when another handler already consumed the touch.
            if (Game1.IsLocked || MapModel.ActiveAction != null || _IsDone || args.IsHandled)
            {
                return;
            }

            // FirstOrDefault takes the first tile in list order whose IsHit accepts the point.
            var selected = Tiles.FirstOrDefault(x => x.IsHit(args.Touch.Position));
            if (selected == null)
            {
                return;
            }
            {
                if (selected.TileModel == null)
                {
                    throw new Exception("selected.TileModel is null");
                }
            }
            // The tutorial can refuse a tile; such presses are ignored.
            if (MapModel.TutorialSkipPlayerMove(selected.TileModel))
            {
                return;
            }

            // Only the initial press builds a preview; moves and releases of the same touch do
            // nothing here.
            if (args.Touch.State == TouchLocationState.Pressed)
            {
                // ActiveCharacter is null when the model has none.
                var activeCharacter = ActiveCharacter;
                if (activeCharacter == null || activeCharacter.CharacterModel == null)
                {
                    return;
                }
                var standOnTile = activeCharacter.CharacterModel.StandOnTile;
                if (standOnTile == null)
                {
                    throw new Exception("ActiveCharacter.CharacterModel.StandOnTile is null");
                }
                // An adjacent tile becomes a one-tile route with no pathfinding.
                if (selected != null && MapModel.Distance(ActiveCharacter.CharacterModel.StandOnTile, selected.TileModel) == 1)
                {
                    _attackTiles.Clear();
                    _routedTiles.Clear();
                    _routedTiles.Add(selected.TileModel);
                }
                else if (selected != null && MapModel.AICharacters.Count() == 0)
                {
                    _attackTiles.Clear();
                    _routedTiles.Clear();

                    var ch = MapModel.ActiveCharacter;
                    var route = MapModel.GetRoute(ch.StandOnTile, selected.TileModel, t => ch.CanStepOnTile( t));
                    if (route != null)
                    {
                        _routedTiles.AddRange(route);
                    }
                }

                // A second press on the selected tile deselects it and clears both highlights.
                if (selected == null || (selected == _selectedTile && _selectedTile != null))
                {
                    _selectedTile = null;
                    _routedTiles.Clear();
                    _attackTiles.Clear();
                    return;
                }

                _selectedTile = selected;
                // SingleOrDefault throws if two character views stand on the same tile.
                var c = Characters.SingleOrDefault(x => x.CharacterModel.StandOnTile == selected.TileModel);
                if (c != null)
                {
                    var model = c.CharacterModel as AICharacterModel;
                    if (model != null)
                    {
                        _attackTiles.Clear();
                        // The attack range excludes holes and walls. Returning here keeps any
                        // route set above, so an adjacent AI character also shows as a one-tile
                        // route.
                        _attackTiles.AddRange(model.AI.GetAttackableTiles(MapModel)
                                                   .Where(x => x.Type != TileType.Hole && x.Type != TileType.Wall));
                        return;
                    }
                }
                
                // Every other tile gets a full route from the active character. A null route
                // leaves the highlight empty.
                var path = MapModel.GetRoute(ActiveCharacter.CharacterModel.StandOnTile, selected.TileModel, t => ActiveCharacter.CharacterModel.CanStepOnTile(t));
                _routedTiles.Clear();
                if (path != null)
                {
                    _routedTiles.AddRange(path);
                }
            }
        }

        /// <summary>
        /// Tap performs the player's move on the tapped tile; Hold shows a description of what is
        /// on the tile.
        /// </summary>
        public override void OnGesture(TouchGestureArgs args)
        {
            base.OnGesture(args);

            if (args.IsHandled)
            {
                return;
            }

            var gesture = args.Gesture;

            // Taping
            //
            if (gesture.GestureType == GestureType.Tap)
            {
                // Taps on the next-level button belong to that button.
                if (Game1.ScreenManager.MapScreen.Interface.NextLevelButton.IsHit(args.Gesture.Position))
                {
                    return;
                }

                if (Game1.IsLocked)
                {
                    return;
                }

                var tileView = Tiles.FirstOrDefault(x => x.IsHit(gesture.Position));
                if (tileView != null)
                {
                    // While AI characters remain and no ability is aimed, tapping any tile of the
                    // shown route moves only to the route's first tile. Example: with route [A, B,
                    // C], a tap on C acts on A, so in combat a character advances one tile per
                    // tap.
                    if (_routedTiles.Contains(tileView.TileModel) && 
                        MapModel.ActiveAction == null &&
                        MapModel.AICharacters.Count() > 0)
                    {
                        tileView = _GetView(_routedTiles[0]);
                    }
                }
                if (tileView != null)
                {
                    if (MapModel.TutorialSkipPlayerMove(tileView.TileModel))
                    {
                        return;
                    }
                }

                if (tileView != null)
                {
                    var player = tileView.TileModel.PlayerCharacter;
                    // Tapping another player character marks it as temporary active, which shows a
                    // red frame. Update clears the mark after 2000 ms.
                    if (player != null && player != MapModel.ActiveCharacter && player != MapModel.TempActiveCharacter && MapModel.ActiveAction == null)
                    {
                        MapModel.TempActiveCharacter = player;
                    }

                    // PlayerMove returns null when the tap changes nothing. Otherwise the
                    // highlights are cleared and the result is animated.
                    var mapUpdateResult = MapModel.PlayerMove(tileView.TileModel);
                    if (mapUpdateResult != null)
                    {
                        _attackTiles.Clear();
                        _routedTiles.Clear();
                        OnMapUpdateResult(mapUpdateResult);
                    }
                }
            }

            // Long Press
            //
            if (gesture.GestureType == GestureType.Hold)
            {
                _OnHold(gesture);
            }
        }

        /// <summary>
        /// Shows a description popup for the first match on the held tile, checked in this order:
        /// AI character, player character, item object, other object, and finally the tile itself.
        /// Each resource key is a prefix joined to the enum value's name, looked up in the game's
        /// current culture.
        /// </summary>
        private void _OnHold(Microsoft.Xna.Framework.Input.Touch.GestureSample gesture)
        {
            // Tile
            //
            var tileView = Tiles.FirstOrDefault(x => x.IsHit(gesture.Position));
            if (tileView == null)
            {
                return;
            }

            var tileModel = tileView.TileModel;
            if (tileModel == null)
            {
                return;
            }

            var mChar = tileModel.AICharacter;
            var pChar = tileModel.PlayerCharacter;
            var obj = tileModel.Object;

            if (mChar != null)
            {
                var mName = LocalResources.ResourceManager.GetString("MonsterName_" + mChar.MonsterType, Game1.Instance.CultureInfo);
                var mDesc = LocalResources.ResourceManager.GetString("MonsterDesc_" + mChar.MonsterType, Game1.Instance.CultureInfo);
                // The first animation name of the character's view serves as the popup image.
                DescriptionPopup.Show(mName, mDesc, _GetView(mChar).Animation.AnimNames[0],
                                      null, false);
                return;
            }
            if (pChar != null)
            {
                // Player resources use the bare type name as the key for the name and the type
                // name plus "_Desc" for the description.
                var playerName = LocalResources.ResourceManager.GetString("" + pChar.Type, Game1.Instance.CultureInfo);
                var playerDesc = LocalResources.ResourceManager.GetString("" + pChar.Type + "_Desc", Game1.Instance.CultureInfo);
                DescriptionPopup.Show(playerName, playerDesc, _GetView(pChar).Animation.AnimNames[0],
                                      null, false);
                return;
            }

            if (obj != null)
            {
                var itemObj = obj as ItemObjectModel;
                if (itemObj != null)
                {
                    var itemName = LocalResources.ResourceManager.GetString("ItemName_" + itemObj.ItemType, Game1.Instance.CultureInfo);
                    var itemDesc = LocalResources.ResourceManager.GetString("ItemDesc_" + itemObj.ItemType, Game1.Instance.CultureInfo);
                    // Item images come from the inventory's image names rather than from the map
                    // view.
                    DescriptionPopup.Show(itemName, itemDesc, InventoryView.GetImageName(itemObj.ItemType), 
                                          null, false);
                    return;
                }
                var objectName = LocalResources.ResourceManager.GetString("MapItemName_" + obj.ObjectType, Game1.Instance.CultureInfo);
                var objectDesc = LocalResources.ResourceManager.GetString("MapItemDesc_" + obj.ObjectType, Game1.Instance.CultureInfo);
                DescriptionPopup.Show(objectName, objectDesc, _GetView(obj).Animation.AnimNames[0],
                                      null, false);
                return;
            }

            var name = LocalResources.ResourceManager.GetString("TileName_" + tileModel.Type, Game1.Instance.CultureInfo);
            var desc = LocalResources.ResourceManager.GetString("TileDesc_" + tileModel.Type, Game1.Instance.CultureInfo);
            // Plain tiles show no image.
            DescriptionPopup.Show(name, desc, null, null, false);
        }

        /// <summary>
        /// Routes one event to its animation handler. Each handler hands completion to
        /// _OnMapEventDone, either directly or through a callback it gives to an animation, a timer
        /// or a popup, and that starts the event's children. Unknown event types throw
        /// ArgumentException.
        /// </summary>
        private void _OnMapEvent(MapEventArgs e)
        {
            switch (e.Type)
            {
                case MapEventType.Move:
                case MapEventType.PushCharacter:
                    _MovePush(e);
                    break;

                case MapEventType.MeleeAttack:
                case MapEventType.RolanBash:
                    _MelleAttack(e);
                    break;

                case MapEventType.Death:
                    _CharacterDeath(e);
                    break;

                case MapEventType.ThrowAttack:
                    _ThrowAttack(e);
                    break;

                case MapEventType.ThrowObject:
                    _ThrowObject(e);
                    break;

                case MapEventType.ObjectExplode:
                    _ObjectExplode(e);
                    break;

                case MapEventType.RemoveCharacter:
                    _RemoveCharacter(e);
                    break;

                case MapEventType.TrembleCharacter:
                    _TrembleCharacter(e);
                    break;

                case MapEventType.RemoveObject:
                    _RemoveObject(e);
                    break;

                case MapEventType.TeleportCharacter:
                    _TeleportCharacterOrObject(e);
                    break;

                case MapEventType.ThrowIntoHole:
                    _ThrowIntoHole(e);
                    break;

                case MapEventType.Empty:
                    _OnMapEventDone(e);
                    break;

                case MapEventType.Touch:
                    _Touched(e);
                    break;

                case MapEventType.ObjectLeapAppearFromTile:
                    _ObjectLeapAppearFromTile(e);
                    break;

                case MapEventType.RolanStone:
                    _PlayAnimation<RolanCharacterView>(e, c => c.Stone);
                    break;

                case MapEventType.RolanDestone:
                    _PlayAnimation<RolanCharacterView>(e, c => c.Destone);
                    break;

                case MapEventType.BarrelBreak:
                    _BarrelBreak(e);
                    break;

                case MapEventType.CreateCharacter:
                    _CreateCharacter(e);
                    break;

                case MapEventType.GhostAppear:
                    _PlayAnimation<GhostCharacterView>(e, c => c.Appear);
                    break;

                case MapEventType.GhostDisappear:
                    _PlayAnimation<GhostCharacterView>(e, c => c.Disappear);
                    break;

                case MapEventType.RolanaCast:
                    _RolanaCast(e);
                    break;

                case MapEventType.GolemAttack:
                    _PlayAnimation<GolemCharacterView>(e, c => c.Attack);
                    break;

                case MapEventType.Heal:
                    _HealEffect(e);
                    break;

                case MapEventType.RestoreRage:
                    _RestoreRageEffect(e);
                    break;

                case MapEventType.Delay:
                    _Delay(e);
                    break;
                    
                case MapEventType.MageFire:
                    _MageFire(e);
                    break;

                case MapEventType.MeteorFall:
                    _MeteorFall(e);
                    break;

                case MapEventType.WorldShake:
                    _WorldShake(e);
                    break;

                case MapEventType.WorldShakeAfterBomb:
                    _WorldShakeAfterBomb(e);
                    break;

                case MapEventType.Hit:
                    _Hit(e);
                    break;

                case MapEventType.AdvanceOnTile:
                    _AdvanceOnTile(e);
                    break;

                case MapEventType.WolfAppear:
                    _PlayAnimation<WolfCharacterView>(e, c => c.Appear);
                    break;

                case MapEventType.SpiritAppear:
                    _PlayAnimation<SpiritCharacterView>(e, c => c.Appear);
                    break;

                case MapEventType.CreateObject:
                    _CreateObject(e);
                    break;

                case MapEventType.TextPopup:
                    _TextPopup(e);
                    break;

                case MapEventType.RuneFlash:
                    _RuneFlash(e);
                    break;

                case MapEventType.Boss2ShieldAppear:
                    _PlayAnimation<Boss2CharacterView>(e, x => x.ShieldAppear);
                    break;

                case MapEventType.Boss2ShieldDisappear:
                    _PlayAnimation<Boss2CharacterView>(e, x => x.ShieldDisappear);
                    break;


                default:
                    throw new ArgumentException("e.Type: " + e.Type);
            }
        }

        private void _RolanaCast(MapEventArgs e)
        {
            // Plays the cast sound, then Rolana's heal animation, which completes the event.
            Game1.SoundManager.PlaySound(Game1.SOUND_ROLANA_CAST, false);
            _PlayAnimation<RolanaCharacterView>(e, c => c.Heal);
        }

        private void _RuneFlash(MapEventArgs e)
        {
            // The event completes when the rune splash ends. The item type selects the splash
            // shown.
            RuneEffectSplash.Start(() =>
            {
                _OnMapEventDone(e);
            }, e.ItemType);
        }

        private void _TextPopup(MapEventArgs e)
        {
            // The event waits for the popup to be closed, because completion is the popup's close
            // callback.
            DescriptionPopup.Show(e.Text, e.Description, null, () =>
            {
                _OnMapEventDone(e);
            }, false);
        }

        /// <summary>
        /// Adds a view for a new object at priority -1 and completes at once, without animation.
        /// </summary>
        private void _CreateObject(MapEventArgs e)
        {
            var view = ObjectView.Create(e.Object);
            view.Priority = -1;

            _mapLayer.AddChild(view);
            view.UpdatePosition();

            _OnMapEventDone(e);
        }

        /// <summary>
        /// Lunges 40% of the way toward the target tile over 60 ms and back over 60 ms. Example:
        /// from (100, 50) toward (140, 70) the peak is (116, 58). The event completes at the peak,
        /// so the next events start while the character steps back.
        /// </summary>
        private void _AdvanceOnTile(MapEventArgs e)
        {
            var sourceView = _GetView(e.SourceCharacter);
            var oldPos = new Vector2(sourceView.X, sourceView.Y);

            var targetPos = sourceView.GetTilePosition(e.TargetTile);
            var diff = targetPos - oldPos;
            targetPos = oldPos + diff*0.4f;

            // Moving down the screen gives the view priority -1 during the lunge, and any other
            // direction gives 1. The return leg resets it to 0.
            if (sourceView.Y < targetPos.Y)
            {
                sourceView.Priority = -1;
            }
            else
            {
                sourceView.Priority = 1;
            }

            float duration = 60;
            Game1.Instance.TweenManager.AnimateVector(oldPos, targetPos, duration, null,
                                    currentValue =>
                                    {
                                        sourceView.X = currentValue.X;
                                        sourceView.Y = currentValue.Y;
                                    },
                                    () =>
                                    {
                                        _OnMapEventDone(e);

                                        Game1.Instance.TweenManager.AnimateVector(targetPos, oldPos, duration, null,
                                                                currentValue =>
                                                                {
                                                                    sourceView.X = currentValue.X;
                                                                    sourceView.Y = currentValue.Y;
                                                                },
                                                                () =>
                                                                {
                                                                    sourceView.Priority = 0;
                                                                    // UpdatePosition puts the view back at the exact
                                                                    // position of its tile after the tween.
                                                                    sourceView.UpdatePosition();
                                                                });
                                    });
        }

        /// <summary>
        /// Plays the hit sound for the struck player's type, then a hit animation over the
        /// character and a red screen flash. The event completes when the hit animation ends.
        /// </summary>
        private void _Hit(MapEventArgs e)
        {
            var pChar = e.SourceCharacter as PlayerCharacterModel;
            if (pChar != null)
            {
                switch (pChar.Type)
                {
                    case PlayerCharacterType.Ragnar:
                        Game1.Instance.SoundManager.PlaySound(Game1.SOUND_HIT_RAGNAR, false);
                        break;

                    case PlayerCharacterType.Rolan:
                        Game1.Instance.SoundManager.PlaySound(Game1.SOUND_HIT_ROLAN, false);
                        break;

                    case PlayerCharacterType.Rolana:
                        Game1.Instance.SoundManager.PlaySound(Game1.SOUND_HIT_ROLANA, false);
                        break;

                    case PlayerCharacterType.Wolf:
                        Game1.Instance.SoundManager.PlaySound(Game1.SOUND_HIT_WOLF, false);
                        break;
                }
            }

            CharacterView sourceView = _GetView(e.SourceCharacter);
            sourceView.IfContract<IUpdateState>(x => x.UpdateState());
            if (sourceView == null)
            {
                _OnMapEventDone(e);
                return;
            }

            // The hit animation is added to this container, not to the map layer, at priority 2,
            // and is removed when it finishes.
            var hitAnimation = new AnimatedDisplayObject(30, "objects/hit_hit_0") {Priority = 2};
            hitAnimation.CenterX = sourceView.CenterX;
            hitAnimation.CenterY = sourceView.CenterY;
            AddChild(hitAnimation);

            hitAnimation.Start(() =>
                                   {
                                       _OnMapEventDone(e);

                                       RemoveChild(hitAnimation);
                                   });

            // The flash runs alongside the animation; the event does not wait for it.
            Game1.ScreenManager.ShowFlash("ff0000", 0.22f, 300);
        }

        /// <summary>
        /// Shakes the whole map by tweening this container through four offsets: 5 up, back, 3
        /// down, back. Each step takes 75 ms, so the shake lasts 300 ms before the event completes.
        /// The targets are computed from the position at the start, so the map ends where it began.
        /// </summary>
        private void _WorldShake(MapEventArgs e)
        {
            var dsts = new[]
                       {
                           new Vector2(X, Y - 5),
                           new Vector2(X, Y),

                           new Vector2(X, Y + 3),
                           new Vector2(X, Y),
                       };

            // The delegate is declared first so its own body can call it. Each tween's completion
            // advances idx and starts the next step.
            Action shake = null;
            int idx = 0;
            shake = () =>
                    {
                        if (idx == dsts.Length)
                        {
                            _OnMapEventDone(e);
                            return;
                        }
                        var dst = dsts[idx];
                        var currentValue = new Vector2(X, Y);
                        Game1.TweenManager.AnimateVector(currentValue, dst, 75, null,
                                                         v =>
                                                         {
                                                             X = v.X;
                                                             Y = v.Y;
                                                         },
                                                         () =>
                                                         {
                                                             idx++;
                                                             shake();
                                                         });
                    };
            shake();
        }

        /// <summary>
        /// Same chained shake as _WorldShake, but 6 up and 15 ms per step, so it lasts 60 ms in
        /// total.
        /// </summary>
        private void _WorldShakeAfterBomb(MapEventArgs e)
        {
            var dsts = new[]
                       {
                           new Vector2(X, Y - 6),
                           new Vector2(X, Y),

                           new Vector2(X, Y + 3),
                           new Vector2(X, Y),
                       };

            Action shake = null;
            int idx = 0;
            shake = () =>
                    {
                        if (idx == dsts.Length)
                        {
                            _OnMapEventDone(e);
                            return;
                        }
                        var dst = dsts[idx];
                        var currentValue = new Vector2(X, Y);
                        Game1.TweenManager.AnimateVector(currentValue, dst, 15, null,
                                                         v =>
                                                         {
                                                             X = v.X;
                                                             Y = v.Y;
                                                         },
                                                         () =>
                                                         {
                                                             idx++;
                                                             shake();
                                                         });
                    };
            shake();
        }

        private void _MeteorFall(MapEventArgs e)
        {
            // The fire splash and the particles are placed relative to the target tile's view.
            var view = _GetView(e.TargetTile);
            var fireSplash = new AnimatedDisplayObject(25, "objects/fire3_firing_00") {Priority = 2};

            fireSplash.X = view.X;
            fireSplash.Y = view.Y - 8;

            AddChild(fireSplash);

            Game1.SoundManager.PlaySound(Game1.SOUND_FIRE, false);

            // Shared by the particle callback, so the completion timer is started only once.
            bool isDone = false;
            fireSplash.Start(() =>
                            {
                                RemoveChild(fireSplash);
                            });

            var particle = new ParticleFactoryDisplayObject() { Priority = 3 };
            // Offset (13, 10) from the tile view; _MageFire and _ObjectExplode use the same
            // offset.
            AddChild(particle, view.X + 13, view.Y + 10);

            particle.Start(ParticleSettings.Meteor, () =>
            {
                // This guard makes sure the event finishes only once.
                lock (this)
                {
                    if (isDone)
                    {
                        return;
                    }
                    isDone = true;

                    // The event completes 600 ms after the particle callback, and the particle
                    // object is removed at the same time.
                    Timer.Start(600, () =>
                                         {
                                             _OnMapEventDone(e);

                                             RemoveChild(particle);
                                         }, true);
                }
            });
        }

        /// <summary>
        /// Sends fire along the straight line from the caster to the target tile, one tile every
        /// 100 ms. Example: a source plus three line tiles start at 0, 100, 200 and 300 ms. The
        /// event completes when the last tile's fire splash ends; each tile's particles are removed
        /// 600 ms after their own callback.
        /// </summary>
        private void _MageFire(MapEventArgs e)
        {
            var sourceView = _GetView(e.SourceCharacter);
            var targetView = _GetView(e.TargetTile);

            var route = e.SourceCharacter.StandOnTile.LineTo(e.TargetTile);
            // The caster's own tile is put first, so the fire starts beneath the caster.
            route.Insert(0, e.SourceCharacter.StandOnTile);

            for (int i = 0; i < route.Count; i++)
            {
                var tile = route[i];
                var view = _GetView(tile);
                // Declared inside the loop, so each timer closure keeps its own flag.
                bool isFinal = i == route.Count - 1;
                Timer.Start(i*100, () =>
                                   {
                                       Game1.SoundManager.PlaySound(Game1.SOUND_FIRE, false);

                                       var fireSplash = new AnimatedDisplayObject(25, "objects/fire3_firing_00") {Priority = 2};
                                       AddChild(fireSplash);

                                       fireSplash.X = view.X;
                                       fireSplash.Y = view.Y - 8;

                                       var particle = new ParticleFactoryDisplayObject() { Priority = 3 }; 
                                       fireSplash.Start(() =>
                                       {
                                           RemoveChild(fireSplash);
                                           if (isFinal)
                                           {
                                               // The last tile's particles are hidden when the
                                               // event completes, ahead of their delayed removal.
                                               particle.Visible = false;
                                               _OnMapEventDone(e);
                                           }
                                       });


                                       // One flag per tile, so each tile's removal timer starts
                                       // only once.
                                       bool isDone = false;
                                       AddChild(particle, view.X + 13, view.Y + 10);

                                       particle.Start(ParticleSettings.Meteor, () =>
                                       {
                                           lock (this)
                                           {
                                               if (isDone)
                                               {
                                                   return;
                                               }

                                               isDone = true;
                                               Timer.Start(600, () =>
                                                                    {
                                                                        RemoveChild(particle);
                                                                    }, true);
                                           }
                                       });
                                   }, true);
            }
        }

        private void _Delay(MapEventArgs e)
        {
            // Waits e.Delay on the game Timer, then completes, giving a pause between other
            // events.
            Timer.Start(e.Delay, () =>
            {
                _OnMapEventDone(e);
            }, true);
        }

        /// <summary>
        /// Plays the healing effect over the target character. The event completes when the effect
        /// ends, and the effect is removed at that point.
        /// </summary>
        private void _HealEffect(MapEventArgs e)
        {
            var view = _GetView(e.TargetCharacter);
            var effect = new AnimatedDisplayObject(40, "objects/fx_healing_fx_00") {Priority = 2};
            Game1.SoundManager.PlaySound(Game1.SOUND_HEALING, false);

            AddChild(effect);

            effect.X = view.X;
            effect.Y = view.Y;

            effect.Start(() =>
            {
                RemoveChild(effect);

                _OnMapEventDone(e);
            });
        }

        private void _RestoreRageEffect(MapEventArgs e)
        {
            var view = _GetView(e.TargetCharacter);
            var effect = new AnimatedDisplayObject(40, "objects/fx_rage_restore_fx_00") {Priority = 2};
            // Restoring rage plays the same sound as healing, with a different effect animation.
            Game1.SoundManager.PlaySound(Game1.SOUND_HEALING, false);

            AddChild(effect);

            effect.X = view.X;
            effect.Y = view.Y;

            effect.Start(() =>
                             {
                                 RemoveChild(effect);

                                 _OnMapEventDone(e);
                             });
        }

        /// <summary>
        /// Casts the source character's view to T, which throws InvalidCastException for any other
        /// view class. The selector then picks an animation method that takes a completion
        /// callback. Example: for RolanStone, c =&gt; c.Stone yields the Stone method, which is
        /// then called with the completion callback.
        /// </summary>
        void _PlayAnimation<T>(MapEventArgs args, Func<T, Action<Action>> selector) where T : CharacterView
        {
            var character = (T)_GetView(args.SourceCharacter);
            selector(character)(() => _OnMapEventDone(args));
        }

        private void _CreateCharacter(MapEventArgs e)
        {
            var view = CharacterView.CreateView(e.SourceCharacter);

            // The view goes into Characters as well as the map layer, so later events in the same
            // chain can find it through _GetView.
            Characters.Add(view);
            _mapLayer.AddChild(view);

            view.UpdatePosition();

            _OnMapEventDone(e);
        }

        private void _BarrelBreak(MapEventArgs e)
        {
            // The cast assumes the object's view is a BarrelObjectView.
            var view = (BarrelObjectView)_GetView(e.Object);
            Game1.SoundManager.PlaySound(Game1.SOUND_BARREL_BREAKING, false);

            view.Break(() =>
                           {
                               _OnMapEventDone(e);
                           });
        }

        private void _Touched(MapEventArgs e)
        {
            var characterView = _GetView(e.SourceCharacter);
            var objectView = _GetView(e.Object);

            // The object view runs its own reaction to the touching character and completes the
            // event through the callback.
            objectView.OnTouched(characterView, () =>
                                                    {
                                                        _OnMapEventDone(e);
                                                    });
        }

        /// <summary>
        /// Completes one node of an event tree. A leaf calls its OnDone. Otherwise every child is
        /// started in the same loop, so sibling animations run at the same time, and this node's
        /// OnDone is not called here.
        /// </summary>
        private void _OnMapEventDone(MapEventArgs e)
        {
            if (e.Children.Count() == 0)
            {
                e.OnDone();
                return;
            }

            foreach (var child in e.Children)
            {
                _OnMapEvent(child);
            }
        }

        /// <summary>
        /// Throws an object or character into a hole along an arc that leads away from the thrower.
        /// When the event names a target tile, the direction comes from the view's own tile instead
        /// (see _ThrowIntoHoleTile). For the whole flight the view lives in the tiles layer and
        /// caching is suspended, and at the end both are put back.
        /// </summary>
        private void _ThrowIntoHole(MapEventArgs e)
        {
            if (e.TargetTile != null)
            {
                _ThrowIntoHoleTile(e);
                return;
            }

            int duration = 450;

            MapObjectView view = null;
            TileModel relTile = null;
            if (e.Object != null)
            {
                view = _GetView(e.Object);
                relTile = e.Object.StandOnTile;
            }
            else if (e.TargetCharacter != null)
            {
                view = _GetView(e.TargetCharacter);
                relTile = e.TargetCharacter.StandOnTile;
            }
            else
            {
                // An event with neither an object nor a target character cannot be animated.
                throw new ArgumentException();
            }

            // The view moves into the tiles layer for the flight and goes back to the map layer
            // when the tween ends.
            _mapLayer.RemoveChild(view, false);
            _tilesLayer.AddChild(view);

            // Caching stays off until RestoreCaching is set at the end, so the cached background
            // does not freeze the moving view.
            Game1.SuspendCaching = true;

            // Direction is the victim's tile minus the thrower's tile, scaled by e.Distance when
            // it is above 1. Example: thrower (2, 3), victim (3, 3), Distance 1 gives diff (1, 0),
            // so dx = TextureTrueWidth and dy starts at 0.
            var diff = relTile.ToVector2() - e.SourceCharacter.StandOnTile.ToVector2();
            if (e.Distance > 1)
            {
                diff *= e.Distance;
            }

            // The tile footprint is used as the per-tile screen step in x and y.
            float dx = diff.X*TileView.TextureTrueWidth;
            float dy = diff.Y*TileView.TextureTrueHeight;
            if (dy == 0)
            {
                // A flat throw gets a 20 px vertical drop in the sign of dx. When dx is also 0, dy
                // stays 0 and the next check sets dx to 1.
                dy = 20*Math.Sign(dx);
            }
            if (dx == 0)
            {
                // dx must not be zero, because the parabola terms below divide by endX - startX.
                dx = 1;
            }

            var oldX = view.X;
            var startX = view.X;
            var startY = view.Y;
            var endX = view.X + dx;
            var endY = view.Y + dy;

            float apexX = (endX + startX) / 2f;
            float apexY = Math.Min(startY, endY) - Math.Abs(endY - startY) / 2;
            // The following lines fit a parabola y = a*x^2 + b*x + c through the start point
            // (startX, startY), the end point (endX, endY) and an apex at apexX, raised above the
            // higher endpoint by half the vertical span. dx is forced to be non-zero just above,
            // because endX - startX would otherwise be zero and divide by zero.
            float yy = ((startX * (endY - startY) + endX * startY - apexX * endY) / (endX - startX));
            float zz = (apexX * (apexX - startX - endX) + startX * endX);
            float a = (apexY - yy) / zz;
            float b = (endY - startY) / (endX - startX) - a * (startX + endX);
            float c = (endX * startY - startX * endY) / (endX - startX) + a * startX * endX;

            // Priority 1 while rising; it drops to -1 once the view passes the landing x.
            view.Priority = 1;

            // The tween runs to 1.5 times dx, so the view carries on past the landing point. Y is
            // not taken from the tween but from the parabola at the current x.
            Vector2 dst = new Vector2(view.X + dx*1.5f, view.Y + dy);

            Game1.TweenManager.AnimateVector(new Vector2(view.X, view.Y), dst, duration, null,
                                            currentValue =>
                                                {
                                                    view.X = currentValue.X;
                                                    view.Y = a * currentValue.X * currentValue.X + b * currentValue.X + c;

                                                    if (dx > 0 && currentValue.X > oldX + dx)
                                                    {
                                                        view.Priority = -1;
                                                    }
                                                    else if (dx < 0 && currentValue.X < oldX + dx)
                                                    {
                                                        view.Priority = -1;
                                                    }
                                                },
                                            () =>
                                                {
                                                    _tilesLayer.RemoveChild(view, false);
                                                    _mapLayer.AddChild(view);
                                                    // RestoreCaching pairs with the SuspendCaching set
                                                    // before the flight.
                                                    Game1.RestoreCaching = true;

                                                    _OnMapEventDone(e);
                                                });
        }

        /// <summary>
        /// Same arc as _ThrowIntoHole, but the direction runs from the view's own tile to
        /// e.TargetTile, e.Distance is not applied, and the view starts at priority 10.
        /// </summary>
        private void _ThrowIntoHoleTile(MapEventArgs e)
        {
            int duration = 450;

            MapObjectView view = null;
            TileModel relTile = e.TargetTile;
            if (e.Object != null)
            {
                view = _GetView(e.Object);
            }
            else if (e.TargetCharacter != null)
            {
                view = _GetView(e.TargetCharacter);
            }
            else
            {
                throw new ArgumentException();
            }

            _mapLayer.RemoveChild(view, false);
            _tilesLayer.AddChild(view);

            Game1.SuspendCaching = true;

            // Example: a model on (4, 2) with target (4, 3) gives diff (0, 1), so dy =
            // TextureTrueHeight and dx is then set to 1 because it was 0.
            var diff = relTile.ToVector2() - view.Model.StandOnTile.ToVector2();
            float dx = diff.X * TileView.TextureTrueWidth;
            float dy = diff.Y * TileView.TextureTrueHeight;
            if (dy == 0)
            {
                dy = 20 * Math.Sign(dx);
            }
            if (dx == 0)
            {
                dx = 1;
            }

            var oldX = view.X;
            var startX = view.X;
            var startY = view.Y;
            var endX = view.X + dx;
            var endY = view.Y + dy;

            float apexX = (endX + startX) / 2f;
            float apexY = Math.Min(startY, endY) - Math.Abs(endY - startY) / 2;
            float yy = ((startX * (endY - startY) + endX * startY - apexX * endY) / (endX - startX));
            float zz = (apexX * (apexX - startX - endX) + startX * endX);
            float a = (apexY - yy) / zz;
            float b = (endY - startY) / (endX - startX) - a * (startX + endX);
            float c = (endX * startY - startX * endY) / (endX - startX) + a * startX * endX;

            view.Priority = 10;

            Vector2 dst = new Vector2(view.X + dx * 1.5f, view.Y + dy);

            Game1.TweenManager.AnimateVector(new Vector2(view.X, view.Y), dst, duration, null,
                                                currentValue =>
                                                {
                                                    view.X = currentValue.X;
                                                    view.Y = a * currentValue.X * currentValue.X + b * currentValue.X + c;

                                                    if (dx > 0 && currentValue.X > oldX + dx)
                                                    {
                                                        view.Priority = -1;
                                                    }
                                                    else if (dx < 0 && currentValue.X < oldX + dx)
                                                    {
                                                        view.Priority = -1;
                                                    }
                                                },
                                            () =>
                                                {
                                                    _tilesLayer.RemoveChild(view, false);
                                                    _mapLayer.AddChild(view);
                                                    Game1.RestoreCaching = true;

                                                    _OnMapEventDone(e);
                                                });
        }

        /// <summary>
        /// Creates a view for a new object and makes it leap from SourceTile to TargetTile along
        /// the same kind of arc, ending exactly at dx with no overshoot. Its animation and updates
        /// are paused during the leap. Only events that carry an object are accepted.
        /// </summary>
        private void _ObjectLeapAppearFromTile(MapEventArgs e)
        {
            int duration = 300;

            ObjectView view = null;
            TileModel relTile = null;
            if (e.Object != null)
            {
                view = ObjectView.Create(e.Object);
                relTile = e.TargetTile;
            }
            else
            {
                throw new ArgumentException();
            }

            _mapLayer.AddChild(view);

            var diff = relTile.ToVector2() - e.SourceTile.ToVector2();
            // Distance above 1 scales the tile delta, as in _ThrowIntoHole.
            if (e.Distance > 1)
            {
                diff *= e.Distance;
            }

            float dx = diff.X*TileView.TextureTrueWidth;
            float dy = diff.Y*TileView.TextureTrueHeight;
            if (dy == 0)
            {
                dy = 20*Math.Sign(dx);
            }
            if (dx == 0)
            {
                dx = 1;
            }

            // The start position is computed for the source tile, so the new view appears on the
            // source before it leaps.
            var oldPos = TileToObjectPosition(e.SourceTile, view, true);
            view.X = oldPos.X;
            view.Y = oldPos.Y;

            var startX = oldPos.X;
            var startY = oldPos.Y;
            var endX = oldPos.X + dx;
            var endY = oldPos.Y + dy;

            float apexX = (endX + startX) / 2f;
            float apexY = Math.Min(startY, endY) - Math.Abs(endY - startY) / 2;
            float yy = ((startX * (endY - startY) + endX * startY - apexX * endY) / (endX - startX));
            float zz = (apexX * (apexX - startX - endX) + startX * endX);
            float a = (apexY - yy) / zz;
            float b = (endY - startY) / (endX - startX) - a * (startX + endX);
            float c = (endX * startY - startX * endY) / (endX - startX) + a * startX * endX;

            view.SuspendUpdate = true;
            view.Priority = 5;
            // The animation is stopped so the view keeps a still frame during the leap, and it
            // restarts when the leap ends.
            view.StopAnimation();

            Vector2 dst = new Vector2(oldPos.X + dx, oldPos.Y + dy);

            Game1.TweenManager.AnimateVector(new Vector2(oldPos.X, oldPos.Y), dst, duration, null,
                                            currentValue =>
                                            {
                                                view.X = currentValue.X;
                                                view.Y = a * currentValue.X * currentValue.X + b * currentValue.X + c;
                                            },
                                            () =>
                                            {
                                                view.Priority = -1;
                                                view.SuspendUpdate = false;
                                                // The event completes before the animation restarts.
                                                // UpdatePosition then snaps the view to the position
                                                // its model gives.
                                                _OnMapEventDone(e);
                                                view.StartAnimation();
                                                view.UpdatePosition();
                                            });
        }

        private void _RemoveObject(MapEventArgs e)
        {
            var view = _GetView(e.Object);
            // Removing the view from the map layer also makes later _GetView(ObjectModel) calls
            // for this model throw.
            _mapLayer.RemoveChild(view);

            _OnMapEventDone(e);
        }

        /// <summary>
        /// Raises the character 5 px over 150 ms and lowers it over 150 ms. It then snaps to its
        /// tile and completes.
        /// </summary>
        private void _TrembleCharacter(MapEventArgs e)
        {
            var view = _GetView(e.SourceCharacter);

            var oldCharPos = new Vector2(view.X, view.Y);
            var newCharPos = new Vector2(view.X, view.Y - 5);

            float duration = 150;
            Game1.Instance.TweenManager.AnimateVector(oldCharPos, newCharPos, duration, null,
                                          currentValue =>
                                          {
                                              view.X = currentValue.X;
                                              view.Y = currentValue.Y;
                                          },
                                          () =>
                                          {
                                              Game1.Instance.TweenManager.AnimateVector(newCharPos, oldCharPos, duration, null,
                                                                            currentValue =>
                                                                            {
                                                                                view.X = currentValue.X;
                                                                                view.Y = currentValue.Y;
                                                                            },
                                                                            () =>
                                                                            {
                                                                               view.UpdatePosition();

                                                                                _OnMapEventDone(e);
                                                                            });
                                          });
        }

        private void _ObjectExplode(MapEventArgs e)
        {
            var view = _GetView(e.Object);
            // The explosion counts as final when no child is anything other than Empty, including
            // when there are no children. Example: children [Empty] give true, and [ObjectExplode]
            // gives false.
            bool isFinal = !e.Children.Any(x => x.Type != MapEventType.Empty);

            // The sprite is created without frames, hidden and at priority 2; InitAnimations then
            // assigns its single frame.
            var fireSplash = new AnimatedDisplayObject(25, null) { Visible = false, Priority = 2 };
            fireSplash.InitAnimations(new[] { "objects/explosion_frame_01" });

            // Placed relative to the object's view: centered 3 px to the left and 151 px above it.
            fireSplash.CenterX = view.CenterX - 3;
            fireSplash.Y = view.Y - 151;

            _mapLayer.AddChild(fireSplash);

            fireSplash.Start(() =>
                             {
                                 _mapLayer.RemoveChild(fireSplash);
                                 _mapLayer.RemoveChild(view);
                                 // A non-final explosion completes when its sprite ends, so
                                 // chained children start then. A final one completes through the
                                 // particle timer below instead.
                                 if (!isFinal)
                                 {
                                     _OnMapEventDone(e);
                                 }
                             });

            bool isDone = false;
            // Only bombs and boss eggs play the explosion sound.
            if (e.Object.ObjectType == ObjectType.BossEgg || e.Object.ObjectType == ObjectType.Bomb)
            {
                Game1.SoundManager.PlaySound(Game1.SOUND_BOMB_EXPLOSION, false);
            }
            var tileView = _GetView(e.Object.StandOnTile);
            var particle = new ParticleFactoryDisplayObject() { Priority = 3 };

            AddChild(particle, tileView.X + 13, tileView.Y + 10);

            particle.Start(ParticleSettings.Bomb, () =>
            {
                // Only a final explosion completes the event, and the isDone flag makes the
                // completion run only once.
                lock (this)
                {
                    // Non-final explosions ignore the particle callback, because their completion
                    // already happened in the sprite callback.
                    if (isDone || !isFinal)
                    {
                        return;
                    }

                    isDone = true;
                    Timer.Start(600, () =>
                                         {
                                             _OnMapEventDone(e);

                                             RemoveChild(particle);
                                         }, true);
                }
            });
        }

        /// <summary>
        /// Flies a thrown object from the thrower to the target tile over 100 ms per tile. Example:
        /// a distance of 3 takes 300 ms. Afterwards the object view stays in the map layer at
        /// priority -1. The cast throws if the object's view is not a FlyingObjectView.
        /// </summary>
        private void _ThrowObject(MapEventArgs e)
        {
            var obj = (FlyingObjectView)ObjectView.Create(e.Object);

            var sourceCharacterView = _GetView(e.SourceCharacter);
            var targetCharView = _GetView(e.TargetTile);

            var itemObj = e.Object as ItemObjectModel;
            if (itemObj != null)
            {
                if (itemObj.ItemType == ItemType.Dagger)
                {
                    Game1.SoundManager.PlaySound(Game1.SOUND_FLY_AXE, false);
                }
                else if (itemObj.ItemType == ItemType.Spear)
                {
                    Game1.SoundManager.PlaySound(Game1.SOUND_FLY_SPEAR, false);
                }
            }

            if (e.Object.ObjectType == ObjectType.Axe)
            {
                Game1.SoundManager.PlaySound(Game1.SOUND_FLY_AXE, false);
            }

            var diff = e.TargetTile.ToVector2() - e.SourceCharacter.StandOnTile.ToVector2();
            // Dx and Dy receive the tile delta of the throw, truncated to whole tiles.
            obj.Dx = (int)diff.X;
            obj.Dy = (int)diff.Y;

            // The thrower, the flying object and any target character have updates suspended
            // during flight, so that they stay where the tween puts them. All three are resumed on
            // landing.
            obj.SuspendUpdate = true;
            // Hidden until the first tween tick, which makes it visible.
            obj.Visible = false;
            obj.X = sourceCharacterView.X;
            obj.Y = sourceCharacterView.Y;

            _mapLayer.AddChild(obj);

            CharacterView charView = null;
            if (e.TargetCharacter != null)
            {
                charView = _GetView(e.TargetCharacter);
                charView.SuspendUpdate = true;
            }
            sourceCharacterView.SuspendUpdate = true;

            int distance = MapModel.Distance(e.SourceCharacter.StandOnTile, e.TargetTile);
            var oldCharPos = new Vector2(sourceCharacterView.X, sourceCharacterView.Y);
            var newCharPos = obj.GetTilePosition(e.TargetTile);
            obj.Priority = 2;
            obj.IsFlying = true;

            bool once = true;
            if (e.Object.ObjectType == ObjectType.Bomb || e.Object.ObjectType == ObjectType.BossEgg)
            {
                Game1.SoundManager.PlaySound(Game1.SOUND_BOMB_THROW, false);
            }

            Game1.Instance.TweenManager.AnimateVector(oldCharPos, newCharPos, 100*distance, null,
                                          currentValue =>
                                              {
                                                  obj.Visible = true;

                                                  obj.X = currentValue.X;
                                                  obj.Y = currentValue.Y;

                                                  // Fraction of the straight-line distance covered so
                                                  // far. Blades (axes, spears, daggers) play the slash
                                                  // sound once, when this passes 0.8.
                                                  float per = (currentValue - oldCharPos).Length() / (newCharPos - oldCharPos).Length();
                                                  bool isBlade = e.Object.ObjectType == ObjectType.Axe ||
                                                                 (itemObj != null && (itemObj.ItemType == ItemType.Spear || itemObj.ItemType == ItemType.Dagger));
                                                  if (isBlade && per > 0.8f)
                                                  {
                                                      if (once)
                                                      {
                                                          once = false;
                                                          Game1.SoundManager.PlaySound(Game1.SOUND_AXE_SLASH, false);
                                                      }
                                                  }
                                              },
                                          () =>
                                              {
                                                  if (e.Object.ObjectType == ObjectType.Bomb)
                                                  {
                                                      Game1.SoundManager.PlaySound(Game1.SOUND_BOMB_LANDING, false);
                                                  }
                                                  if (e.Object.ObjectType == ObjectType.BossEgg)
                                                  {
                                                      Game1.SoundManager.PlaySound(Game1.SOUND_BOSS1_EGG_DEPLOY, false);
                                                  }
                                                  sourceCharacterView.SuspendUpdate = false;
                                                  obj.SuspendUpdate = false;
                                                  if (charView != null)
                                                  {
                                                      charView.SuspendUpdate = false;
                                                  }

                                                  obj.Priority = -1;
                                                  obj.IsFlying = false;
                                                 
                                                  _OnMapEventDone(e);
                                              });
        }

        private void _ThrowAttack(MapEventArgs e)
        {
            // Deltas are in tiles. Their signs choose the arrow sprite: straight down and
            // down-left when deltaY > 0, straight up and up-right when deltaY < 0, right or left
            // when deltaY is 0. Combinations not listed keep the first image.
            int deltaX = e.TargetCharacter.StandOnTile.X - e.SourceCharacter.StandOnTile.X;
            int deltaY = e.TargetCharacter.StandOnTile.Y - e.SourceCharacter.StandOnTile.Y;

            string image = "objects/barrel_closed";
            if (deltaY > 0)
            {
                if (deltaX == 0)
                {
                    image = "objects/arrow/arrow_down";
                }
                else if (deltaX < 0)
                {
                    image = "objects/arrow/arrow_down_left";
                }
            }
            else if (deltaY < 0)
            {
                if (deltaX == 0)
                {
                    image = "objects/arrow/arrow_up";
                }
                else if (deltaX > 0)
                {
                    image = "objects/arrow/arrow_up_right";
                }
            }
            else if (deltaY == 0)
            {
                if (deltaX > 0)
                {
                    image = "objects/arrow/arrow_down_right";
                }
                else if (deltaX < 0)
                {
                    image = "objects/arrow/arrow_up_left";
                }
            }

            var projectile = new SpriteDisplayObject(image) { Priority = 2 };
            var sourceView = _GetView(e.SourceCharacter);
            var targetView = _GetView(e.TargetCharacter);
            
            AddChild(projectile);

            // The flight takes 100 ms per tile of distance. The projectile is drawn 2 px off the
            // tween position and is removed on arrival, before the event completes.
            int distance = MapModel.Distance(e.SourceCharacter.StandOnTile, e.TargetCharacter.StandOnTile);
            var oldCharPos = new Vector2(sourceView.X, sourceView.Y);
            var newCharPos = new Vector2(targetView.X, targetView.Y);
            
            Game1.Instance.TweenManager.AnimateVector(oldCharPos, newCharPos, 100 * distance, null,
                                          currentValue =>
                                          {
                                              projectile.X = currentValue.X + 2;
                                              projectile.Y = currentValue.Y + 2;
                                          },
                                          () =>
                                          {
                                              RemoveChild(projectile);

                                              _OnMapEventDone(e);
                                          });
        }

        /// <summary>
        /// Animates a move or a push. Characters follow e.Route through _MoveCharacter, with
        /// e.NextArgs passed along and the event completing in the callback. Events without a
        /// source character move an object instead.
        /// </summary>
        private void _MovePush(MapEventArgs e)
        {
            float? stepDuration = null;
            if (e.Type == MapEventType.PushCharacter)
            {
                // Pushes use a fixed step duration of 100 ms; ordinary moves pass null.
                stepDuration = 100;
            }

            if (e.SourceCharacter != null)
            {
                var view = _GetView(e.SourceCharacter);
                _MoveCharacter(view, e.Route, e.NextArgs, 0, stepDuration, () =>
                                                                        {
                                                                            _OnMapEventDone(e);
                                                                        }, e);
            }
            else
            {
                _MoveObject(e);
            }
        }

        /// <summary>
        /// Glides the object to its target tile in 200 ms, then plays the bomb landing sound for
        /// any object and snaps the view into place.
        /// </summary>
        private void _MoveObject(MapEventArgs e)
        {
            ObjectView objView = _GetView(e.Object);
            var oldPos = new Vector2(objView.X, objView.Y);
            var newPos = TileToObjectPosition(e.TargetTile, objView);
            float duration = 200;

            Game1.Instance.TweenManager.AnimateVector(oldPos, newPos, duration, null,
                                          currentValue =>
                                          {
                                              objView.X = currentValue.X;
                                              objView.Y = currentValue.Y;
                                          },
                                          () =>
                                          {
                                              Game1.SoundManager.PlaySound(Game1.SOUND_BOMB_LANDING, false);
                                              objView.UpdatePosition();

                                              _OnMapEventDone(e);
                                          });
        }

        /// <summary>
        /// Lunges 70% of the way toward the target (a character, otherwise the event's object) over
        /// 120 ms and back over 200 ms. Example: from (0, 0) toward (20, 10) the peak is (14, 7).
        /// The event completes at the peak, and the return ends with priority 0.
        /// </summary>
        private void _MelleAttack(MapEventArgs e)
        {
            var sourceView = _GetView(e.SourceCharacter);
            DisplayObject targetView;
            if (e.TargetCharacter != null)
            {
                targetView = _GetView(e.TargetCharacter);
            }
            else
            {
                targetView = _GetView(e.Object);
            }

            var oldPos = new Vector2(sourceView.X, sourceView.Y);
            var targetPos = new Vector2(targetView.X, targetView.Y);
            var diff = targetPos - oldPos;
            targetPos = oldPos + diff*0.7f;

            if (sourceView.Y < targetPos.Y)
            {
                sourceView.Priority = -1;
            }
            else
            {
                sourceView.Priority = 1;
            }

            var player = e.SourceCharacter as PlayerCharacterModel;
            var aiChar = e.SourceCharacter as AICharacterModel;
            // Ragnar and Rolan each pick one of three attack sounds at random.
            if (player != null && player.Type == PlayerCharacterType.Ragnar)
            {
                var names = new[] {Game1.SOUND_RAGNAR_ATTACK1, Game1.SOUND_RAGNAR_ATTACK2, Game1.SOUND_RAGNAR_ATTACK3};
                Game1.SoundManager.PlaySound(names.Random(), false);
            }
            if (player != null && player.Type == PlayerCharacterType.Rolan)
            {
                var names = new[] { Game1.SOUND_ROLAN_ATTACK1, Game1.SOUND_ROLAN_ATTACK2, Game1.SOUND_ROLAN_ATTACK3 };
                Game1.SoundManager.PlaySound(names.Random(), false);
            }
            if (player != null && player.Type == PlayerCharacterType.Wolf)
            {
                Game1.SoundManager.PlaySound(Game1.SOUND_ATTACK_WOLF, false);
            }
            else if (player != null && player.Type == PlayerCharacterType.Spirit)
            {
                Game1.SoundManager.PlaySound(Game1.SOUND_ATTACK_GHOST, false);
            }

            Game1.Instance.TweenManager.AnimateVector(oldPos, targetPos, 120, null,
                                          currentValue =>
                                              {
                                                  sourceView.X = currentValue.X;
                                                  sourceView.Y = currentValue.Y;
                                              },
                                          () =>
                                              {
                                                  if (player != null)
                                                  {
                                                      if (player.Type == PlayerCharacterType.Rolan || player.Type == PlayerCharacterType.Ragnar)
                                                      {
                                                          // Rolan and Ragnar play the slash sound at the peak,
                                                          // except on a RolanBash.
                                                          if (e.Type != MapEventType.RolanBash)
                                                          {
                                                              Game1.SoundManager.PlaySound(Game1.SOUND_AXE_SLASH, false);
                                                          }
                                                      }
                                                  }
                                                  if (aiChar != null && aiChar.MonsterType == MonsterType.Melee)
                                                  {
                                                      Game1.SoundManager.PlaySound(Game1.SOUND_AXE_SLASH, false);
                                                  }
                                                  if (aiChar != null && aiChar.MonsterType == MonsterType.Ghost)
                                                  {
                                                      Game1.SoundManager.PlaySound(Game1.SOUND_ATTACK_GHOST, false);
                                                  }
                                                  _OnMapEventDone(e);

                                                  Game1.Instance.TweenManager.AnimateVector(targetPos, oldPos, 200, null,
                                                                                currentValue =>
                                                                                {
                                                                                    sourceView.X = currentValue.X;
                                                                                    sourceView.Y = currentValue.Y;
                                                                                },
                                                                                () =>
                                                                                {
                                                                                    sourceView.Priority = 0;
                                                                                    sourceView.UpdatePosition();
                                                                                });
                                              });
        }

        /// <summary>
        /// Plays the death of the target character. The death sound depends on the player type, a
        /// boss death can schedule the boss-dead popup, and the view leaves Characters and the
        /// layers. If it leaves remains, it goes back into the cached tiles layer.
        /// </summary>
        private void _CharacterDeath(MapEventArgs args)
        {
            var pChar = args.TargetCharacter as PlayerCharacterModel;
            if (pChar != null)
            {
                switch (pChar.Type)
                {
                    case PlayerCharacterType.Ragnar:
                        Game1.Instance.SoundManager.PlaySound(Game1.SOUND_DEATH_RAGNAR, false);
                        break;

                    case PlayerCharacterType.Rolan:
                        Game1.Instance.SoundManager.PlaySound(Game1.SOUND_DEATH_ROLAN, false);
                        break;

                    case PlayerCharacterType.Rolana:
                        Game1.Instance.SoundManager.PlaySound(Game1.SOUND_DEATH_ROLANA, false);
                        break;

                    case PlayerCharacterType.Wolf:
                        Game1.Instance.SoundManager.PlaySound(Game1.SOUND_DEATH_WOLF, false);
                        break;

                    case PlayerCharacterType.Spirit:
                        Game1.Instance.SoundManager.PlaySound(Game1.SOUND_DEATH_GHOST, false);
                        break;
                }
            }

            var mChar = args.TargetCharacter as AICharacterModel;
            if (mChar != null)
            {
                if (mChar.MonsterType == MonsterType.Boss1 ||
                    mChar.MonsterType == MonsterType.Boss2 ||
                    mChar.MonsterType == MonsterType.BossFinal)
                {
                    // The boss popup is scheduled 1000 ms later, and only when AI characters are
                    // still present on a level below 25.
                    if (MapModel.AICharacters.Count() > 0 && MapModel.Level < 25)
                    {
                        Timer.Start(1000, () =>
                        {
                            ShowBossDeadPopup();
                        }, true);
                    }
                }
            }

            var view = _GetView(args.TargetCharacter);
            // Read before removal, because the remove action below decides from this value.
            bool leaveRemains = view.LeaveRemains;
            view.SuspendUpdate = true;

            // Runs when the death animation has finished. It takes the view out of Characters and
            // out of both containers. A view that leaves remains is then put into the tiles layer
            // at priority 1, its tile is marked dirty and the cache is rebuilt.
            Action remove = () =>
                                {
                                    view.IfContract<IUpdateState>(x => x.UpdateState());
                                    view.SuspendUpdate = false;

                                    Characters.Remove(view);
                                    _mapLayer.RemoveChild(view);
                                    RemoveChild(view);

                                    if (leaveRemains)
                                    {
                                        view.Model.StandOnTile.IsDirty = true;
                                        _tilesLayer.AddChild(view);
                                        _tilesLayer.ClearTexture();
                                        view.Priority = 1;
                                    }
                                };

            // A custom death lets the view play its own animation and run remove at the end. The
            // event itself completes after 300 ms, so other events do not wait for the full death
            // animation.
            if (view.IsCustomDeath)
            {
                view.Death(() => remove());
                Timer.Start(300, () => _OnMapEventDone(args), true);
                return;
            }

            // The default death plays a fire splash, then removes the view and completes.
            var fireSplash = new AnimatedDisplayObject(25, "fires splash/fire_splash frame0001"){Priority = 2};

            fireSplash.X = view.X;
            fireSplash.Y = view.Y ;

            AddChild(fireSplash);

            fireSplash.Start(() =>
                                  {
                                      RemoveChild(fireSplash);

                                      remove();

                                      _OnMapEventDone(args);
                                  });
        }

        /// <summary>
        /// Removes the character view without animation. A null view is looked up from a missing
        /// model and leaves nothing to remove.
        /// </summary>
        private void _RemoveCharacter(MapEventArgs e)
        {
            var view = _GetView(e.SourceCharacter);
            // An unknown character has nothing to remove; the event is still done.
            if (view == null)
            {
                _OnMapEventDone(e);
                return;
            }

            Characters.Remove(view);
            _mapLayer.RemoveChild(view);

            _OnMapEventDone(e);
        }

        /// <summary>
        /// Glides the object, or else the character, to e.TargetTile in 200 ms. For a player
        /// character, MapModel.PlayerMoved may return follow-up events; they are added as children
        /// of this event, so _OnMapEventDone starts them next.
        /// </summary>
        private void _TeleportCharacterOrObject(MapEventArgs e, MapEventArgs nextArgs = null)
        {
            // An object takes precedence when the event names both an object and a character.
            var view = e.Object != null ? _GetView(e.Object) : _GetView(e.SourceCharacter) as MapObjectView;
            var tileModel = e.TargetTile;

            var oldPos = new Vector2(view.X, view.Y);
            var newPos = TileToObjectPosition(tileModel, view);
            float duration = 200;

            Game1.Instance.TweenManager.AnimateVector(oldPos, newPos, duration, null,
                                          currentValue =>
                                          {
                                              view.X = currentValue.X;
                                              view.Y = currentValue.Y;
                                          },
                                          () =>
                                          {
                                              view.UpdatePosition();
                                              var playerModel = e.SourceCharacter as PlayerCharacterModel;
                                              if (playerModel != null)
                                              {
                                                  var result = MapModel.PlayerMoved(playerModel, tileModel);
                                                  if (result != null)
                                                  {
                                                      foreach(var childArgs in result.Children)
                                                      {
                                                          e.AddChild(childArgs);
                                                      }
                                                  }
                                              }
                                              _OnMapEventDone(e);
                                          });
        }

        /// <summary>
        /// Returns null when no view wraps the model, and throws if more than one does.
        /// </summary>
        private CharacterView _GetView(CharacterModel model)
        {
            return Characters.SingleOrDefault(x => x.CharacterModel == model);
        }

        /// <summary>
        /// Throws unless exactly one background tile view in Tiles wraps the model.
        /// </summary>
        private TileView _GetView(TileModel model)
        {
            return Tiles.Single(x => x.TileModel == model);
        }

        /// <summary>
        /// Searches only the map layer, and throws unless exactly one object view wraps the model.
        /// </summary>
        private ObjectView _GetView(ObjectModel model)
        {
            return _mapLayer.Children.OfType<ObjectView>().Single(x => x.ObjectModel == model);
        }

        public override void Update(GameTime gameTime)
        {
            // Characters are told about dragging only when the screen's dragging state changes.
            if (_mapScreenDragging != MapScreen.IsDragging)
            {
                Characters.ForEach(x => x.SuspendUpdateDragging = MapScreen.IsDragging);
                _mapScreenDragging = MapScreen.IsDragging;
            }

            base.Update(gameTime);

            // This block runs every frame while there is no active character, and otherwise only
            // when the active or temporary-active character changes.
            if (_activeChar == null ||
                MapModel.ActiveCharacter != _activeChar ||
                MapModel.TempActiveCharacter != _tempActiveChar)
            {
                if (MapModel.ActiveCharacter is PlayerCharacterModel)
                {
                    // Centering prefers the temporary active character, and it happens only while
                    // a player character is active.
                    var view = _GetView(MapModel.TempActiveCharacter ?? MapModel.ActiveCharacter);
                    if (OnCenter != null && view != null)
                    {
                        OnCenter(new Vector2(view.GlobalX + view.ActualWidth / 2, view.GlobalY + view.ActualHeight / 2));
                    }
                }
                _activeChar = MapModel.ActiveCharacter;
                _tempActiveChar = MapModel.TempActiveCharacter;

                if (_tempActiveChar != null)
                {
                    // The temporary mark is cleared after 2000 ms. That change makes this block
                    // run again and recenter on the active character.
                    Timer.Start(2000, () =>
                                           {
                                               MapModel.TempActiveCharacter = null;
                                           }, true);
                }

                _UpdateViewState();
            }

            // Shares the lock on this object with the particle callbacks, and rebuilds every tile
            // the model reports as changed.
            lock (this)
            {
                foreach (var tile in MapModel.ChangedTiles)
                {
                    var view = _GetView(tile);
                    // The old background view leaves Tiles and the tiles layer. The removals below
                    // also drop a wall background view and any overlay view for the same tile.
                    Tiles.Remove(view);
                    _tilesLayer.RemoveChild(view);
                
                    var tViews = _tilesLayer.Children.OfType<TileView>().Where(x => x.TileModel == tile).ToArray();
                    tViews.ForEach(x => _tilesLayer.RemoveChild(x));

                    var v = _mapLayer.Children.OfType<TileView>().SingleOrDefault(x => x.TileModel == tile);
                    if (v != null)
                    {
                        _mapLayer.RemoveChild(v);
                    }

                    // A new background view takes the place of the old one in Tiles. Wall and
                    // StarsUp tiles also get an overlay view in the map layer.
                    view = new TileView(tile, true);

                    Tiles.Add(view);
                    _tilesLayer.AddChild(view);
                    view.UpdatePosition();

                    if (tile.Type == TileType.Wall || tile.Type == TileType.StarsUp)
                    {
                        view = new TileView(tile, false, false);
                        _mapLayer.AddChild(view);
                        view.UpdatePosition();
                    }

                    // All tile, character and object views are repositioned after each changed
                    // tile.
                    _tilesLayer.Children.OfType<TileView>().ForEach(x => x.UpdatePosition());
                    _mapLayer.Children.OfType<TileView>().ForEach(x => x.UpdatePosition());
                    _mapLayer.Children.OfType<MapObjectView>().ForEach(x => x.UpdatePosition());
                }
                if (MapModel.ChangedTiles.Count > 0)
                {
                    // The cached background is rebuilt once after all changes have been applied.
                    _tilesLayer.ClearTexture();
                }
                // Clearing the model's list ensures each change is handled once.
                MapModel.ChangedTiles.Clear();
            }

            // While an ability is being aimed, its targets replace the route highlight. With no
            // targets, a notification is shown and the ability is cancelled.
            if (MapModel.ActiveAction != null)
            {
                var routed = MapModel.ActiveAction.GetAttackableTiles(MapModel).ToArray();
                if (routed.Length > 0)
                {
                    _routedTiles.Clear();
                    _routedTiles.AddRange(routed);
                    _actionHighlight = true;
                }
                else
                {
                    Notification.Show(LocalResources.AbilityText_NOTARGETS);
                    MapModel.ActiveAction = null;
                }
            }
            else if (_actionHighlight)
            {
                _actionHighlight = false;
                _routedTiles.Clear();
                _attackTiles.Clear();
            }
            
            // Both background and overlay tile views receive the highlight flags, so either view
            // can draw them.
            foreach (var x in Tiles.Union(_mapLayer.Children.OfType<TileView>()))
            {
                x.IsRoute = _routedTiles.Contains(x.TileModel);
                x.IsAttackRoute = _attackTiles.Contains(x.TileModel);
            }
        }

        /// <summary>
        /// Removes every battle-assist marker from the map layer.
        /// </summary>
        public void ClearAssist()
        {
            foreach (var assist in _battleAssistTiles)
            {
                _mapLayer.RemoveChild(assist);
            }
            _battleAssistTiles.Clear();
        }

        /// <summary>
        /// Rebuilds the battle-assist markers from MapModel.BattleAssist: one sign per assist tile
        /// plus one arrow per direction. Directions map to sprites as 1 left-down, 2 down, 3
        /// right-down, 7 left-up, 8 up and 9 right-up; any other value keeps the up arrow.
        /// </summary>
        public void DrawBattleAssist()
        {
            foreach (var assist in _battleAssistTiles)
            {
                _mapLayer.RemoveChild(assist);
            }
            _battleAssistTiles.Clear();

            if (MapModel.BattleAssist.AssistTiles == null)
            {
                return;
            }

            foreach (var assist in MapModel.BattleAssist.AssistTiles)
            {
                var assistView = new DisplayObjectContainer() { Alpha = 0 };
                assistView.AddChild(new SpriteDisplayObject("map/battle_assist_sign"));
                _battleAssistTiles.Add(assistView);
                _mapLayer.AddChild(assistView);

                var tileView = _GetView(assist.Tile);
                assistView.X = tileView.X;
                // Markers sit 1 px above their tile's background view.
                assistView.Y = tileView.Y - 1;

                foreach (var dir in assist.Directions)
                {
                    var dirSprite = "map/battle_assist_arrow_up";
                    switch (dir)
                    {
                        case 1:
                            dirSprite = "map/battle_assist_arrow_left_down";
                            break;

                        case 2:
                            dirSprite = "map/battle_assist_arrow_down";
                            break;

                        case 3:
                            dirSprite = "map/battle_assist_arrow_right_down";
                            break;

                        case 7:
                            dirSprite = "map/battle_assist_arrow_left_up";
                            break;

                        case 8:
                            dirSprite = "map/battle_assist_arrow_up";
                            break;
                            
                        case 9:
                            dirSprite = "map/battle_assist_arrow_right_up";
                            break;
                    }

                    assistView.AddChild(new SpriteDisplayObject(dirSprite));
                }
            }

            // An immediate request shows the markers at full alpha and resets the flag. Otherwise
            // they fade in from 0 to 1 over 500 ms.
            if (MapModel.BattleAssist.Immediate)
            {
                MapModel.BattleAssist.Immediate = false;
                _battleAssistTiles.ForEach(x => x.Alpha = 1f);
            }
            else
            {
                var tweenManager = Game1.TweenManager;
                tweenManager.AnimateFloat(0, 1, 500, null,
                                              a =>
                                                  {
                                                      _battleAssistTiles.ForEach(x => x.Alpha = a);
                                                  });
            }
        }

        /// <summary>
        /// Asks the model for its next step and animates the result. Input is unlocked before the
        /// await; OnMapUpdateResult locks it again when the result has events to play.
        /// </summary>
        public async void UpdateState()
        {
            Game1.IsLocked = false;
            var updateResult = await MapModel.UpdateStateAsync();

            // Tutorial stage T3_4 delays a leading ThrowObject by one second before animating it.
            if (MapModel.TutorialStage == (int)TutorialStages.T3_4 && 
                updateResult.Children.Count() > 0 &&
                updateResult.Children.First().Type == MapEventType.ThrowObject)
            {
                Timer.Start(1000, () =>
                {
                    OnMapUpdateResult(updateResult);
                }, true);
            }
            else
            {
                OnMapUpdateResult(updateResult);
            }
        }

        /// <summary>
        /// Entry point for a model step. A null result is ignored, and any result type other than
        /// Normal ends the map instead of animating.
        /// </summary>
        public void OnMapUpdateResult(MapUpdateResult updateResult)
        {
            if (updateResult == null)
            {
                return;
            }
            if (updateResult.ResultType != MapUpdateResultType.Normal)
            {
                _OnMapEnd(updateResult);
                return;
            }

            if (!updateResult.DoNotAdvanceState)
            {
                // Input stays locked only while the result has events to play. OnDone links the
                // end of the animations to the next model step.
                Game1.IsLocked = updateResult.Children.Count() > 0;
                updateResult.OnDone = () => UpdateState();
                if (updateResult.ForceAdvance)
                {
                    // ForceAdvance requests the next model step at once, without waiting for the
                    // animations to finish.
                    updateResult.OnDone();
                }
            }

            // All top-level events start in the same loop, so they run at the same time.
            foreach (var e in updateResult.Children)
            {
                _OnMapEvent(e);
            }
        }
        
        /// <summary>
        /// Handles map results other than Normal. GameVictory marks the end-of-game portal in the
        /// statistics, shows the intro screen and then the end popup, and afterwards resets to a
        /// new MapModel(1), saves, and opens the main menu. Victory shows the victory popup, then
        /// locks input, saves and raises the Victory game event. Defeat shows the death popup and
        /// resets the same way as GameVictory.
        /// </summary>
        private void _OnMapEnd(MapUpdateResult updateResult)
        {
            if (updateResult.ResultType == MapUpdateResultType.GameVictory)
            {
                Game1.Instance.GameState.GameStatistics.UsedPortalEndOfGame = true;
                Game1.Instance.ScreenManager.ActivateIntroScreen(() =>
                EndGamePopup.Show(() =>
                {
                    Game1.Instance.GameState.Reset();
                    Game1.Instance.GameState.MapModel = new MapModel(1);
                    Game1.Instance.GameState.Save();
                    Game1.Instance.ScreenManager.ActivateMainMenuScreen();
                })
                , true);
                return;
            }


            if (updateResult.ResultType == MapUpdateResultType.Victory)
            {
                // The parent must be the MapScreen; any other parent throws InvalidCastException.
                var map = ((MapScreen) Parent).Interface;
                map.ShowVictoryPopup(() =>
                                    {
                                        Game1.IsLocked = true;
                                        Game1.Instance.GameState.Save();

                                        if (updateResult.ResultType == MapUpdateResultType.Victory)
                                        {
                                            Game1.Instance.RaiseGameEvent(GameEventType.Victory);
                                        }
                                    });
                return;
            }

            if (updateResult.ResultType == MapUpdateResultType.Defeat)
            {
                var gameStatistics = Game1.Instance.GameState.GameStatistics;
                int totalScore = gameStatistics.GetTotalScore();

                DeathPopup.Show(() =>
                                {
                                    Game1.Instance.GameState.Reset();
                                    Game1.Instance.GameState.MapModel = new MapModel(1);
                                    Game1.Instance.GameState.Save();
                                    Game1.Instance.ScreenManager.ActivateMainMenuScreen();
                                });
            }
        }

        /// <summary>
        /// The active character gets the normal frame and the temporary active character gets the
        /// red frame.
        /// </summary>
        private void _UpdateViewState()
        {
            foreach (var character in Characters)
            {
                character.IsFrameVisible = character.CharacterModel == MapModel.ActiveCharacter;
                character.IsRedFrameVisible = character.CharacterModel == MapModel.TempActiveCharacter;
            }
        }

        public override void DrawSpriteBatch(SpriteBatch spriteBatch, Color? color = null, float? scale = null, float? x = null, float? y = null)
        {
            // The map draws first; the popups and timers below run on the first draw only.
            base.DrawSpriteBatch(spriteBatch, color, scale, x, y);

            if (_once)
            {
                _once = false;

                // Show popup
                //
                if (MapModel.Level == 7 && MapModel.Round == 1)
                {
                    DescriptionPopup.Show(null, LocalResources.PopupText_RolanJoins, null, null, false);
                }

                if (MapModel.IsFirstBoss && MapModel.Round == 1)
                {
                    DescriptionPopup.Show(null, LocalResources.PopupText_FirstBoss, null, null, false);
                }
                if (MapModel.IsSecondBoss && MapModel.Round == 1)
                {
                    DescriptionPopup.Show(null, LocalResources.PopupText_SecondBoss, null, null, false);
                }
                if (MapModel.IsFinalBoss && MapModel.Round == 1)
                {
                    DescriptionPopup.Show(null, LocalResources.PopupText_FinalBoss, null, null, false);
                }
                if (MapModel.TutorialStage > (int)TutorialStage.Off)
                {
                    MapModel.Tutorial(MapModel.TutorialStage, true);
                }
                // After 1000 ms, an active character with turns left to skip loses one and the
                // model advances without player input. Battle assist is then set to false.
                Timer.Start(1000, () =>
                {
                    if (ActiveCharacter != null && ActiveCharacter.CharacterModel.SkipTurns > 0)
                    {
                        ActiveCharacter.CharacterModel.SkipTurns--;

                        UpdateState();
                    }
                    MapModel.BattleAssist.Set(false);
                }, true);
                if (Game1.Instance.GameState.MapModel.Level >= -1)
                {
                    if (!Game1.Instance.Persistent.IsMusicEnabled)
                    {
                        FullVersionPopup.Show(() =>
                        {

                        });
                    }
                }
            }
        }

        /// <summary>
        /// Clears the route highlight; Update removes the flags from the tiles on its next pass.
        /// </summary>
        public void ClearRouted()
        {
            _routedTiles.Clear();
        }

        /// <summary>
        /// Width of the non-hole background tiles in the tiles layer, compared with the width
        /// spanned by the other children of this container (all children after the first, the tiles
        /// layer). The larger value plus a 5 px margin is returned. No tiles, no other children or
        /// any exception gives 0. Example: tiles spanning 0 to 300 and other children spanning 310
        /// give 315.
        /// </summary>
        public float WidthWithoutHoles
        {
            get
            {
                try
                {
                    var tiles = _tilesLayer.Children.Where(x => x is TileView && ((TileView) x).TileModel.Type != TileType.Hole).ToArray();
                    if (tiles.Length == 0)
                    {
                        return 0;
                    }
                    // Each child's right edge is its X plus its scaled width.
                    var w = tiles.Max(x => x.X + x.Width*x.Scale) - tiles.Min(x => x.X);

                    var others = Children.Skip(1).ToArray();
                    if (others.Length == 0)
                    {
                        return 0;
                    }
                    var othersWidth = others.Max(x => x.X + x.Width * x.Scale) - others.Min(x => x.X);
                    return Math.Max(w, othersWidth) + 5;
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Same measurement as WidthWithoutHoles using Y and height, with a 10 px margin. When
        /// there is no child after the first, the height of the other children counts as 0.
        /// </summary>
        public float HeightWithoutHoles
        {
            get
            {
                try
                {
                    var tiles = _tilesLayer.Children.Where(x => x is TileView && ((TileView)x).TileModel.Type != TileType.Hole).ToArray();
                    if (tiles.Length == 0)
                    {
                        return 0;
                    }
                    var h = tiles.Max(x => x.Y + x.Height * x.Scale) - tiles.Min(x => x.Y);

                    var othersHeight = Children.Count() < 2 ? 0 :
                                       Children.Skip(1).Max(x => x.Y + x.Height * x.Scale) - Children.Skip(1).Min(x => x.Y);
                    return Math.Max(h, othersHeight) + 10;
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Shows the boss-dead popup for the current boss level at most once per Init. When the
        /// popup is not shown, onDone runs at once. When it is shown, onDone goes to the popup.
        /// </summary>
        public void ShowBossDeadPopup(Action onDone = null)
        {
            if (!_shouldShowBossDeadPopup)
            {
                if (onDone != null)
                {
                    onDone();
                }
                return;
            }
            _shouldShowBossDeadPopup = false;

            if (MapModel.IsFirstBoss)
            {
                DescriptionPopup.Show(null, LocalResources.PopupText_FirstBossIsDead, null, onDone, true);
                return;
            }
            if (MapModel.IsSecondBoss)
            {
                DescriptionPopup.Show(null, LocalResources.PopupText_SecondBossIsDead, null, onDone, true);
                return;
            }
            if (MapModel.IsFinalBoss)
            {
                DescriptionPopup.Show(null, LocalResources.PopupText_FinalBossIsDead, null, onDone, true);
                return;
            }

            if (onDone != null)
            {
                onDone();
            }
        }

        #endregion
    }
}
