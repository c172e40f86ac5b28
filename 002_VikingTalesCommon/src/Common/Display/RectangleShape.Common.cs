/*
 * Draws a filled or outlined rectangle by stretching a 1x1 white texture and tinting it with Color
 * times GlobalAlpha. Each instance owns its texture, which is created in the constructor and
 * disposed with the shape. Color is fixed after construction, while IsFilled can change between
 * draws.
 */
using VikingTales.Common.Display;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VikingTales.Common.Common.Display
{
    class RectangleShape : DisplayObject
    {
        Texture2D _texture;
        public Color Color { get; private set; }
        public bool IsFilled { get; set; }

        public RectangleShape(float width, float height, Color color)
        {
            Width = width;
            Height = height;
            Color = color;
            // White lets the tint alone decide the drawn color.
            _texture = new Texture2D(Game1.Instance.GraphicsDevice, 1, 1);
            _texture.SetData(new Color[] { Color.White });
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _texture.Dispose();
        }

        public override void DrawSpriteBatch(SpriteBatch spriteBatch, Color? color = null, float? scale = 1, float? x = 0, float? y = 0)
        {
            // Despite its name, this is the on-screen destination. Width 100 and Height 50 at
            // scale 2 and position (10, 20) give (10, 20, 200, 100). x, y and scale must not be
            // null.
            var sourceRectangle = new Rectangle((int)x.Value, (int)y.Value, (int)(scale.Value * Width), (int)(scale.Value * Height));
            if (IsFilled)
            {
                // Multiplying by GlobalAlpha scales every channel, alpha included, so a faded
                // parent fades the fill.
                spriteBatch.Draw(_texture, sourceRectangle, Color * GlobalAlpha);
            }
            else
            {
                // The outline is four 1-pixel strips: left, top, right and bottom. The extra
                // LineWidth on each length fills the bottom-right corner, so the example above
                // covers 201 by 101 pixels.
                var LineWidth = 1;
                spriteBatch.Draw(_texture, new Rectangle(sourceRectangle.X, sourceRectangle.Y, LineWidth, sourceRectangle.Height + LineWidth), Color * GlobalAlpha);
                spriteBatch.Draw(_texture, new Rectangle(sourceRectangle.X, sourceRectangle.Y, sourceRectangle.Width + LineWidth, LineWidth), Color * GlobalAlpha);
                spriteBatch.Draw(_texture, new Rectangle(sourceRectangle.X + sourceRectangle.Width, sourceRectangle.Y, LineWidth, sourceRectangle.Height + LineWidth), Color * GlobalAlpha);
                spriteBatch.Draw(_texture, new Rectangle(sourceRectangle.X, sourceRectangle.Y + sourceRectangle.Height, sourceRectangle.Width + LineWidth, LineWidth), Color * GlobalAlpha);
            }
        }
    }
}
