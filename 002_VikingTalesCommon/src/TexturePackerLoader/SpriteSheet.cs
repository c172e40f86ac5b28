/*
 * Name-keyed registry of sprite frames: frames are added singly or merged from another sheet, and
 * lookups return null for unknown names.
 */
namespace TexturePackerLoader
{
    using System.Collections.Generic;
    using Microsoft.Xna.Framework.Graphics;

    public class SpriteSheet
    {
        readonly IDictionary<string, SpriteFrame> spriteList;

        public SpriteSheet()
        {
            this.spriteList = new Dictionary<string, SpriteFrame>();
        }

        public void Add(string name, SpriteFrame sprite)
        {
            // A duplicate name throws, as Dictionary.Add does; a merge stops at the first
            // duplicate, keeping entries already added.
            this.spriteList.Add(name, sprite);
        }

        public void Add(SpriteSheet otherSheet)
        {
            foreach (var spriteName in otherSheet.spriteList)
            {
                this.spriteList.Add(spriteName);
            }
        }

        public SpriteFrame Sprite(string sprite)
        {
            return !this.spriteList.ContainsKey(sprite) ? null : this.spriteList[sprite];
        }
    }
}
