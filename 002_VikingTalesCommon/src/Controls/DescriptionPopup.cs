using System;

namespace VikingTales.Common.Controls
{
    static class DescriptionPopup
    {
        public static void Show(string title, string description, string imageName, Action onClose = null, bool isMessage = false)
        {
            throw new NotImplementedException();
        }
    }
}
