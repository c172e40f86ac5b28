/*
 * Looks up a sprite frame by name, in the given sheet or else in the game's default atlas. It
 * repeats that lookup on a Restore game event, so the frame is fetched again.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VikingTales.Common.Common;

namespace VikingTales.Common.Display
{
    partial class SpriteDisplayObject : DisplayObject
    {
        public SpriteDisplayObject(string spriteName, TexturePackerLoader.SpriteSheet spriteSheet = null)
        {
            _spriteName = spriteName;
            _spriteSheet = spriteSheet;
            // A null sheet falls back to SpriteSheetAtlas1, and the same fallback is used on
            // restore.
            var sheet = spriteSheet ?? Game1.Instance.SpriteSheetAtlas1;
            SpriteFrame = sheet.Sprite(spriteName);
        }

        public override void OnGameEvent(Common.GameEvent gameEvent)
        {
            base.OnGameEvent(gameEvent);
            if (gameEvent.EventType == Common.GameEventType.Restore)
            {
                var sheet = _spriteSheet ?? Game1.Instance.SpriteSheetAtlas1;
                SpriteFrame = sheet.Sprite(_spriteName);
            }
        }
    }
}
