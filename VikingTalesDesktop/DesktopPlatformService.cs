/*
 * Implements the platform service for the desktop. Saves live under the folder given to the
 * constructor, and read-only content is read relative to the program's base directory. Score
 * messages go as JSON posts to the address from an environment variable. Work from other threads
 * is queued by BeginInvokeOnMainThread and run by the MainThreadQueue component, which also finds
 * sounds that PlaySound registered on start and that have since stopped, and raises their
 * completion. Text input is hooked once on the game window and passed to whichever receiver is
 * current, and purchases go to the store object passed in.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using VikingTales.Common;
using VikingTales.Common.Common.Sounds;
using VikingTales.Common.Dependency;
using VikingTales.Stubs.Store;

namespace VikingTales.Desktop
{
    /// <summary>
    /// The platform service of the desktop program: saved files in one folder, content read from
    /// the program's Content folder, sounds through MonoGame, the keyboard through the window,
    /// messages to the score server named by a setting.
    /// </summary>
    public class DesktopPlatformService : IPlatformService
    {
        private readonly string _saveFolder;
        private readonly AppStore _store;
        /// <summary>
        /// One client shared by all instances; its 5-second timeout bounds every post and the
        /// availability check.
        /// </summary>
        private static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        /// <summary>
        /// Filled by BeginInvokeOnMainThread and drained by MainThreadQueue.Update.
        /// </summary>
        private readonly ConcurrentQueue<Action> _mainThreadActions = new ConcurrentQueue<Action>();
        /// <summary>
        /// Loaded sound files, cached by sound name so later plays reuse the loaded effect.
        /// </summary>
        private readonly ConcurrentDictionary<string, SoundEffect> _soundEffects = new ConcurrentDictionary<string, SoundEffect>();
        /// <summary>
        /// Started instances with their sound objects; StartAction and MainThreadQueue both lock
        /// the list itself before touching it.
        /// </summary>
        private readonly List<Tuple<SoundEffectInstance, DelegateSound>> _playing = new List<Tuple<SoundEffectInstance, DelegateSound>>();
        private ITextReciever _reciever;
        /// <summary>
        /// Keeps the TextInput handler from being added more than once.
        /// </summary>
        private bool _isTextInputHooked;

        public DesktopPlatformService(string saveFolder, AppStore store)
        {
            _saveFolder = saveFolder;
            _store = store;
            // The culture starts as en-US whatever the machine's settings are.
            CultureInfo = new CultureInfo("en-US");
            ScoreServerUrl = Environment.GetEnvironmentVariable("VIKINGTALES_SCORE_SERVER");
        }

        private string _SavePath(string path)
        {
            return Path.Combine(_saveFolder, path);
        }

        private static string _ContentPath(string path)
        {
            return Path.Combine(AppContext.BaseDirectory, path);
        }

        public string[] ReadAllLines(string path)
        {
            return File.ReadAllLines(_ContentPath(path));
        }

        public void SaveFile(string path, byte[] contents)
        {
            // Creates the save folder on the first save; CreateDirectory does nothing if it
            // already exists.
            Directory.CreateDirectory(_saveFolder);
            File.WriteAllBytes(_SavePath(path), contents);
        }

        public byte[] LoadFile(string path)
        {
            // A missing save file gives null rather than an exception.
            return File.Exists(_SavePath(path)) ? File.ReadAllBytes(_SavePath(path)) : null;
        }

        public byte[] LoadContentFile(string path)
        {
            return File.ReadAllBytes(_ContentPath(path));
        }

        public void MoveFile(string path, string newPath)
        {
            // Only an existing file is moved, and the true argument overwrites any file already at
            // the new name.
            if (File.Exists(_SavePath(path)))
                File.Move(_SavePath(path), _SavePath(newPath), true);
        }

        public void DeleteFile(string path)
        {
            // File.Delete does not fail when the file does not exist.
            File.Delete(_SavePath(path));
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            _mainThreadActions.Enqueue(action);
        }

        /// <summary>
        /// The score server's address, from VIKINGTALES_SCORE_SERVER (such as
        /// http://127.0.0.1:5080/); with none set there is no network.
        /// </summary>
        public string ScoreServerUrl { get; set; }

        private Task<HttpResponseMessage> _Post(string msg)
        {
            return _http.PostAsync(ScoreServerUrl, new StringContent(msg, Encoding.UTF8, "application/json"));
        }

        public async Task<bool> SendStringAsync(string msg)
        {
            try
            {
                // Any failure, whether thrown or a non-success status, becomes false.
                return (await _Post(msg)).IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public async Task<string> SendRequestAsync(string msg)
        {
            // Unlike SendStringAsync, a non-success status or a failed request throws to the
            // caller.
            var response = (await _Post(msg)).EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        /// <summary>
        /// Whether the score server answers; this waits for it, at most a few seconds.
        /// </summary>
        public bool IsNetworkAvaible
        {
            get
            {
                try
                {
                    // An empty setting answers false without a request; otherwise .Result waits
                    // for the GET, and a timeout or other error is caught and becomes false.
                    return !string.IsNullOrEmpty(ScoreServerUrl) && _http.GetAsync(ScoreServerUrl).Result.IsSuccessStatusCode;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public CultureInfo CultureInfo { get; set; }

        /// <summary>
        /// The sound "Sounds/name" is Content/Sounds/name.wav; it is returned ready, and starts on
        /// Start.
        /// </summary>
        public ISound PlaySound(string sound, bool loop)
        {
            // The loader runs only for a name not yet cached.
            var effect = _soundEffects.GetOrAdd(sound, x => SoundEffect.FromFile(_ContentPath(Path.Combine("Content", x + ".wav"))));

            // Each call gets its own instance, so the same sound can play several times at once.
            var instance = effect.CreateInstance();
            instance.IsLooped = loop;
            var result = new DelegateSound
            {
                Name = sound,
                StopAction = instance.Stop,
                OnVolumeChanged = v => instance.Volume = v,
                DisposeAction = instance.Dispose
            };
            // An instance is registered only when it starts, so a sound that is never started is
            // not reported here.
            result.StartAction = () =>
            {
                instance.Play();
                lock (_playing) _playing.Add(Tuple.Create(instance, result));
            };
            return result;
        }

        /// <summary>
        /// While a receiver is set, the window's text input goes to it; Enter or Escape ends the
        /// edit.
        /// </summary>
        public void SetKeyboardVisible(bool value, ITextReciever reciever)
        {
            // Hiding the keyboard only drops the receiver; the handler stays and ignores input
            // while no receiver is set.
            _reciever = value ? reciever : null;
            if (!value || _isTextInputHooked)
                return;

            _isTextInputHooked = true;
            Game1.Instance.Window.TextInput += (s, e) =>
            {
                // Reads the receiver once, so a change during the event does not split the
                // handling.
                var target = _reciever;
                if (target == null)
                    return;
                // Backspace drops the last character and leaves empty text alone; other control
                // characters are ignored, and printable ones are appended.
                if (e.Key == Keys.Enter || e.Key == Keys.Escape)
                    target.ExitEdit();
                else if (e.Key == Keys.Back)
                    target.Text = string.IsNullOrEmpty(target.Text) ? target.Text : target.Text.Substring(0, target.Text.Length - 1);
                else if (!char.IsControl(e.Character))
                    target.Text += e.Character;
            };
        }

        public string GetCurrentVersion()
        {
            // The version comes from the desktop assembly's own version number.
            return typeof(DesktopPlatformService).Assembly.GetName().Version.ToString();
        }

        public void CheckFullVersionBought(Action<bool?> res)
        {
            _store.CheckBought(res);
        }

        public void BuyFullVersion(Action<PurchaseResult> onDone)
        {
            _store.Buy((success, message) => onDone(new PurchaseResult { Success = success, Message = message }));
        }

        public void RemoveFullVersionPurchase()
        {
            _store.RemovePurchase();
        }

        public void RateApp()
        {
            Console.WriteLine("Rate the game: there is no app store on this machine.");
        }

        /// <summary>
        /// The game component that, once a frame on the game's thread, runs the queued actions
        /// and reports the sounds that have played to their end.
        /// </summary>
        public GameComponent CreateMainThreadQueue(Game game)
        {
            return new MainThreadQueue(game, this);
        }

        private class MainThreadQueue : GameComponent
        {
            private readonly DesktopPlatformService _service;

            public MainThreadQueue(Game game, DesktopPlatformService service)
                : base(game)
            {
                _service = service;
            }

            public override void Update(GameTime gameTime)
            {
                Action action;
                // The loop runs until the queue is empty, so actions queued by these actions also
                // run in this frame.
                while (_service._mainThreadActions.TryDequeue(out action))
                    action();

                Tuple<SoundEffectInstance, DelegateSound>[] ended;
                lock (_service._playing)
                {
                    // Sounds whose objects were disposed are dropped first, so they are not
                    // reported.
                    _service._playing.RemoveAll(x => x.Item2.IsDisposed);
                    // Stopped sounds are copied out under the lock and reported after it, so
                    // completion handlers run without the lock held.
                    ended = _service._playing.FindAll(x => x.Item1.State == SoundState.Stopped).ToArray();
                }
                foreach (var sound in ended)
                    sound.Item2.RaiseCompleted();
            }
        }
    }
}
