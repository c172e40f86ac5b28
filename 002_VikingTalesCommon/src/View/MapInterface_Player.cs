using System;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View
{
    partial class MapInterface
    {
        private void _UpdatePlayerInfo(PlayerCharacterModel playerChar)
        {
            throw new NotImplementedException();
        }
    }
}
