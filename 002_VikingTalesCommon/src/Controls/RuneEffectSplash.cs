using System;
using VikingTales.Common.Model.Items;

namespace VikingTales.Common.Controls
{
    static class RuneEffectSplash
    {
        public static void Start(Action onDone, ItemType type)
        {
            throw new NotImplementedException();
        }
    }
}
