using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TexturePackerLoader
{
	/// <summary>
	/// Defines a segment of an XNA texture2D that represents one frame of an animation.
	/// </summary>
	public class SpriteFrame
	{
	    /// <summary>
	    /// pivotPoint is a fraction of the frame on each axis. The constructor turns it into pixels
	    /// of the source rectangle.
	    /// </summary>
	    public SpriteFrame(Texture2D texture, Rectangle sourceRect, Vector2 size, Vector2 pivotPoint, bool isRotated)
		{
			Texture = texture;
			SourceRectangle = sourceRect;
			Size = size;
			// this needs to be corrected when the cell is rotated in the atlas
			if (isRotated)
			{
				// A rotated cell is stored turned a quarter, so the pivot axes swap and Y is
				// mirrored. For example, a 40x20 rectangle with pivot (0.25, 0.5) gives origin
				// (40*0.5, 20*0.25) = (20, 5).
				Origin = new Vector2( sourceRect.Width * (1 - pivotPoint.Y), sourceRect.Height * pivotPoint.X);
			}
			else	
			{
				// For example, a 40x20 rectangle with pivot (0.5, 0.5) gives origin (20, 10).
				Origin = new Vector2( sourceRect.Width * pivotPoint.X, sourceRect.Height * pivotPoint.Y);
			}
			IsRotated = isRotated;
		}

		/// <summary>
		/// The XNA texture2D rective to this sprite
		/// </summary>
		public Texture2D Texture { get; private set; }

		/// <summary>
		/// The rectangle that defines this sprite on the 2d texture
		/// </summary>
		public Rectangle SourceRectangle { get; private set; }

		/// <summary>
		/// The original size of this sprite before being trimmed.
		/// </summary>
		public Vector2 Size { get; private set; }

	    public bool IsRotated { get; private set; }

		/// <summary>
		/// Where the center of this sprite is in relation to the top left of the source rectangle.
		/// </summary>
		public Vector2 Origin { get; private set; }
	}

    /// <summary>
    /// Defines an XNA Texture2D Animation consisting of 1 or more sprites from a sprite sheet.
    /// </summary>
    public class Animation
    {
        public Animation(Vector2 characterVelocity, System.TimeSpan timePerFrame, SpriteEffects effect, string[] sprites)
        {
            Sprites = sprites;
            TimePerFrame = timePerFrame;
            Effect = effect;
            CharacterVelocity = characterVelocity;
        }

        public Vector2 CharacterVelocity { get; private set; }

        public SpriteEffects Effect { get; private set; }

        public System.TimeSpan TimePerFrame { get; private set; }

        public string[] Sprites { get; private set; }

    }

}
