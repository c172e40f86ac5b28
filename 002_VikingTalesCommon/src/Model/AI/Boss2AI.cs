/*
 * Drives a boss that attacks players by throwing a projectile and carries a shield that absorbs
 * one hit. Each turn, MakeMoveInternal looks for tiles from which a player can be shot and walks
 * toward the nearest one. Once the boss stands on such a tile it throws instead, and either action
 * re-raises the shield through _Shield. OnHitInternal spends the shield in place of damage and
 * pushes the boss away from an adjacent hero. IsShielded is shared by these methods and saved to
 * and loaded from XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using VikingTales.Common.Model;
using VikingTales.Common.Model.Characters;
using VikingTales.Common.View;

using Microsoft.Xna.Framework;

using System.Xml.Linq;

namespace VikingTales.Common.Model.AI
{
    class Boss2AI : BaseAI
    {
        public bool IsShielded { get; set; }

        public Boss2AI()
        {
            this.IsShielded = true;
        }

        private bool _CanShootThroughTile(TileModel tile)
        {
            if (tile == null) return true;
            // Any character other than the boss standing on a tile blocks the shot. A null tile
            // counts as passable.
            var stop = tile.MapModel.Characters.Any(x => x.StandOnTile == tile && x != this.Self);
            return !stop && (tile.Type == TileType.Hole || tile.Type == TileType.Normal || tile.Type == TileType.StairsDown);
        }

        private bool _CanShootTargetFromTile(TileModel tileTarget, TileModel tileFrom)
        {
            // A distance of 1 or less is rejected, so the boss never fires from right next to its
            // target.
            var farEnough = MapModel.Distance(tileFrom, tileTarget) > 1;
            var route = tileFrom.LineTo(tileTarget);
            // Every tile left after TakeBut(1) must let the shot through.
            var canShootRoute = route.TakeBut(1).All(_CanShootThroughTile);
            return farEnough && canShootRoute && (tileTarget.Type == TileType.Normal || tileTarget.Type == TileType.StairsDown);
        }

        protected override MapEventArgs OnHitInternal(ref bool skipDamage)
        {
            Game1.Instance.SoundManager.PlaySound(Game1.SOUND_BOSS2_HIT);
            var eventArgs = new MapEventArgs { Type = MapEventType.Empty };
            // A shielded hit deals no damage, drops the shield and replaces the Empty event with a
            // shield-disappear event.
            if (this.IsShielded)
            {
                skipDamage = true;
                this.IsShielded = false;
                eventArgs = new MapEventArgs { SourceCharacter = this.Self, Type = MapEventType.Boss2ShieldDisappear };
            }
            // The boss is pushed away from the hero. For example, with the boss at (3,3) and the
            // hero at (2,3), the offset is (1,0) and the target is (4,3). If that tile is missing
            // or unsteppable, a random steppable neighbour is used instead.
            var heroTile = this.Self.StandOnTile.Neighbors.FirstOrDefault(x => x.PlayerCharacter != null);

            if (heroTile != null)
            {
                var pushOffset = this.Self.StandOnTile.ToVector2() - heroTile.ToVector2();
                var pushTarget = this.Self.StandOnTile.ToVector2() + pushOffset;
                var to = this.MapModel.GetTile((int)Math.Round(pushTarget.X), (int)Math.Round(pushTarget.Y));
                if (to == null || !this.Self.CanStepOnTile(to))
                {
                    to = this.Self.StandOnTile.Neighbors.Where(x => this.Self.CanStepOnTile(x)).Random();
                }
                if (to != null)
                {
                    eventArgs.AddChild(this.MapModel.EventArgsMove(this.Self, to));
                }
            }

            return eventArgs;
        }

        private MapEventArgs _Shield(MapEventArgs nextArgs = null)
        {
            // When the shield is already up, nextArgs is returned unchanged and no appear event is
            // added.
            if (this.IsShielded) return nextArgs;
            this.IsShielded = true;
            return new MapEventArgs { SourceCharacter = this.Self, Type = MapEventType.Boss2ShieldAppear, NextArgs = nextArgs };
        }

        protected override MapEventArgs MakeMoveInternal(MapModel mapModel)
        {
            var tileForAttack = mapModel.PlayerCharacters.Select(x => new
            {
                Target = x,
                Positions = mapModel.GetDiagonalTiles(x.StandOnTile, 5).Where(y => this._CanShootTargetFromTile(x.StandOnTile, y)).ToArray()
            }).Where(x => x.Positions.Length > 0).ToArray();

            // Each firing position gets a route from the active character, unreachable positions
            // are dropped, and only the routes of minimal length are kept for each player.
            var tileForAttackWithRoutes = tileForAttack.Select(x => new {
                Target = x.Target,
                Routes = x.Positions.Select(y => mapModel.GetRoute(mapModel.ActiveCharacter.StandOnTile, y, this.Self.CanStepOnTile)).Where(r => r != null).ToArray()
            }).Select(x => new {
                Target = x.Target,
                Routes = x.Routes.Where(r => r.Count == x.Routes.Min(y => y.Count)).ToArray()
            }).ToArray();

            // The player reachable in the fewest steps is chosen. When no player can be reached,
            // null is returned and the boss does nothing.
            var target = tileForAttackWithRoutes.Where(x => x.Routes.Length > 0).OrderBy(x => x.Routes[0].Count).FirstOrDefault();

            if (target == null) return null;

            // Among equally short routes, the one whose first step lands farthest from the target
            // is preferred.
            var shortestRoute = target.Routes.OrderByDescending(x => x.Count > 0 ? MapModel.Distance(target.Target.StandOnTile, x[0]) : 0).First();

            // An empty route means the boss is already on a firing position. The events chain as
            // throw, then removal of the projectile, then the lost life.
            if (shortestRoute.Count == 0)
            {
                var weaponAttack = mapModel.EventArgsDecreasePlayerLives(target.Target);
                var projectile = new ObjectModel(mapModel) { ObjectType = ObjectType.Boss2Projectile, StandOnTile = this.Self.StandOnTile };
                var removeEvent = mapModel.EventArgsRemoveObject(projectile);
                removeEvent.NextArgs = weaponAttack;
                Game1.Instance.SoundManager.PlaySound(Game1.SOUND_ATTACK_BOSS2);
                return _Shield(new MapEventArgs { SourceCharacter = mapModel.ActiveCharacter, TargetCharacter = target.Target, Type = MapEventType.ThrowObject, Object = projectile, TargetTile = target.Target.StandOnTile, NextArgs = removeEvent });
            }
            else
            {
                // The boss moves only one tile along the route per turn.
                return _Shield(mapModel.EventArgsMove(mapModel.ActiveCharacter, shortestRoute[0]));
            }
        }

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            // The arguments are reversed compared with MakeMoveInternal: here the boss's tile is
            // the firing position and each candidate tile is the target.
            return mapModel.GetDiagonalTiles(this.Self.StandOnTile, 5).Where(x => this._CanShootTargetFromTile(x, this.Self.StandOnTile)).ToArray();
        }

        public override void LoadFromNode(XElement xml)
        {
            base.LoadFromNode(xml);
            this.IsShielded = xml.GetAttributeValue<bool>("isShielded");
        }

        public override void SaveToNode(XElement xml)
        {
            base.SaveToNode(xml);
            xml.Add(new XAttribute("isShielded", this.IsShielded));
        }
    }
}
