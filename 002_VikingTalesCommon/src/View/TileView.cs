/*
 * Draws one map tile in either the ground layer or the front layer. UpdatePosition places the tile
 * on a staggered grid, shifted by the smallest coordinates of the non-hole tiles. ShouldDraw skips
 * views with nothing to show and front walls that have nothing behind them to cover. Each draw,
 * DrawSpriteBatch first brings the highlight sprites in line with the model and the route flags.
 * IsHit tests a touch against the tile's grid cell in screen space.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using VikingTales.Common.Display;
using VikingTales.Common.Model;
using VikingTales.Common.View.Characters;
using System;

namespace VikingTales.Common.View
{
    class TileView : DisplayObjectContainer
    {
        public TileModel TileModel { get; private set; }

        public bool IsSelected { get; set; }
        /// <summary>
        /// Set by other code. With the model's Warning state, these flags decide which highlight
        /// DrawSpriteBatch adds and whether ShouldDraw lets the view draw.
        /// </summary>
        public bool IsRoute { get; set; }
        public bool IsAttackRoute { get; set; }

        public const int TextureWidth = 26;
        public const int TextureHeight = 24;

        /// <summary>
        /// The grid step and hit-box size: UpdatePosition spaces tiles by these values and IsHit
        /// tests against them.
        /// </summary>
        public const int TextureTrueWidth = 22;
        public const int TextureTrueHeight = 20;

        /// <summary>
        /// Shared by all tiles; it picks the ground sprite variant.
        /// </summary>
        static Random _random;

        /// <summary>
        /// _highlightCore is the selection sprite that follows TileModel.IsHighlighted. _highlight
        /// is the route, attack or wall highlight, and _highlightType records the texture it was
        /// built from.
        /// </summary>
        SpriteDisplayObject _highlightCore;
        SpriteDisplayObject _highlight;
        string _highlightType;

        /// <summary>
        /// Fixed at construction. It switches ShouldDraw and DrawSpriteBatch between plain drawing
        /// and the front layer's wall and highlight logic.
        /// </summary>
        private readonly bool _isTileLayer;

        /// <summary>
        /// A tile-layer view draws the ground of its type (isWall adds the wall sprite on a wall
        /// tile); a front view in the map layer draws only a wall or the way up, over the
        /// characters behind them, and the highlights.
        /// </summary>
        public TileView(TileModel tileModel, bool isWall = false, bool isTileLayer = true)
        {
            TileModel = tileModel;
            _isTileLayer = isTileLayer;
            // Only the first TileView creates the generator; later ones reuse it.
            _random = _random ?? new Random();

            // Holes are left empty: the background shows through them.
            var type = tileModel.Type;
            if (isTileLayer && type != TileType.Hole)
            {
                // Stairs get their own textures. Other tiles get tile_0 to tile_3, because Next(4)
                // returns 0 to 3.
                AddChild(new SpriteDisplayObject(type == TileType.StairsDown ? "map/stairs_down"
                    : type == TileType.StarsUp ? "map/stairs_up"
                    : "map/tile_" + _random.Next(4)));
            }
            // The wall sprite is raised 5 units. The front view always adds it to a wall tile,
            // while the ground layer adds it only when isWall is passed.
            if (type == TileType.Wall && (isWall || !isTileLayer))
            {
                AddChild(new SpriteDisplayObject("map/wall"), 0, -5);
            }
            if (type == TileType.StarsUp && !isTileLayer)
            {
                AddChild(new SpriteDisplayObject("map/stairs_up"));
            }
        }

        private static float GetRandomX()
        {
            return (float)_random.NextDouble() * TextureTrueWidth;
        }

        private static float GetRandomY()
        {
            return (float)_random.NextDouble() * TextureTrueHeight;
        }

        /// <summary>
        /// Adds the absolute value of the smallest non-hole X to each column, and half the smallest
        /// Y, rounded up, to each row. Each column step also moves a tile 10 units down. For
        /// example, with Scale 1, minX -2 and minY -3, absMinY is ceil(1.5) = 2, and tile (0, -3)
        /// lands at X = 22·2 + 5 = 49 and Y = 20·(-1) + 10·2 + 5 = 5. If every tile is a hole, LINQ
        /// Min throws on the empty sequence.
        /// </summary>
        public void UpdatePosition()
        {
            var minX = TileModel.MapModel.Tiles.Where(x => x.Type != TileType.Hole).Min(x => x.X);
            var absMinX = Math.Abs(minX);
            var minY = TileModel.MapModel.Tiles.Where(x => x.Type != TileType.Hole).Min(x => x.Y);
            var absMinY = (int) Math.Ceiling(Math.Abs(minY/2f));


            X = (TextureTrueWidth*(TileModel.X + absMinX))*Scale + 5;
            Y = (TextureTrueHeight*(TileModel.Y + absMinY))*Scale + 10*(TileModel.X + absMinX)*Scale + 5;
        }

        public override bool ShouldDraw
        {
            get
            {
                // A front wall is drawn whenever it carries a highlight. Otherwise the code walks
                // up the column through consecutive walls and draws the wall only if it reaches a
                // tile that is not clear or is a staircase. If GetTile returns null first, the
                // wall is skipped.
                if (TileModel.Type == TileType.Wall && !_isTileLayer)
                {
                    //Если это тайл подсветки, тогда рисуем
                    if (TileModel.IsHighlighted || TileModel.State == TileState.Warning || IsAttackRoute || IsRoute)
                        return true;

                    var tmpTile = TileModel.MapModel.GetTile(TileModel.X, TileModel.Y - 1);

                    while (tmpTile != null && tmpTile.Type == TileType.Wall)
                        tmpTile = TileModel.MapModel.GetTile(tmpTile.X, tmpTile.Y - 1);

                    return tmpTile != null && (!tmpTile.IsClear || tmpTile.Type == TileType.StairsDown || tmpTile.Type == TileType.StarsUp);
                }
                // The flags are checked as well as Children, because a front view adds its
                // highlight sprites only inside DrawSpriteBatch. Without them a new highlight
                // would never get its first draw.
                return (Children.Count() > 0 ||  TileModel.IsHighlighted  || TileModel.State == TileState.Warning || IsAttackRoute || IsRoute);
            }
        }

        /// <summary>
        /// Within the front view, attack or Warning picks the attack highlight, and a route
        /// overrides it with the walk highlight. A wall then swaps the texture for the green wall
        /// highlight, raised 5 units. The front-view sync runs before any child is drawn.
        /// </summary>
        public override void DrawSpriteBatch(SpriteBatch spriteBatch, Color? color = null, float? scale = null, float? x = null, float? y = null)
        {
            if (!_isTileLayer)
            {
                var needHighlight = false;
                string type = null;
                var yOffset = 0;

                if (TileModel.State == TileState.Warning || IsAttackRoute)
                {
                    type = "map/tile_attack_highlight";
                    needHighlight = true;
                }

                if (IsRoute)
                {
                    type = "map/tile_walk_highlight";
                    needHighlight = true;
                }

                // A wall changes only the texture and offset, not needHighlight, so the green wall
                // highlight shows only while a route, attack or Warning state is present.
                if (TileModel.Type == TileType.Wall)
                {
                    type = "map/wall_highlight_green";
                    yOffset = -5;
                }

                // A highlight of another type is replaced.
                if (_highlight != null && _highlightType != type)
                {
                    RemoveChild(_highlight);
                    _highlight = null;
                }
                if (needHighlight && _highlight == null)
                {
                    _highlight = new SpriteDisplayObject(type) { Priority = 10 };
                    _highlightType = type;

                    AddChild(_highlight, 0, yOffset);
                }
                if (!needHighlight && _highlight != null)
                {
                    RemoveChild(_highlight);
                    _highlight = null;
                }

                // The selection sprite has Priority 3, against 10 for the other highlight, and is
                // added or removed independently of it.
                if (TileModel.IsHighlighted && _highlightCore == null)
                {
                    _highlightCore = new SpriteDisplayObject("map/tile_highlight") { Priority = 3 };

                    AddChild(_highlightCore, 0, yOffset);
                }
                if (!TileModel.IsHighlighted && _highlightCore != null)
                {
                    RemoveChild(_highlightCore);
                    _highlightCore = null;
                }

                // A null color stays null, because multiplying a Color? is a lifted operation. The
                // view's Alpha therefore applies only when a tint was passed in.
                color = color * Alpha;
            }

            // Skips the base draw when the view has no sprite, for example a hole in the ground
            // layer.
            if (Children.Count() > 0)
                base.DrawSpriteBatch(spriteBatch, color, scale, x, y);
        }

        /// <summary>
        /// Sums each ParentChain entry's X and Y, each scaled by that entry's parent scale, to get
        /// the parent offset. It then tests the point against a TextureTrueWidth by
        /// TextureTrueHeight box at this view's position, scaled by its global scale. The bounds
        /// are inclusive, so a point on an edge shared by two tiles hits both.
        /// </summary>
        public override bool IsHit(float x, float y)
        {
            var globalX = ParentChain.Sum(p => p.X * p.ParentGlobalScale);
            var globalY = ParentChain.Sum(p => p.Y * p.ParentGlobalScale);

            return (x >= globalX + X * ParentGlobalScale &&
                    x <= globalX + X * ParentGlobalScale + TextureTrueWidth * GlobalScale &&
                    y >= globalY + Y * ParentGlobalScale &&
                    y <= globalY + Y * ParentGlobalScale + TextureTrueHeight * GlobalScale);
        }
    }
}
