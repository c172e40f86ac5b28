/*
 * Holds a sprite's name, optional sheet and current atlas frame. Width and Height are read from
 * the frame's size, so they change with whatever frame is assigned.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VikingTales.Common.Common;

namespace VikingTales.Common.Display
{
    partial class SpriteDisplayObject : DisplayObject
    {
        readonly string _spriteName;
        readonly TexturePackerLoader.SpriteSheet _spriteSheet;

        public TexturePackerLoader.SpriteFrame SpriteFrame { get; set; }

        public override float Width
        {
            get
            {
                return SpriteFrame.Size.X;
            }
        }

        public override float Height
        {
            get
            {
                return SpriteFrame.Size.Y;
            }
        }
    }
}
