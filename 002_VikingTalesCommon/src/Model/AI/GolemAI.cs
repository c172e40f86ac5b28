using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VikingTales.Common.Model.AI
{
    internal class GolemAI : BaseAI
    {
        bool _isCharging;

        public override IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel)
        {
            if (mapModel == null)
            {
                return new TileModel[0];
            }

            // Marked tiles lie within radius 2, excluding the golem's own tile, walls and holes.
            return
                mapModel
                    .GetNeighbors(Self.StandOnTile, 2)
                    .Where(x => x.DistanceTo(Self.StandOnTile) <= 2 && x != Self.StandOnTile && x.Type != TileType.Wall && x.Type != TileType.Hole);
        }

        protected override MapEventArgs MakeMoveInternal(MapModel mapModel)
        {
            var area = GetAttackableTiles(mapModel).ToArray();

            // A charged golem strikes its marked area: every hero still standing on it loses a
            // life, and the marks are cleared.
            if (_isCharging)
            {
                _isCharging = false;
                area.ForEach(x => x.State = TileState.Normal);
                Game1.Instance.SoundManager.PlaySound(Game1.SOUND_ATTACK_GOLEM);
                var attack = mapModel.EventArgsCharacterAnimation(Self, MapEventType.GolemAttack);
                mapModel.PlayerCharacters.Where(x => area.Contains(x.StandOnTile)).ToArray()
                        .ForEach(x => attack.AddChild(mapModel.EventArgsDecreasePlayerLives(x)));
                return attack;
            }

            // A hero within reach makes the golem mark its area and charge; the strike follows on
            // its next turn, so the hero can step away.
            if (mapModel.PlayerCharacters.Any(x => area.Contains(x.StandOnTile)))
            {
                _isCharging = true;
                area.ForEach(x => x.State = TileState.Warning);
                return mapModel.EventArgsTremble(Self);
            }

            // Otherwise it walks one step toward the nearest hero.
            var target = mapModel.PlayerCharacters.OrderBy(x => x.StandOnTile.DistanceTo(Self.StandOnTile)).FirstOrDefault();
            var route = target == null ? null : mapModel.GetRoute(Self.StandOnTile, target.StandOnTile, Self.CanStepOnTile);
            return route == null || route.Count == 0 ? null : mapModel.EventArgsMove(Self, route[0]);
        }

        public override void LoadFromNode(XElement xml)
        {
            _isCharging = xml.GetAttributeValue<bool>("isCharging");
        }

        public override void SaveToNode(XElement xml)
        {
            xml.Add(new XAttribute("isCharging", _isCharging));
        }

        /// <summary>
        /// Resets every tile in the golem's strike area to Normal, so its markings don't stay on
        /// the map after it is disposed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            var possibleTiles = GetAttackableTiles(Self.MapModel).ToArray();

            possibleTiles.ForEach(x =>
                          {
                              x.State = TileState.Normal;
                          });
        }
    }
}
