using System;

namespace VikingTales.Common.Controls
{
    static class TutorialPopup
    {
        [Flags]
        public enum TutorialOptions
        {
            None = 0,
            NoTap = 1,
            AbilityButton = 2,
            OverButtons = 4,
            LowerTap = 8,
            Rage = 16,
            Health = 32
        }

        public static void Show(string text, int nextStage = 0, Action completed = null, TutorialOptions opts = TutorialOptions.None, int additionalDelay = 0)
        {
            throw new NotImplementedException();
        }

        public static void ClosePopup()
        {
            throw new NotImplementedException();
        }
    }
}
