/*
 * Plays a panning picture story: the ten-frame intro, or in ending mode a single frame with the
 * win sound. The constructor picks the frame list, builds the black backdrop, the picture frame,
 * the story text and the tap hint, and then calls _Advance for the first step. In OnGesture, a Tap
 * or Hold first stops every running tween where it is if _IsBusy is set. A Hold, or any gesture
 * once _index has reached the end of the frames, calls _onDone. Otherwise a Tap calls _Advance
 * again.
 */
using System;
using static System.Extensions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VikingTales.Common.Common.Controls;
using VikingTales.Common.Common.Display;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;
using TinyTween;

namespace VikingTales.Common.Screens
{
    internal partial class IntroScreen : BaseScreen
    {
        private SpriteDisplayObject _frameImage;
        private SpriteDisplayObject _frame;
        private TextBlock _storyText;
        private TextBlock _tapHint;
        /// <summary>
        /// OnGesture treats _index equal to _frames.Length as the end of the sequence.
        /// </summary>
        private int _index;
        /// <summary>
        /// Records the frame's scale right after it is set to ScreenPoint.
        /// </summary>
        private float _frameScale;
        /// <summary>
        /// When set, the next Tap or Hold first stops all tweens with StopBehavior.AsIs, leaving
        /// animated objects where they are.
        /// </summary>
        private bool _IsBusy;
        private readonly IntroFrameInfo[] _frames;
        /// <summary>
        /// Called exactly once per gesture that ends the sequence, and never by this class on its
        /// own.
        /// </summary>
        private readonly Action _onDone;
        private readonly bool _endingMode;

        public IntroScreen(Action onDone, bool endingMode = false)
        {
            _endingMode = endingMode;
            _onDone = onDone;

            if (endingMode)
            {
                // The ending has a single frame, so the first tap after it runs calls _onDone.
                // Durations are tween milliseconds, and StartX/EndX are pan offsets.
                _frames = new[]
                {
                    new IntroFrameInfo()
                    {
                        StartX = 3,
                        StartY = 6,
                        StartScale = 1.08f,
                        Duration = 5800,
                        EndX = 25,
                        EndY = 24,
                        EndScale = 0.91f,
                    },
                };
                // Only ending mode starts a sound here; the intro branch starts none.
                Game1.SoundManager.PlaySound(Game1.SOUND_WIN, true);
            }
            else
            {


                // Ten frames with durations of 2000 or 4000, each giving its own start and end pan
                // and scale.
                _frames = new[]
                {
                    new IntroFrameInfo()
                    {
                        StartX = 25,
                        StartY = 23,
                        StartScale = 0.92f,
                        Duration = 4000,
                        EndX = 0,
                        EndY = 0,
                        EndScale = 1.13f,
                    },
                    new IntroFrameInfo()
                    {
                        StartX = 25,
                        StartY = 0,
                        StartScale = 1f,
                        Duration = 4000,
                        EndX = 7,
                        EndY = 25,
                        EndScale = 1f,
                    },
                    new IntroFrameInfo()
                    {
                        StartX = 17,
                        StartY = 14,
                        StartScale = 1f,
                        Duration = 2000,
                        EndX = 9,
                        EndY = 26,
                        EndScale = 1f,
                    },
                    new IntroFrameInfo()
                    {
                        StartX = 14,
                        StartY = 23,
                        StartScale = 1f,
                        Duration = 4000,
                        EndX = 25,
                        EndY = 16,
                        EndScale = 0.93f,
                    },
                    new IntroFrameInfo()
                    {
                        StartX = 23,
                        StartY = 3,
                        StartScale = 1f,
                        Duration = 2000,
                        EndX = 3,
                        EndY = 3,
                        EndScale = 1.1f,
                    },
                    new IntroFrameInfo()
                    {
                        StartX = 20,
                        StartY = 29,
                        StartScale = 0.94f,
                        Duration = 4000,
                        EndX = 23,
                        EndY = 18,
                        EndScale = 1.04f,
                    },
                    new IntroFrameInfo()
                    {
                        StartX = 27,
                        StartY = 25,
                        StartScale = 1f,
                        Duration = 4000,
                        EndX = 7,
                        EndY = 25,
                        EndScale = 1f,
                    },
                    new IntroFrameInfo()
                    {
                        StartX = 10,
                        StartY = 27,
                        StartScale = 1f,
                        Duration = 4000,
                        EndX = 25,
                        EndY = 17,
                        EndScale = 0.92f,
                    },
                    new IntroFrameInfo()
                    {
                        StartX = 17,
                        StartY = 11,
                        StartScale = 1f,
                        Duration = 2000,
                        EndX = 27,
                        EndY = 22,
                        EndScale = 0.9f,
                    },
                    new IntroFrameInfo()
                    {
                        StartX = 3,
                        StartY = 10,
                        StartScale = 1.08f,
                        Duration = 4000,
                        EndX = 24,
                        EndY = 22,
                        EndScale = 0.93f,
                    },
                };
            }

            var bg = new RectangleShape(Game1.ScaledDisplayWidth, Game1.ScaledDisplayHeight, Color.Black)
            {
                IsFilled = true
            };
            AddChild(bg);

            // The decorative frame is scaled by ScreenPoint like the rest of the layout.
            _frame = new SpriteDisplayObject("intro/frame")
            {
                Priority = 1,
                Scale = Game1.ScreenPoint
            };
            _frameScale = _frame.Scale;
            AddChild(_frame);
            // Centres the frame by halving the space left once its scaled width is taken from the
            // screen width.
            _frame.X = (Game1.ScaledDisplayWidth - _frame.Width*_frame.Scale)/2;

            _storyText = new TextBlock(Game1.ScaledDisplayWidth*0.8f)
            {
                TextColor = "cfa958".ToColor(),
                FontSize = 16*Game1.ScreenPoint,
                //пример текста
                Text = "...Это была тихая летняя ночь, наполненная разлитым светом луны..."
            };
            // The story text starts at the frame's scaled bottom edge, indented 10% like the hint.
            AddChild(_storyText, 0.1f*Game1.ScaledDisplayWidth, _frame.Height*_frame.Scale + 0*Game1.ScreenPoint);

            _tapHint = new TextBlock(Game1.ScaledDisplayWidth*0.8f)
            {
                TextColor = "5f461b".ToColor(),
                FontSize = 14*Game1.ScreenPoint,
                Text = LocalResources.Intro_Tap,
                TextHAlignment = TextHAlignment.Center
            };
            // Y 0 is a placeholder; Update moves the hint to the bottom every frame.
            AddChild(_tapHint, 0.1f*Game1.ScaledDisplayWidth, 0);

            _Advance();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // Recomputed every frame because the hint's height follows its text; this keeps its
            // bottom 5 points above the screen's bottom.
            _tapHint.Y = Game1.ScaledDisplayHeight - _tapHint.Height - 5*Game1.ScreenPoint;
        }

        public override void OnGesture(TouchGestureArgs args)
        {
            base.OnGesture(args);
            if (args.IsHandled) return;
            // Every other gesture type is ignored, and so is one a child control has already
            // handled.
            if ((args.Gesture.GestureType != GestureType.Hold) && (args.Gesture.GestureType != GestureType.Tap))
                return;

            if (_IsBusy)
            {
                Tweens.ForEach(x => x.Stop(StopBehavior.AsIs));
            }

            // A Hold skips straight to the end. Example: with ten intro frames, a Tap when _index
            // is 10 also finishes, while a Tap at 3 advances.
            if ((_index == _frames.Length) || (args.Gesture.GestureType == GestureType.Hold))
            {
                _onDone();
                return;
            }

            if (args.Gesture.GestureType == GestureType.Tap)
            {
                _Advance();
            }
        }

        /// <summary>
        /// One frame's start and end position and scale, plus its duration.
        /// </summary>
        private struct IntroFrameInfo
        {
            public float StartX;
            public float StartY;
            public float EndX;
            public float EndY;
            public float StartScale;
            public float EndScale;
            public float Duration;
        }
    }
}
