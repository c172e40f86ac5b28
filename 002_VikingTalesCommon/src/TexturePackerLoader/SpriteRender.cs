/*
 * Draws sprite frames through a SpriteBatch, compensating for cells stored rotated in the atlas
 * and keeping flips and the pivot origin consistent.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TexturePackerLoader
{
	public class SpriteRender
	{
		private SpriteBatch spriteBatch;

	    private const float ClockwiseNinetyDegreeRotation = (float) (System.Math.PI / 2);

		/// <summary>
		/// The sprite renderer contructor that requires an XNA spritebatch instance which will be used
		/// to render the sprites.
		/// </summary>
		/// <param name="spriteBatch"></param>
		public SpriteRender(SpriteBatch spriteBatch)
		{
			this.spriteBatch = spriteBatch;
		}

		public void Draw(SpriteFrame sprite, Vector2 position, Color? color = null , float rotation = 0, float scale = 1, SpriteEffects spriteEffects = SpriteEffects.None )
		{
			Vector2 sourceOrigin = sprite.Origin;

			if (sprite.IsRotated)
			{
				// A rotated cell is turned back a quarter turn; because its axes are swapped, a
				// horizontal flip becomes vertical and a vertical flip becomes horizontal.
				rotation = rotation - ClockwiseNinetyDegreeRotation;

				switch (spriteEffects)
				{
					case SpriteEffects.FlipHorizontally:
						spriteEffects = SpriteEffects.FlipVertically;
						break;

					case SpriteEffects.FlipVertically:
						spriteEffects = SpriteEffects.FlipHorizontally;
						break;
				}
			}

			switch (spriteEffects)
			{
				case SpriteEffects.FlipHorizontally:
					// Flipping mirrors the origin within the source rectangle, so width 64 and
					// origin X 16 give 48; sourceOrigin is a struct copy, so sprite.Origin is
					// unchanged.
					sourceOrigin.X = sprite.SourceRectangle.Width - sourceOrigin.X;
					break;

				case SpriteEffects.FlipVertically:
					sourceOrigin.Y = sprite.SourceRectangle.Height - sourceOrigin.Y;
					break;
			}

			spriteBatch.Draw(sprite.Texture,
							 position,
							 sprite.SourceRectangle,
							 color ?? Color.White,
							 rotation,
							 sourceOrigin,
							 new Vector2(scale, scale),
							 spriteEffects,
							 0);
		}
	}
}
