using System;
using VikingTales.Common.Display;
using VikingTales.Common.Model.Items;
using VikingTales.Common.View.Menus;

namespace VikingTales.Common.Controls
{
    /// <summary>
    /// The effect of a rune used from the inventory: a light flash while the item's picture grows
    /// and fades in the middle of the screen, then onDone (which may be null).
    /// </summary>
    static class RuneEffectSplash
    {
        public static void Start(Action onDone, ItemType type)
        {
            var screens = Game1.Instance.ScreenManager;
            Game1.Instance.SoundManager.PlaySound(Game1.SOUND_RUNE);
            screens.ShowRuneFlash();

            var image = new SpriteDisplayObject(InventoryView.GetImageName(type)) { Priority = 20, Alpha = 0 };
            var baseScale = Game1.Instance.DisplayWidth / 3 / image.Width;
            screens.AddChild(image);
            screens.TweenFloat(0, 1, 500, f =>
            {
                image.Scale = baseScale * (1 + f);
                image.Alpha = 1 - f;
                image.X = (Game1.Instance.DisplayWidth - image.Width * image.Scale) / 2;
                image.Y = (Game1.Instance.DisplayHeight - image.Height * image.Scale) / 2;
            }, () =>
            {
                screens.RemoveChild(image);
                if (onDone != null)
                    onDone();
            });
        }
    }
}
