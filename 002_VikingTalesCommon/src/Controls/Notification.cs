using System;

namespace VikingTales.Common.Controls
{
    static class Notification
    {
        public static void Show(string text)
        {
            throw new NotImplementedException();
        }
    }
}
