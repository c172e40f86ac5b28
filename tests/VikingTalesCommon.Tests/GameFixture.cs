using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using VikingTales.Common;
using VikingTales.Common.Dependency;
using VikingTales.Common.Screens;
using VikingTales.Desktop;
using VikingTales.Stubs.Store;
using Xunit;

namespace VikingTalesCommon.Tests
{
    /// <summary>
    /// The real Game1, started once as the program starts it (desktop platform service, files in
    /// a temporary folder), with its loop on a thread of its own. Tests run their steps on that
    /// thread through Run. Needs a display (Xvfb here).
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        private readonly Thread _thread;
        private int _frames;

        public string SaveFolder { get; private set; }
        public AppStore Store { get; private set; }
        public DesktopPlatformService Service { get; private set; }
        public Game1 Game { get; private set; }

        // The screen the game showed first, when it had started.
        internal BaseScreen StartScreen { get; private set; }

        // The game updates so far; each is 16.67 ms of game time (fixed step).
        public int FrameCount => Volatile.Read(ref _frames);

        public GameFixture()
        {
            SaveFolder = Path.Combine(Path.GetTempPath(), "vikingtales-tests-" + Guid.NewGuid().ToString("N"));
            Store = new AppStore();
            Service = new DesktopPlatformService(SaveFolder, Store);
            Registrar.Service = Service;

            var started = new TaskCompletionSource<bool>();
            _thread = new Thread(() =>
            {
                try
                {
                    Game = new Game1();
                    Game.Components.Add(Service.CreateMainThreadQueue(Game));
                    Game.Components.Add(new FrameCounterComponent(Game, () => Interlocked.Increment(ref _frames)));
                    Game.Run();
                }
                catch (Exception e)
                {
                    started.TrySetException(e);
                }
            }) { IsBackground = true };
            _thread.Start();
            Service.BeginInvokeOnMainThread(() =>
            {
                StartScreen = Game.ScreenManager.ActiveScreen;
                started.TrySetResult(true);
            });
            started.Task.Wait(TimeSpan.FromSeconds(60));
        }

        /// <summary>
        /// Runs func on the game's thread between two frames and returns its result.
        /// </summary>
        public T Run<T>(Func<T> func)
        {
            var done = new TaskCompletionSource<T>();
            Service.BeginInvokeOnMainThread(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            if (!done.Task.Wait(TimeSpan.FromSeconds(30)))
                throw new TimeoutException();
            return done.Task.Result;
        }

        public void Run(Action action)
        {
            Run(() => { action(); return true; });
        }

        /// <summary>
        /// Lets the game play count more frames, so tweens, timers and queued calls go on.
        /// </summary>
        public void Frames(int count)
        {
            var until = FrameCount + count;
            while (FrameCount < until)
                Thread.Sleep(5);
        }

        public void Dispose()
        {
            Run(() => Game.Exit());
            _thread.Join(TimeSpan.FromSeconds(10));
            if (Directory.Exists(SaveFolder))
                Directory.Delete(SaveFolder, true);
        }

        private class FrameCounterComponent : GameComponent
        {
            private readonly Action _onFrame;

            public FrameCounterComponent(Game game, Action onFrame) : base(game)
            {
                _onFrame = onFrame;
            }

            public override void Update(GameTime gameTime)
            {
                _onFrame();
            }
        }
    }

    [CollectionDefinition("Game", DisableParallelization = true)]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
