using System;

namespace VikingTales.Common.Screens
{
    internal partial class IntroScreen
    {
        private void _Advance()
        {
            throw new NotImplementedException();
        }
    }
}
