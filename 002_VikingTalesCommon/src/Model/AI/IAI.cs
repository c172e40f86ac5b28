/*
 * Contract for an AI that drives one AICharacterModel on a MapModel and persists itself to XML. It
 * makes a move, lists the tiles it can attack, returns map events when hit or killed, and needs
 * Init and Dispose calls around its use.
 */
using System;
using System.Collections.Generic;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.AI
{
    interface IAI : IXmlPersistent
    {
        MapUpdateResult MakeMove(MapModel mapModel);
        AICharacterModel Self { get; set; }
        IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel);
        Tuple<MapEventArgs, bool> OnHit();
        void Dispose();
        MapModel MapModel { get; set; }
        void Init();

        MapEventArgs OnDeath();
    }
}
