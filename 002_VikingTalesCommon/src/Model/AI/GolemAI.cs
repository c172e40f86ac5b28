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
            throw new NotImplementedException();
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
