/*
 * Starts the desktop game: it builds a DesktopPlatformService from the save folder and a new
 * AppStore and sets it as Registrar.Service before Game1 is constructed. It then adds the
 * service's main-thread queue to the game's components, runs the game, and disposes the game when
 * Run returns.
 */
using System;
using System.IO;
using VikingTales.Common;
using VikingTales.Common.Dependency;
using VikingTales.Stubs.Store;

namespace VikingTales.Desktop
{
    public static class Program
    {
        /// <summary>
        /// Saved files go to the folder named by VIKINGTALES_SAVE_DIR, by default ~/.vikingtales.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var saveFolder = Environment.GetEnvironmentVariable("VIKINGTALES_SAVE_DIR")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".vikingtales");
            var service = new DesktopPlatformService(saveFolder, new AppStore());
            Registrar.Service = service;

            using (var game = new Game1())
            {
                game.Components.Add(service.CreateMainThreadQueue(game));
                game.Run();
            }
        }
    }
}
