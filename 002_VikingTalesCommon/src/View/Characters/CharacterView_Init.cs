using System;
using VikingTales.Common.Model.Characters;

namespace VikingTales.Common.View.Characters
{
    partial class CharacterView
    {
        public CharacterView(CharacterModel model)
            : base(model)
        {
            throw new NotImplementedException();
        }
    }
}
