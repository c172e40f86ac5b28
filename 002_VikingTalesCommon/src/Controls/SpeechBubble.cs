using System;
using VikingTales.Common.Display;

namespace VikingTales.Common.Controls
{
    class SpeechBubble : DisplayObjectContainer
    {
        public SpeechBubble(string text)
        {
            throw new NotImplementedException();
        }
    }
}
