/*
 * Shows the level map as layered children: a background fitted to cover the display (normal or
 * boss), three parallax layers, the map view, the map interface and a full-screen loading image.
 * Update repositions the parallax layers each frame from how far the map is panned away from its
 * centred position. Touch input drags the map within bounds that grow with the level, and
 * StartZoom, ModifyZoom and StopZoom are meant to be called in that order, since ModifyZoom works
 * from the values StartZoom records. Victory, Defeat, Generate and Test events rebuild the map:
 * the view is built on a background task, then swapped in, saved and re-centred on the main thread
 * while the loading image covers the screen.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Common;
using VikingTales.Common.Display;
using VikingTales.Common.Model;
using VikingTales.Common.View;

namespace VikingTales.Common.Screens
{
    internal class MapScreen : BaseScreen
    {
        /// <summary>
        /// Replaced by a new instance on each rebuild, so other objects are repointed to the
        /// current view in the rebuild callback.
        /// </summary>
        private MapView _mapView;
        private MapInterface _mapInterface;

        private readonly SpriteDisplayObject _loading;
        private readonly SpriteDisplayObject _normalBg;
        private readonly SpriteDisplayObject _bossBg;

        /// <summary>
        /// Set when a touch is pressed, and cleared on release, on a vertical drag gesture or while
        /// zooming. A drag can only start while it is set.
        /// </summary>
        private bool _pressed;
        private bool _isDragging;
        /// <summary>
        /// Touch position at press time. Moves are measured against it.
        /// </summary>
        private Vector2 _dragStart;
        /// <summary>
        /// Holds the map centre when a drag starts, but the map's top-left position when a zoom
        /// starts.
        /// </summary>
        private Vector2 _mapPos;

        /// <summary>
        /// Map scale captured by StartZoom. ModifyZoom measures every scale change against it.
        /// </summary>
        private float _zoom;
        /// <summary>
        /// Top-left position that would centre the map at the scale captured by StartZoom.
        /// </summary>
        private Vector2 _target;

        private bool _isZooming;

        /// <summary>
        /// Static mirror of _isDragging, so it can be read without a screen reference. OnGesture
        /// ignores gestures while it is set.
        /// </summary>
        public static bool IsDragging { get; set; }

        private readonly List<SpriteDisplayObject> _bgs = new List<SpriteDisplayObject>();
        private readonly List<DisplayObject> _parallaxes = new List<DisplayObject>();

        public MapScreen()
        {
            _normalBg = new SpriteDisplayObject("bgs/bg")
            {
                IgnoreGlobalScale = true,
                IsPixelArt = false
            };

            // Cover fit: the larger of the width and height ratios makes the image fill both
            // dimensions. Example: a 1920x1080 display and a 1024x768 sprite give 1.875 and 1.406,
            // so the scale is 1.875*1.02 = 1.9125.
            float s = Math.Max(Game1.Instance.DisplayWidth / _normalBg.SpriteFrame.Size.X,
                Game1.Instance.DisplayHeight / _normalBg.SpriteFrame.Size.Y);
            _normalBg.Scale = s * 1.02f;
            // Any overflow past the display is split in half and shifted left or up, so the image
            // stays centred.
            float x = (float) Math.Round(_normalBg.Scale * _normalBg.Width - Game1.Instance.DisplayWidth);
            float y = (float) Math.Round(_normalBg.Scale * _normalBg.Height - Game1.Instance.DisplayHeight);
            if (x > 0)
            {
                _normalBg.X = -x / 2;
            }
            if (y > 0)
            {
                _normalBg.Y = -y / 2;
            }

            AddChild(_normalBg);

            // Shares the normal background's scale and offset, so the two can be swapped in place
            // by visibility alone.
            _bossBg = new SpriteDisplayObject("bgs/bg_boss")
            {
                IgnoreGlobalScale = true,
                Scale = _normalBg.Scale,
                Visible = false
            };
            
            AddChild(_bossBg, _normalBg.X, _normalBg.Y);

            _normalBg.Priority = _bossBg.Priority = -1;

            // Each parallax sprite is wrapped in a container, which Update scales and moves. List
            // order matters because Update picks each layer's factor by index.
            foreach (string level in new[] {"bgs/parallax_level1", "bgs/parallax_level2", "bgs/parallax_level3"})
            {
                var sprite = new SpriteDisplayObject(level);
                var container = new DisplayObjectContainer();
                container.AddChild(sprite);
                AddChild(container);
                _parallaxes.Add(container);
            }

            MapModel model = Game1.GameState.MapModel;
            _mapView = new MapView(model)
            {
                Priority = 1
            };
            AddChild(_mapView);
            // Fits the new view's scale before it is centred on screen.
            UpdateZoomScale();
            _normalBg.Visible = !model.IsBossLevel;
            _bossBg.Visible = model.IsBossLevel;

            // center map
            _mapView.CenterX = Game1.ScaledDisplayWidth / 2f;
            _mapView.CenterY = Game1.ScaledDisplayHeight / 2f;

            Game1.Instance.GameState.MapModel = model;
            // Lets the view request an animated recentre through _CenterMapView.
            _mapView.OnCenter = _CenterMapView;

            _mapInterface = new MapInterface(model)
            {
                MapView = _mapView,
                Priority = 2
            };
            AddChild(_mapInterface);

            // Fitted to cover the display the same way as the background. It sits above everything
            // and stays hidden until a rebuild starts.
            _loading = new SpriteDisplayObject("loading_mini")
            {
                IgnoreGlobalScale = true,
                Priority = 10
            };
            float scale = Math.Max(Game1.Instance.DisplayWidth / _loading.SpriteFrame.Size.X,
                Game1.Instance.DisplayHeight / _loading.SpriteFrame.Size.Y);
            _loading.Scale = scale * 1.02f;
            x = (float) Math.Round(_loading.Scale * _loading.Width - Game1.Instance.DisplayWidth);
            y = (float) Math.Round(_loading.Scale * _loading.Height - Game1.Instance.DisplayHeight);
            if (x > 0)
            {
                _loading.X = -x / 2;
            }
            if (y > 0)
            {
                _loading.Y = -y / 2;
            }

            AddChild(_loading);
            _loading.Visible = false;
        }

        public MapView MapView
        {
            get { return _mapView; }
        }

        public MapInterface Interface
        {
            get { return _mapInterface; }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Screen centre. Desktop uses the unscaled display size, the same choice
            // _CenterMapView and StartZoom make.
            Vector2 offset = new Vector2(Game1.ScaledDisplayWidth / 2, Game1.ScaledDisplayHeight / 2);

            if (Game1.IsDesktop)
            {
                offset = new Vector2(Game1.DisplayWidth / 2, Game1.DisplayHeight / 2);
            }

            Vector2 pos = new Vector2(_mapView.X, _mapView.Y);
            // Top-left position that would centre the map. Relative is how far the player has
            // panned away from that.
            Vector2 pivot = new Vector2(offset.X - _mapView.WidthWithoutHoles / 2 * _mapView.Scale,
                offset.Y - _mapView.HeightWithoutHoles / 2 * _mapView.Scale);
            Vector2 relative = pos - pivot;

            var scale = _mapView.Scale;
            // update parallaxes
            for (var i = 0; i < _parallaxes.Count; i++)
            {
                var parallax = _parallaxes[i];

                // Factors of 0.5, 0.25 and 0.1 of the map scale. A layer with a smaller factor is
                // drawn smaller and shifts less, because its shift is relative times factor.
                // Example: with relative.X 100, layer 0 shifts 50 and layer 2 shifts 10.
                switch (i)
                {
                    case 0:
                        parallax.Scale = scale*0.5f;
                        break;
                    case 1:
                        parallax.Scale = scale*0.25f;
                        break;
                    case 2:
                        parallax.Scale = scale*0.1f;
                        break;
                }
                // Centres the scaled layer on screen, then adds the scaled pan offset.
                parallax.X = (Game1.Instance.ScaledDisplayWidth - parallax.Width*parallax.Scale) / 2 +
                             relative.X*parallax.Scale/scale;
                parallax.Y = (Game1.Instance.ScaledDisplayHeight - parallax.Height*parallax.Scale) / 2 +
                             relative.Y*parallax.Scale / scale;
            }
        }

        /// <summary>
        /// Being async void, this returns to the caller at the first await. The loading image stays
        /// up and the interface stays hidden until the rebuild task finishes on the main thread.
        /// </summary>
        public override async void OnGameEvent(GameEvent gameEvent)
        {
            // always pass first
            base.OnGameEvent(gameEvent);

            if (gameEvent.EventType == GameEventType.Victory || gameEvent.EventType == GameEventType.Defeat)
            {
                _loading.Visible = true;
                _mapInterface.Visible = false;
                await _UpdateMapAsync(gameEvent.EventType);
                _mapInterface.Visible = true;
                _loading.Visible = false;
            }
            else if (gameEvent.EventType == GameEventType.Generate)
            {
                _loading.Visible = true;
                _mapInterface.Visible = false;
                await _UpdateMapAsync(GameEventType.Generate);
                _mapInterface.Visible = true;
                _loading.Visible = false;
            }
            else if (gameEvent.EventType == GameEventType.Test)
            {
                _loading.Visible = true;
                _mapInterface.Visible = false;
                await _UpdateMapAsync(GameEventType.Test);
                _mapInterface.Visible = true;
                _loading.Visible = false;
            }
        }

        /// <summary>
        /// v is the point to bring to screen centre. Off desktop it is divided by Game1.Scale
        /// first. The map is tweened by the gap between centre and point over 800 ms with quadratic
        /// ease-in-out.
        /// </summary>
        private void _CenterMapView(Vector2 v)
        {
            Vector2 offset = new Vector2(Game1.ScaledDisplayWidth / 2, Game1.ScaledDisplayHeight / 2);

            if (Game1.IsDesktop)
            {
                offset = new Vector2(Game1.DisplayWidth / 2, Game1.DisplayHeight / 2);
            }

            Vector2 toCenter = offset - v / Game1.Scale;

            if (Game1.IsDesktop)
            {
                toCenter = offset - v;
            }

            Vector2 pos = new Vector2(_mapView.X, _mapView.Y);
            Vector2 newPos = pos + toCenter;

            Game1.TweenManager.AnimateVector(pos, newPos, 800, TinyTween.ScaleFuncs.QuadraticEaseInOut,
                vc =>
                {
                    _mapView.X = vc.X;
                    _mapView.Y = vc.Y;
                }, () => { });
        }

        private Task _UpdateMapAsync(GameEventType eventType)
        {
            // delete map
            RemoveChild(_mapView, true);

            // The new level is built on a thread-pool task and put in on the main thread, so the
            // caller's await returns only after the map is replaced and saved.
            return Task.Factory.StartNew(() =>
            {
                // recreate map
                MapModel model = _mapView.MapModel;
                // Victory advances one level and Test always loads level 9. Defeat and Generate
                // rebuild the same level as a fresh model.
                if (eventType == GameEventType.Victory)
                {
                    model = new MapModel(model.Level + 1);
                }
                else if (eventType == GameEventType.Test)
                {
                    model = new MapModel(9);
                }
                else
                {
                    model = new MapModel(model.Level);
                }
                // Only the view's construction runs on the worker thread. Everything that touches
                // the screen graph is queued to the main thread.
                var mapView = new MapView(model)
                {
                    Priority = 1
                };
                // Completed at the end of the main-thread callback. Unwrap turns the nested task
                // into one that finishes only when SetResult runs.
                var replaced = new TaskCompletionSource<bool>();
                Dependency.Registrar.Service.BeginInvokeOnMainThread(() =>
                {
                    _mapView = mapView;
                    _mapView.OnCenter = _CenterMapView;

                    _normalBg.Visible = !model.IsBossLevel;
                    _bossBg.Visible = model.IsBossLevel;

                    // The model is stored before Save, so the save records the new level.
                    Game1.Instance.GameState.MapModel = model;
                    Game1.Instance.GameState.Save();

                    _mapInterface.Visible = true;

                    // Old arrows are dropped, and the interface is pointed at the new model and
                    // view before the view is added back.
                    _mapInterface.ClearArrows();

                    _mapInterface.MapModel = model;
                    _mapInterface.MapView = _mapView;

                    InsertChild(1, _mapView);
                    // Must run after _mapView is reassigned, since it reads and scales the current
                    // view.
                    UpdateZoomScale();

                    Game1.ScreenManager.ShowScreenFlash();

                    // center map
                    _mapView.CenterX = Game1.ScaledDisplayWidth / 2f;
                    _mapView.CenterY = Game1.ScaledDisplayHeight / 2f;
                    replaced.SetResult(true);
                });
                return replaced.Task;
            }).Unwrap();
        }

        public override void OnGesture(TouchGestureArgs args)
        {
            base.OnGesture(args);

            // Gestures that are already handled, or that arrive during a drag, are ignored. A
            // vertical drag cancels the pending press, so later moves cannot start a map drag.
            if (_mapView == null || args.IsHandled )
            {
                return;
            }

            if (IsDragging)
            {
                return;
            }

            if (args.Gesture.GestureType == GestureType.VerticalDrag)
            {
                _pressed = false;
            }
        }

        public override void OnTouch(TouchGestureArgs state)
        {
            base.OnTouch(state);

            // Zooming cancels any drag or press but does not return. The press checks below still
            // run.
            if (_isZooming)
            {
                _isDragging = false;
                IsDragging = false;
                _pressed = false;
            }

            if (_mapView == null || state.IsHandled)
            {
                _isDragging = false;
                IsDragging = false;
                return;
            }

            if (state.Touch.State == TouchLocationState.Pressed)
            {
                _dragStart = state.Touch.Position;
                _pressed = true;
            }
            if (state.Touch.State == TouchLocationState.Released)
            {
                _isDragging = false;
                IsDragging = false;
                _pressed = false;
            }
            if (state.Touch.State == TouchLocationState.Moved)
            {
                if (_pressed)
                {
                    Vector2 diff = state.Touch.Position - _dragStart;
                    // Movement over 10 units starts a drag. That first move only records the start
                    // centre and clears the routed path, and later moves pan the map.
                    if (diff.Length() > 10 && !_isDragging)
                    {
                        _isDragging = true;
                        IsDragging = true;
                        _mapPos = new Vector2(_mapView.CenterX, _mapView.CenterY);
                        _mapView.ClearRouted();
                    }
                    else if (_isDragging)
                    {
                        // Bounds keep the centre within n*ZoomScale/3 of screen centre. n = 500 +
                        // 500*(Level/5) uses integer division: levels 0–4 give 500, 5–9 give 1000,
                        // and so on. Example: level 7 at ZoomScale 1.5 allows ±500.
                        float zoomScale = Game1.ZoomScale/3f;

                        Vector2 pos = new Vector2(Game1.ScaledDisplayWidth/2f, Game1.ScaledDisplayHeight/2f);

                        int n = 500 + 500*(Game1.Instance.GameState.MapModel.Level/5);

                        float maxX = pos.X + n*zoomScale;
                        float minX = pos.X - n*zoomScale;
                        float maxY = pos.Y + n*zoomScale;
                        float minY = pos.Y - n*zoomScale;

                        // The touch offset is divided by GlobalScale to convert it to this
                        // screen's units, then clamped on each axis.
                        _mapView.CenterX = Math.Max(minX, Math.Min(maxX, (_mapPos.X + diff.X / GlobalScale)));
                        _mapView.CenterY = Math.Max(minY, Math.Min(maxY, (_mapPos.Y + diff.Y / GlobalScale)));
                    }
                }
            }
        }

        /// <summary>
        /// Starts from the stored zoom, measures the map's width without holes, and rescales so
        /// that width fills 90% of the display. Example: a 2000-unit width on a 1000-unit display
        /// gives a factor of 0.45. The result is written back as the global zoom.
        /// </summary>
        public void UpdateZoomScale()
        {
            _mapView.Scale = Game1.ZoomScale;
            float width = _mapView.WidthWithoutHoles*_mapView.GlobalScale;
            float scale = Game1.DisplayWidth/width*0.90f;
            _mapView.Scale *= scale;
            Game1.ZoomScale = _mapView.Scale;
        }

        /// <summary>
        /// Clears the press so a pinch cannot turn into a drag, and records the starting position,
        /// scale and centred target for ModifyZoom.
        /// </summary>
        public void StartZoom()
        {
            _pressed = false;
            _isZooming = true;
            _mapPos = new Vector2(_mapView.X,_mapView.Y);
            _zoom = _mapView.Scale;

            Vector2 offset = new Vector2(Game1.ScaledDisplayWidth/2, Game1.ScaledDisplayHeight/2);

            if (Game1.IsDesktop)
            {
                offset = new Vector2(Game1.DisplayWidth/2, Game1.DisplayHeight/2);
            }

            _target = new Vector2(offset.X - _mapView.WidthWithoutHoles / 2 * _mapView.Scale,
                offset.Y -
                _mapView.HeightWithoutHoles/2*_mapView.Scale);
        }

        /// <summary>
        /// Applies the new scale, then places the map from the values recorded at zoom start. When
        /// zooming out, mult is the fraction of the way down to minZoom (at least 0.01), moving the
        /// map toward the centred target. When zooming in, mult is negative and clamped at -1.1.
        /// Example: start 2, min 1, new 1.5 gives mult 0.5, so the map moves halfway to the target.
        /// </summary>
        public void ModifyZoom(float diff, float minZoom, float zoomScale)
        {
            _mapView.Scale = zoomScale;
            if (_zoom == _mapView.Scale)
            {
                return;
            }

            Vector2 v = _target - _mapPos;

            float original = _zoom == minZoom ? 5f : _zoom - minZoom;

            float mult = _mapView.Scale < _zoom
                ? (float) Math.Max(0.01, (_zoom - _mapView.Scale)/(_zoom - minZoom))
                : (float) Math.Max(-1.1, (_zoom - _mapView.Scale)/original);

            // Adds half the change in scaled size, so the scaling happens about the map's middle
            // rather than its corner.
            _mapView.X = _mapPos.X + v.X*mult + _mapView.WidthWithoutHoles*(_zoom - _mapView.Scale)/2;
            _mapView.Y = _mapPos.Y + v.Y*mult + _mapView.HeightWithoutHoles*(_zoom - _mapView.Scale)/2;
        }

        /// <summary>
        /// Ends zoom mode so touches can press and drag again.
        /// </summary>
        public void StopZoom()
        {
            _isZooming = false;
        }


        /// <summary>
        /// Places the map's top-left so it sits centred. Desktop recomputes this from the unscaled
        /// display size and GlobalScale instead of Scale.
        /// </summary>
        public void ResetMapView()
        {
            Vector2 offset = new Vector2(Game1.ScaledDisplayWidth / 2f, Game1.ScaledDisplayHeight / 2f);
            
            _mapView.X = offset.X - _mapView.WidthWithoutHoles / 2 * _mapView.Scale;
            _mapView.Y = offset.Y - _mapView.HeightWithoutHoles / 2 * _mapView.Scale;

            if (Game1.IsDesktop)
            {
                offset = new Vector2(Game1.DisplayWidth/2f, Game1.DisplayHeight/2f);

                _mapView.X = offset.X - _mapView.WidthWithoutHoles/2*_mapView.GlobalScale;
                _mapView.Y = offset.Y - _mapView.HeightWithoutHoles/2*_mapView.GlobalScale;
            }
        }
    }
}
