/*
 * Contract for a character action that persists to XML. An action can list the tiles it can attack
 * and be performed on a target tile to yield a MapUpdateResult. It exposes targeting, UpdateState,
 * enabled and active flags, RageCost, CoolDown, and texts such as Name, NameWithState and
 * Description.
 */
using System.Collections.Generic;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.Model.Actions
{
    interface IAction : IXmlPersistent
    {
        IEnumerable<TileModel> GetAttackableTiles(MapModel mapModel);
        TileModel TargetTile { get; set; }
        CharacterModel TargetCharacter { get; set; }
        string NameWithState { get; }
        MapUpdateResult Perform(TileModel target);
        bool IsTargetedAction { get; }
        void UpdateState();
        bool IsActive { get; }
        bool IsEnabled { get; }
        int RageCost { get; }
        int CoolDown { get; }
        string Name { get; }
        string Description { get; }
    }
}
