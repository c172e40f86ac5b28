using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Common;
using VikingTales.Common.Display;
using VikingTales.Common.Model;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Screens;

namespace VikingTales.Common
{
    public partial class Game1
    {
        /// <summary>
        /// The back key; a handler that sets Cancel keeps the game from going back further.
        /// </summary>
        public event EventHandler<CancelEventArgs> AndroidPressBack;

        internal PlayerCharInfo PlayerInfo { get; set; }

        private bool _escapeDown;
        private bool _mouseDown;
        private Vector2 _mousePress;
        private long _mousePressTicks;
        private GestureType _mouseGesture;

        /// <summary>
        /// Registrar.Service must be set first: the saved settings and the saved game are loaded
        /// here, before Initialize.
        /// </summary>
        public Game1()
        {
            Instance = this;
            graphics = new GraphicsDeviceManager(this)
            {
                PreferredBackBufferWidth = 540,
                PreferredBackBufferHeight = 960,
                SupportedOrientations = DisplayOrientation.Portrait
            };
            graphics.PreparingDeviceSettings += prepareAction;
            graphics.DeviceCreated += (s, e) => _SetDisplayMetrics();
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
            Platform = Platform.Windows;
            IsDesktop = true;
            // A desktop window shows the game unscaled.
            Scale = 1;
            // MapScreen fits each map from the last zoom, so the first one starts from 1.
            ZoomScale = 1;

            Lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            Counter = new FrameCounter();
            TweenManager = new TweenManager();
            Components.Add(TweenManager);

            Persistent = new Persistent();
            Persistent.Load();
            CultureInfo = new CultureInfo(Persistent.CultureCode);
            IntroOnce = true;
            _networkCheckInterval = TimeSpan.FromSeconds(10);
            _updateScoreCheckInterval = TimeSpan.FromSeconds(30);
            // The world scores are asked for once at start.
            UpdateScoresPending = true;

            GameState = new GameState();
            GameState.Load();

            Activated += (s, e) => OnResume();
            Deactivated += (s, e) => OnPause();
        }

        /// <summary>
        /// Runs once the device exists, before Initialize lays out the first screen.
        /// </summary>
        private void _SetDisplayMetrics()
        {
            DisplayWidth = GraphicsDevice.PresentationParameters.BackBufferWidth;
            DisplayHeight = GraphicsDevice.PresentationParameters.BackBufferHeight;
            ScaledDisplayWidth = DisplayWidth / Scale;
            ScaledDisplayHeight = DisplayHeight / Scale;
            // One point is a pixel of the 320x568 layout that TargetWidth x TargetHeight doubles.
            ScreenPoint = Math.Min(ScaledDisplayWidth / (TargetWidth / 2), ScaledDisplayHeight / (TargetHeight / 2));
        }

        /// <summary>
        /// Hands this frame's touches, gestures, wheel and Escape key to the active screen.
        /// </summary>
        private void _HandleInput()
        {
            if (ScreenManager == null || _isPaused)
                return;

            var mapScreen = ScreenManager.ActiveScreen as MapScreen;
            foreach (var touch in TouchPanel.GetState())
                ScreenManager.OnTouch(new TouchGestureArgs(touch));

            while (TouchPanel.IsGestureAvailable)
            {
                var gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Pinch && mapScreen != null)
                {
                    var distance = Vector2.Distance(gesture.Position, gesture.Position2);
                    if (!_pinching)
                    {
                        _pinching = true;
                        _pinchInitialDistance = distance;
                        _startScale = mapScreen.MapView.Scale;
                        mapScreen.StartZoom();
                    }
                    _Zoom(mapScreen, _startScale * distance / _pinchInitialDistance);
                    continue;
                }
                if (gesture.GestureType == GestureType.PinchComplete && _pinching)
                {
                    _pinching = false;
                    mapScreen?.StopZoom();
                    continue;
                }
                ScreenManager.OnGesture(new TouchGestureArgs(gesture));
            }

            // DesktopGL turns no mouse button into touches or gestures, so the left button is
            // handed on as one touch, and as the gestures a finger would make: a press held still
            // for a second is a Hold, one moved more than 10 px drags, and a release that did
            // neither is a Tap. The gesture goes first, while a pressed button still holds it, so
            // that a screen opened by the click does not get it.
            var mouse = Mouse.GetState();
            if (IsDesktop && (_mouseDown || mouse.LeftButton == ButtonState.Pressed))
            {
                var position = mouse.Position.ToVector2();
                var state = !_mouseDown ? TouchLocationState.Pressed : mouse.LeftButton == ButtonState.Pressed ? TouchLocationState.Moved : TouchLocationState.Released;
                if (state == TouchLocationState.Pressed)
                {
                    _mousePress = position;
                    _mousePressTicks = Environment.TickCount64;
                    _mouseGesture = GestureType.None;
                }
                else if (_mouseGesture != GestureType.Hold && (_mouseGesture == GestureType.FreeDrag || Vector2.Distance(position, _mousePress) > 10))
                    _MouseGesture(_mouseGesture = state == TouchLocationState.Released ? GestureType.DragComplete : GestureType.FreeDrag, position);
                else if (_mouseGesture == GestureType.None && state == TouchLocationState.Released)
                    _MouseGesture(GestureType.Tap, position);
                else if (_mouseGesture == GestureType.None && Environment.TickCount64 - _mousePressTicks >= 1000)
                    _MouseGesture(_mouseGesture = GestureType.Hold, position);
                ScreenManager.OnTouch(new TouchGestureArgs(new TouchLocation(1, state, position)));
                _mouseDown = state != TouchLocationState.Released;
            }

            var wheel = mouse.ScrollWheelValue;
            if (wheel != _scrollWheelVal && mapScreen != null)
            {
                mapScreen.StartZoom();
                _Zoom(mapScreen, mapScreen.MapView.Scale * (float)Math.Pow(1.1, (wheel - _scrollWheelVal) / 120));
                mapScreen.StopZoom();
            }
            _scrollWheelVal = wheel;

            var escapeDown = Keyboard.GetState().IsKeyDown(Keys.Escape);
            if (escapeDown && !_escapeDown)
                PressBack();
            _escapeDown = escapeDown;
        }

        /// <summary>
        /// The newest handler hears the back key first; one that sets Cancel keeps it from the
        /// older ones.
        /// </summary>
        internal void PressBack()
        {
            var args = new CancelEventArgs();
            foreach (EventHandler<CancelEventArgs> handler in AndroidPressBack?.GetInvocationList().Reverse() ?? Enumerable.Empty<Delegate>())
            {
                handler(this, args);
                if (args.Cancel)
                    return;
            }
        }

        private void _MouseGesture(GestureType type, Vector2 position)
        {
            ScreenManager.OnGesture(new TouchGestureArgs(new GestureSample(type, TimeSpan.Zero, position, Vector2.Zero, Vector2.Zero, Vector2.Zero)));
        }

        /// <summary>
        /// The map zooms between half and three times the scale that fits it to the display.
        /// </summary>
        private void _Zoom(MapScreen mapScreen, float scale)
        {
            mapScreen.ModifyZoom(scale - mapScreen.MapView.Scale, ZoomScale / 2, MathHelper.Clamp(scale, ZoomScale / 2, ZoomScale * 3));
        }
    }
}
