/*
 * Base view for anything standing on a map tile: it holds the ordered sprite list, a shadow under
 * the sprites, and the model whose tile sets its position. GetTilePosition converts a tile to
 * screen coordinates through the MapView two levels up and places the shadow along the way;
 * UpdatePosition applies the result. Update shows the shadow only when IsShadowVisible is set and
 * either updates are not suspended or the model is a character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using VikingTales.Common.Display;
using VikingTales.Common.Model;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.Model.Items;
using Vector2 = Microsoft.Xna.Framework.Vector2;
using VikingTales.Common.View.Characters;

namespace VikingTales.Common.View
{
    class MapObjectView : DisplayObjectContainer
    {
        public List<AnimatedDisplayObject> Animations { get; private set; }
        /// <summary>
        /// Animation is the first sprite added, the one StartAnimation and StopAnimation drive.
        /// </summary>
        public AnimatedDisplayObject Animation { get { return Animations[0]; } }

        public ObjectOnTile Model { get; private set; }
        public DisplayObject Shadow { get; private set; }

        public bool IsShadowVisible {
            get;
            set;
        }

        /// <summary>
        /// Set by subclasses while a scripted animation runs; for non-character models it also
        /// hides the shadow.
        /// </summary>
        public bool SuspendUpdate
        {
            get;
            set;
        }

        protected MapObjectView(ObjectOnTile model)
        {
            IsShadowVisible = true;

            Model = model;

            // Drawn first, under the sprites that stand on it.
            Shadow = new SpriteDisplayObject("characters/shadow") { Priority = -1 };
            AddChild(Shadow);

            Animations=new List<AnimatedDisplayObject>();
        }

        protected void AddAnimations(float speed, params string[] animations)
        {
            // Every path gets the same speed; sprites are appended in argument order, and
            // subclasses address them by that index.
            var anims = animations.Select(x => new AnimatedDisplayObject(speed, x)).ToArray();
            Animations.AddRange(anims);
            AddChilds(anims);
        }

        public void UpdatePosition()
        {
            var pos = GetTilePosition(Model.StandOnTile);
            X = pos.X;
            Y = pos.Y;
        }

        public Vector2 GetTilePosition(TileModel tile)
        {
            // This visibility ignores IsShadowVisible; the next Update applies the full rule.
            Shadow.Visible = !SuspendUpdate || Model is CharacterModel;

            var mapView = Parent?.Parent as MapView;

            if (mapView != null)
            {
                var isObject = Model is ObjectModel;

                // The loop returns on its first pass, so only the first sprite sizes the shadow;
                // with no sprites, or outside a MapView, the result is (0, 0).
                foreach (var anim in Animations)
                {
                    // Objects translate their first sprite, characters the whole view.
                    var objToTranslate = isObject ? Animation as DisplayObject : this;
                    
                    // For objects the shadow is centered under the sprite, with its top 45% of its
                    // own height above the sprite's bottom; for characters its top sits at 70% of
                    // the sprite's height.
                    if (isObject)
                    {
                        Shadow.X = (anim.Width - Shadow.Width)/2f;
                        Shadow.Y = anim.Height - Shadow.Height*0.45f;
                    }
                    else
                    {
                        Shadow.Y = anim.Height*0.7f;
                    }

                    var translated = mapView.TileToObjectPosition(tile, objToTranslate, isObject);

                    var posY = translated.Y;

                    // Per-type nudges push objects down a few units, and items also raise the
                    // shadow 4 more; a healing potion therefore moves down 6 with its shadow
                    // raised 5 in all.
                    if (isObject)
                    {
                        switch (((ObjectModel)Model).ObjectType)
                        {
                            case ObjectType.Axe:
                                posY += 3;
                                break;
                            case ObjectType.BarrelOpen:
                            case ObjectType.BarrelClosed:
                                posY += 2;
                                Shadow.Y -= 2;
                                break;
                            case ObjectType.BossEgg:
                                posY += 4;
                                break;
                            case ObjectType.Item:
                                switch (((ItemObjectModel)Model).ItemType)
                                {
                                    case ItemType.HealingPotion:
                                        posY += 6;
                                        Shadow.Y -= 1;
                                        break;
                                    case ItemType.Bomb:
                                        posY += 2;
                                        break;
                                    default:
                                        posY += 6;
                                        break;
                                }
                                
                                Shadow.Y -= 4;
                                break;
                        }
                    }

                    return new Vector2(translated.X, posY);
                }
            }

            return new Vector2(0,0);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            Shadow.Visible = IsShadowVisible && (!SuspendUpdate || Model is CharacterModel);
        }

        /// <summary>
        /// The default handles a touch by finishing at once; subclasses can animate before calling
        /// onDone.
        /// </summary>
        public virtual void OnTouched(CharacterView source, Action onDone)
        {
            onDone();
        }

        public void StartAnimation()
        {
            if (Animation != null)
            {
                Animation.Start(null);
            }
        }

        public void StopAnimation()
        {
            if (Animation != null)
            {
                Animation.Stop();
            }
        }
    }
}
