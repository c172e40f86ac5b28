using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TexturePackerLoader
{
    /// <summary>
    /// Steps through the frames of one animation, one frame every timePerFrame milliseconds.
    /// </summary>
    public class AnimationManager
    {
        private readonly SpriteSheet _spriteSheet;
        private readonly string[] _frames;
        private readonly float _timePerFrame;
        private int _currentFrame;
        private double _elapsed;

        public AnimationManager(SpriteSheet spriteSheet, string[] frames, float timePerFrame)
        {
            _spriteSheet = spriteSheet;
            _frames = frames;
            _timePerFrame = timePerFrame;
        }

        public int CurrentFrame
        {
            get { return _currentFrame; }
            set
            {
                _currentFrame = value;
                _elapsed = 0;
            }
        }

        public SpriteFrame CurrentSprite { get { return _spriteSheet.Sprite(_frames[_currentFrame]); } }

        public SpriteEffects CurrentSpriteEffects { get; set; }

        /// <summary>
        /// Moves on at most one frame per update, wrapping to the first frame after the last.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            _elapsed += gameTime.ElapsedGameTime.TotalMilliseconds;
            if (_elapsed < _timePerFrame) return;
            _elapsed -= _timePerFrame;
            _currentFrame = (_currentFrame + 1) % _frames.Length;
        }

        /// <summary>
        /// The frames of an animation: the first frame's name, then the names that continue its
        /// trailing number with the same width ("_0", "_1"...; "frame0001", "frame0002"...) for as
        /// long as the sheet holds them. A name with no trailing number is a single frame.
        /// </summary>
        public static string[] GetFrames(SpriteSheet spriteSheet, string firstFrame)
        {
            var frames = new List<string> { firstFrame };
            var match = Regex.Match(firstFrame, @"^(.*?)(\d+)$");
            if (!match.Success) return frames.ToArray();

            var format = "D" + match.Groups[2].Length;
            for (var i = int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture) + 1; ; i++)
            {
                var name = match.Groups[1].Value + i.ToString(format, CultureInfo.InvariantCulture);
                if (spriteSheet.Sprite(name) == null) break;
                frames.Add(name);
            }
            return frames.ToArray();
        }
    }
}
