using System;
using VikingTales.Common.Common.Controls;

namespace VikingTales.Common.Controls
{
    class VictoryPopup : BasePopup
    {
        public VictoryPopup(float topMargin)
        {
            throw new NotImplementedException();
        }
    }
}
