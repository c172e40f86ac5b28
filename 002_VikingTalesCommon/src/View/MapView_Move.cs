using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Common;
using VikingTales.Common.Display;
using VikingTales.Common.Model;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.View.Characters;

namespace VikingTales.Common.View
{
    internal partial class MapView
    {
        private readonly Queue<Action> _queuedActions = new Queue<Action>();

        /// <summary>
        /// The top-left position that stands the view on the tile: centred across it, with its
        /// bottom edge a little below the tile's middle (objects sit a bit higher than
        /// characters).
        /// </summary>
        public Vector2 TileToObjectPosition(TileModel tile, DisplayObject view, bool isObject = false)
        {
            var tileView = _GetView(tile);
            return new Vector2(tileView.X + (TileView.TextureWidth - view.Width) / 2,
                               tileView.Y + TileView.TextureTrueHeight / 2 + (isObject ? 2 : 5) - view.Height);
        }

        /// <summary>
        /// Shows what create makes over the active character for 3 seconds, then runs onDone;
        /// actions queued meanwhile wait their turn.
        /// </summary>
        public void PerformQueueAction(Func<DisplayObject> create, Action onDone)
        {
            Action perform = () =>
            {
                var obj = create();
                var character = _GetView(MapModel.ActiveCharacter) ?? Characters.First();
                AddChild(obj, character.X, character.Y - obj.Height);
                obj.Priority = 5;
                Timer.Start(3000, () =>
                {
                    RemoveChild(obj);
                    onDone?.Invoke();
                    lock (_queuedActions)
                    {
                        _queuedActions.Dequeue();
                        if (_queuedActions.Count == 0)
                        {
                            return;
                        }
                    }
                    _queuedActions.Peek()();
                });
            };

            lock (_queuedActions)
            {
                _queuedActions.Enqueue(perform);
                if (_queuedActions.Count > 1)
                {
                    return;
                }
            }
            perform();
        }

        /// <summary>
        /// Walks the view one tile at a time along the route (stepDuration is the time per tile).
        /// At the end a hero is handed to the model as having moved there, and what that brings
        /// (pick-ups, the way up) plays after this event.
        /// </summary>
        private void _MoveCharacter(CharacterView view, List<TileModel> route, MapEventArgs nextArgs, int index, float? stepDuration, Action onDone, MapEventArgs e)
        {
            var player = view.CharacterModel as PlayerCharacterModel;
            if (index >= route.Count)
            {
                view.UpdatePosition();
                var result = player == null ? null : MapModel.PlayerMoved(player, e.TargetTile);
                if (result != null)
                {
                    result.Children.ToArray().ForEach(x => e.AddChild(x));
                }
                onDone();
                return;
            }

            if (player != null)
            {
                Game1.SoundManager.PlaySound(new[] { Game1.SOUND_STEPS1, Game1.SOUND_STEPS2, Game1.SOUND_STEPS3 }.Random(), false);
            }

            Game1.TweenManager.AnimateVector(new Vector2(view.X, view.Y), view.GetTilePosition(route[index]), stepDuration ?? 200, null,
                                             v =>
                                             {
                                                 view.X = v.X;
                                                 view.Y = v.Y;
                                             },
                                             () => _MoveCharacter(view, route, nextArgs, index + 1, stepDuration, onDone, e));
        }
    }
}
