using Microsoft.Xna.Framework;
using VikingTales.Common.Display;
using VikingTales.Common.Localization;

namespace VikingTales.Common.Screens
{
    internal partial class IntroScreen
    {
        /// <summary>
        /// Starts the next frame: its picture pans and zooms inside the frame's window from the
        /// Start to the End values, with its story text and, in the intro, its own sound.
        /// </summary>
        private void _Advance()
        {
            var info = _frames[_index++];
            var window = _frameImage == null ? null : _frameImage.Parent;
            if (window == null)
            {
                // The picture is clipped to the frame's rectangle and drawn under the frame.
                window = new DisplayObjectContainer { ClipWidth = _frame.Width*_frameScale, ClipHeight = _frame.Height*_frameScale };
                AddChild(window, _frame.X, _frame.Y);
            }
            else
                window.RemoveChild(_frameImage);

            _frameImage = new SpriteDisplayObject(_endingMode ? "intro/end_01" : string.Format("intro/frame_{0:00}", _index))
            {
                Scale = _frameScale*info.StartScale
            };
            window.AddChild(_frameImage, -info.StartX*_frameScale, -info.StartY*_frameScale);
            _storyText.Text = _endingMode ? LocalResources.Intro_end_01
                : LocalResources.ResourceManager.GetString(string.Format("Intro_{0:00}", _index), LocalResources.Culture);
            if (!_endingMode)
                Game1.SoundManager.PlaySound(string.Format(Game1.SOUND_INTRO_TEMPLATE, _index));

            _IsBusy = true;
            TweenFloat(info.StartScale, info.EndScale, info.Duration, s => _frameImage.Scale = _frameScale*s);
            TweenVector(new Vector2(info.StartX, info.StartY), new Vector2(info.EndX, info.EndY), info.Duration,
                v => { _frameImage.X = -v.X*_frameScale; _frameImage.Y = -v.Y*_frameScale; }, () => _IsBusy = false);
        }
    }
}
