/*
 * Draws the current frame through a SpriteRender built around the batch on every call.
 * DrawSpriteBatch itself is sealed, so subclasses change drawing by overriding
 * DrawSpriteBatchRenderer.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VikingTales.Common.Common;

namespace VikingTales.Common.Display
{
    partial class SpriteDisplayObject : DisplayObject
    {
        public sealed override void DrawSpriteBatch(SpriteBatch spriteBatch, Color? color = null, float? scale = 1,
            float? x = 0, float? y = 0)
        {
            var renderer = new TexturePackerLoader.SpriteRender(spriteBatch);
            DrawSpriteBatchRenderer(spriteBatch, renderer, color, scale, x, y);
        }

        protected virtual void DrawSpriteBatchRenderer(SpriteBatch spriteBatch, TexturePackerLoader.SpriteRender renderer, Color? color = null, float? scale = 1, float? x = 0, float? y = 0)
        {
            // Draws at (x, y) with the given tint and scale; x, y and scale must not be null.
            renderer.Draw(SpriteFrame, new Vector2(x.Value, y.Value), color, scale: scale.Value);
        }
    }
}
