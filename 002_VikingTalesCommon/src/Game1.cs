/*
 * Hosts the game loop: it sets up touch input, loads the sprite atlases and fonts, and creates the
 * sound and screen managers on the first content load. Later loads, such as after a device reset,
 * only reload assets and tell components to restore. Update handles input and score checks, and
 * applies any pending language change before components update. Draw is skipped while the game is
 * paused or loading. Language and purchase state are written to Persistent and saved at once. Game
 * events are copied under a read lock and then delivered to display components on the main thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Newtonsoft.Json;
using TexturePackerLoader;
using VikingTales.Common.Common;
using VikingTales.Common.Common.Sounds;
using VikingTales.Common.Controls;
using VikingTales.Common.Display;
using VikingTales.Common.Dependency;
using VikingTales.Common.Localization;
using VikingTales.Common.Model;
using VikingTales.Common.Model.Items;
using VikingTales.Common.Screens;
using static VikingTales.Common.Dependency.Registrar;

namespace VikingTales.Common
{
    public partial class Game1 : Game
    {
        #region Sounds

        /// <summary>
        /// Sound asset paths; the names carry no file extension.
        /// </summary>
        public const string SOUND_MAIN = "Sounds/vik_main";
        public const string SOUND_WIN = "Sounds/game_win_loop";
        public const string SOUND_INTRO = "Sounds/intro_music_loop";
        public const string SOUND_AXE_SLASH = "Sounds/axe_slash";
        public const string SOUND_GAME = "Sounds/ingame_looped_1";
        public const string SOUND_GAME_BOSS = "Sounds/vik_gamemusic2_loop";
        public const string SOUND_VICTORY_SHORT = "Sounds/victoryshrt";

        public const string SOUND_RAGNAR_ATTACK1 = "Sounds/ragnar_attack1";
        public const string SOUND_RAGNAR_ATTACK2 = "Sounds/ragnar_attack2";
        public const string SOUND_RAGNAR_ATTACK3 = "Sounds/ragnar_attack3";
        public const string SOUND_ROLAN_ATTACK1 = "Sounds/rolan_attack1";
        public const string SOUND_ROLAN_ATTACK2 = "Sounds/rolan_attack2";
        public const string SOUND_ROLAN_ATTACK3 = "Sounds/rolan_attack3";
        public const string SOUND_ROLANA_CAST = "Sounds/rolana_cast";
        public const string SOUND_STEPS1 = "Sounds/steps_1";
        public const string SOUND_STEPS2 = "Sounds/steps_2";
        public const string SOUND_STEPS3 = "Sounds/steps_3";

        public const string SOUND_IDLE_MELEE = "Sounds/skeleton_melee_idle";
        public const string SOUND_DEATH_MELEE = "Sounds/skeleton_melee_death";
        public const string SOUND_IDLE_ARCHER = "Sounds/skeleton_archer_idle";
        public const string SOUND_ATTACK_ARCHER = "Sounds/skeleton_archer_attack";
        public const string SOUND_DEATH_ARCHER = "Sounds/skeleton_archer_death";

        public const string SOUND_HIT_RAGNAR = "Sounds/ragnar_hit";
        public const string SOUND_HIT_ROLAN = "Sounds/rolan_hit";
        public const string SOUND_HIT_ROLANA = "Sounds/rolana_hit";
        public const string SOUND_DEATH_RAGNAR = "Sounds/ragnar_death";
        public const string SOUND_DEATH_ROLAN = "Sounds/rolan_death";
        public const string SOUND_DEATH_ROLANA = "Sounds/rolana_death";
        public const string SOUND_FLY_AXE = "Sounds/fly_axe";
        public const string SOUND_FLY_SPEAR = "Sounds/fly_spear";
        public const string SOUND_JUMP = "Sounds/jump";

        /// <summary>
        /// Format pattern for numbered intro sounds; {0:00} pads to two digits, so formatting with
        /// 3 gives "Sounds/intro_frame03" and with 12 gives "Sounds/intro_frame12".
        /// </summary>
        public const string SOUND_INTRO_TEMPLATE = "Sounds/intro_frame{0:00}";

        public const string SOUND_FIRE = "Sounds/fire";

        public const string SOUND_IDLE_BOMBER = "Sounds/skeleton_bomber_idle";
        public const string SOUND_DEATH_BOMBER = "Sounds/skeleton_bomber_death";
        public const string SOUND_BOMB_THROW = "Sounds/bomb_throw";
        public const string SOUND_BOMB_LANDING = "Sounds/bomb_landing";
        public const string SOUND_BOMB_EXPLOSION = "Sounds/bomb_explosion";
        public const string SOUND_BARREL_BREAKING = "Sounds/barrel_breaking";

        public const string SOUND_RUNE = "Sounds/rune";
        public const string SOUND_PICK_UP = "Sounds/pick_up";
        public const string SOUND_ORB = "Sounds/orb";

        public const string SOUND_CLICK = "Sounds/click";
        public const string SOUND_LOSE = "Sounds/lose_loop";

        public const string SOUND_IDLE_MAGE = "Sounds/mage_idle";
        public const string SOUND_DEATH_MAGE = "Sounds/mage_death";

        public const string SOUND_IDLE_LICH = "Sounds/lich_idle";
        public const string SOUND_ATTACK_LICH = "Sounds/lich_attack";
        public const string SOUND_DEATH_LICH = "Sounds/lich_death";

        public const string SOUND_IDLE_GOLEM = "Sounds/golem_idle";
        public const string SOUND_ATTACK_GOLEM = "Sounds/golem_attack";
        public const string SOUND_DEATH_GOLEM = "Sounds/golem_death";

        public const string SOUND_IDLE_GHOST = "Sounds/ghost_idle";
        public const string SOUND_ATTACK_GHOST = "Sounds/ghost_attack";
        public const string SOUND_DEATH_GHOST = "Sounds/ghost_death";

        public const string SOUND_APPEARING_GHOST = "Sounds/ghost_appearing";
        public const string SOUND_DISAPPEARING_GHOST = "Sounds/ghost_disappearing";

        // BOSS 1
        public const string SOUND_IDLE_BOSS1 = "Sounds/boss1_idle";
        public const string SOUND_ATTACK_BOSS1 = "Sounds/boss1_attack";
        public const string SOUND_BOSS1_EGG_DEPLOY = "Sounds/boss1_egg_deploy";
        public const string SOUND_DEATH_BOSS1 = "Sounds/boss1_death";
        public const string SOUND_BOSS1_HIT = "Sounds/boss1_hit";

        // BOSS 2
        public const string SOUND_IDLE_BOSS2 = "Sounds/boss3_idle";
        public const string SOUND_ATTACK_BOSS2 = "Sounds/boss3_attack";
        public const string SOUND_DEATH_BOSS2 = "Sounds/boss3_death";
        public const string SOUND_BOSS2_HIT = "Sounds/boss3_hit";
        public const string SOUND_BOSS2_SHIELD_ON = "Sounds/boss3_shield_on";
        public const string SOUND_BOSS2_SHIELD_OFF = "Sounds/boss3_shield_off";

        // BOSS 3
        public const string SOUND_IDLE_BOSS3 = "Sounds/boss2_idle";
        public const string SOUND_ATTACK_BOSS3 = "Sounds/boss2_attack";
        public const string SOUND_DEATH_BOSS3 = "Sounds/boss2_death";
        public const string SOUND_BOSS3_HIT = "Sounds/boss2_hit";
        public const string SOUND_BOSS3_SPAWN = "Sounds/boss2_spawn";

        // WOLF
        public const string SOUND_ATTACK_WOLF = "Sounds/wolf_attack";
        public const string SOUND_HIT_WOLF = "Sounds/wolf_hit";
        public const string SOUND_DEATH_WOLF = "Sounds/wolf_death";

        // GUI
        public const string SOUND_PRAY_MENU = "Sounds/pray_menu";
        public const string SOUND_CHEST_OPEN = "Sounds/sunduk_open";
        public const string SOUND_HEALING = "Sounds/fx_healing";


        #endregion

        public SpriteSheet SpriteSheetAtlas1 { get; private set; }
        public SpriteSheet SpriteSheetFlags { get; private set; }

        private GraphicsDeviceManager graphics;

        /// <summary>
        /// Design size in portrait orientation, 640 wide and 1136 tall; these fields are static and
        /// writable from anywhere.
        /// </summary>
        public static float TargetWidth = 640;
        public static float TargetHeight = 1136;

        bool _isNetworkConnected;

        TimeSpan _networkCheckInterval;
        TimeSpan _updateScoreCheckInterval;
        bool _cultureChanged;
        private bool _isPaused;
        private bool _isClosing;
        private bool _isClosed;
        private Common.Controls.TextBlock _fpsText;

        private bool _pinching;
        private float _pinchInitialDistance;
        private float _startScale;
        private float _scrollWheelVal;

        /// <summary>
        /// Starts at 0.8; only this class can change it.
        /// </summary>
        public static float Scale { get; private set; } = 0.8f;

        public float DisplayWidth { get; private set; }
        public float DisplayHeight { get; private set; }
        public float ScaledDisplayWidth { get; private set; }
        public float ScaledDisplayHeight { get; private set; }
        public bool IsDesktop { get; private set; }

        public static Game1 Instance { get; private set; }
        public SpriteFont Font { get; private set; }
        public SpriteFont FontBold { get; private set; }


        internal ScreenManager ScreenManager { get; private set; }
        internal TweenManager TweenManager { get; private set; }

        internal List<AnimationManager> AnimationManagers { get; private set; }

        public static bool IsLocked { get; set; }
        public float ZoomScale { get; set; }

        internal GameState GameState { get; private set; }

        public event EventHandler LoadComplete;

        internal Persistent Persistent { get; private set; }
        public BitmapFont BitFont { get; private set; }

        internal SoundManager SoundManager { get; private set; }
        
        public event EventHandler<CancelEventArgs> Exiting;

        /// <summary>
        /// Reads through GameState, so it throws if GameState has not been set yet.
        /// </summary>
        internal InventoryModel Inventory { get { return GameState.Inventory; } }
        
        public bool UpdateScoresPending { get; set; }

        /// <summary>
        /// A fixed en-US culture, separate from the user's chosen language in CultureInfo below.
        /// </summary>
        public static readonly CultureInfo Culture = new CultureInfo("en-US");

        public CultureInfo CultureInfo
        {
            get { return Service.CultureInfo; }
            set
            {
                // Raising the flag first means the next Update pushes the new language to the
                // screens; the rest of the setter needs Persistent to be set already, and each
                // assignment saves it to storage.
                _cultureChanged = true;
                Service.CultureInfo = value;
                Persistent.CultureCode = value.Name;
                LocalResources.Culture = value;
                Persistent.Save();
            }
        }

        public bool IsEng
        {
            // Any culture other than exactly "en-US" reads as false.
            get { return CultureInfo.Name == "en-US"; }
            // Assigning false always selects ru-RU; either value goes through the CultureInfo
            // setter, so it is saved and applied on the next Update.
            set { CultureInfo = new CultureInfo(value ? "en-US" : "ru-RU"); }
        }

        public float ScreenPoint { get; private set; }

        private static void prepareAction(object s, PreparingDeviceSettingsEventArgs e)
        {
            // PreserveContents keeps a render target's pixels when it is set again, instead of
            // letting them be discarded.
            e.GraphicsDeviceInformation.PresentationParameters.RenderTargetUsage = RenderTargetUsage.PreserveContents;
        }

        public ReaderWriterLockSlim Lock { get; private set; }

        public bool IntroOnce { get; set; }

        public bool SuspendCaching { get; set; }
        public bool RestoreCaching { get; set; }

        protected override void Initialize()
        {
            // Only these gesture types are reported by TouchPanel; any others are not recognised.
            TouchPanel.EnabledGestures =
                GestureType.Tap |
                GestureType.VerticalDrag |
                GestureType.HorizontalDrag |
                GestureType.Flick |
                GestureType.DoubleTap |
                GestureType.Pinch |
                GestureType.Hold |
                GestureType.FreeDrag |
                GestureType.DragComplete;

            // Lets mouse input produce gestures and touch points, so desktop runs use the same
            // input path as touch devices.
            TouchPanel.EnableMouseGestures = true;
            TouchPanel.EnableMouseTouchPoint = true;

            // In MonoGame, base.Initialize calls LoadContent, so the managers made on the first
            // load exist after this line only when LoadContent ran without awaiting.
            base.Initialize();

            Service.CheckFullVersionBought(r =>
                                           {
                                               // A null answer means the purchase state is unknown,
                                               // so the stored flag is left as it was.
                                               if (r == null)
                                                   return;
                                               Persistent.IsBought = r.Value;
                                               Persistent.Save();
                                           });

            if (Platform == Platform.WinPhone)
            {
                // On Windows Phone a device reset reloads every asset; LoadContent then takes its
                // restore branch because ScreenManager already exists.
                GraphicsDevice.DeviceReset += (s, e) => LoadContent();
            }
        }

        public FrameCounter Counter { get; private set; }
        public Platform Platform { get; private set; }

        public void TraceCheckpoint(string msg)
        {
        }

        #region Content

        /// <summary>
        /// Because this is async void, callers do not wait for it: on Windows Phone the first
        /// Task.Delay returns control to the caller, and the rest runs later. On other platforms no
        /// delay is awaited, so the whole method finishes before it returns.
        /// </summary>
        protected override async void LoadContent()
        {
            // Keeps Draw from running while the assets below are unloaded or only partly loaded;
            // every path through the method clears the flag again.
            _isPaused = true;

            if (SpriteSheetAtlas1 != null)
            {
                SpriteSheetAtlas1.Sprite("ability/ability_sign_up").Texture.GetHashCode();
            }
            // Unloads everything this ContentManager loaded before, so both atlases and the font
            // are loaded fresh below.
            Content.Unload();

            if (Platform == Platform.WinPhone)
            {
                // Short pauses between heavy loads on Windows Phone; each await hands control back
                // to the game loop.
                await Task.Delay(50);
            }

            var loader = new SpriteSheetLoader(Content);
            SpriteSheetAtlas1 = loader.Load("Atlas1");
            
            if (SpriteSheetAtlas1 != null)
            {
                SpriteSheetAtlas1.Sprite("ability/ability_sign_up").Texture.GetHashCode();
            }

            if (Platform == Platform.WinPhone)
            {
                await Task.Delay(50);
            }

            SpriteSheetFlags = loader.Load("flags");

            if (Platform == Platform.WinPhone)
            {
                await Task.Delay(50);
            }

            BitFont = new BitmapFont(Content, "font", GraphicsDevice, spacing: 1);


            // A reload, not the first load: components are told to restore, and the existing
            // managers are kept rather than built again.
            if (ScreenManager != null)
            {
                RaiseGameEvent(GameEventType.Restore);
                _isPaused = false;
                return;
            }

            // First load only; the sound starts muted when music is off in the saved settings, and
            // Persistent must be set before this point.
            SoundManager = new SoundManager {IsMuted = !Persistent.IsMusicEnabled};
            ScreenManager = new ScreenManager();
            // Added to Components, so base.Update and base.Draw drive the screens.
            Components.Add(ScreenManager);

            // Fires only on the first load, after the managers exist.
            if (LoadComplete != null)
                LoadComplete(this, EventArgs.Empty);

            _isPaused = false;
        }

        protected override void UnloadContent()
        {

        }

        #endregion

        protected override void Update(GameTime gameTime)
        {
            // Input and score checks run before the language update and before components update
            // in base.Update.
            _HandleInput();
            _CheckScores(gameTime);
            // A new language reaches the shown views once, on the game's thread.
            if (_cultureChanged)
            {
                _cultureChanged = false;
                ScreenManager.UpdateOnCultureChange();
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // While paused, the frame is skipped before Clear, so nothing is drawn and the frame
            // counter does not advance.
            if (_isPaused)
                return;

            GraphicsDevice.Clear(Color.Black);

            var total = (float)gameTime.ElapsedGameTime.TotalSeconds;
            
            // Gets the seconds since the last frame, for example about 0.0167 at 60 frames per
            // second.
            Counter.Update(total);
            base.Draw(gameTime);

            // The flags are cleared only after a full draw, so SuspendCaching stays on until the
            // first frame drawn after RestoreCaching was set.
            if (RestoreCaching)
            {
                SuspendCaching = false;
                RestoreCaching = false;
            }
        }

        public void RaiseGameEvent(GameEventType eventType)
        {
            // Copies the display components into an array under a read lock, so the loop below on
            // the main thread does not walk the live Components collection.
            var components = Lock.ReaderFunc(() => Components
                .OfType<DisplayObject>()
                .ToArray(), "game.RaiseGameEvent");

            // The event is queued for the main thread, so it may arrive after this method returns.
            Service.BeginInvokeOnMainThread(() =>
            {
                // Each component gets its own GameEvent instance.
                foreach (var component in components)
                    component.OnGameEvent(new GameEvent() { EventType = eventType });
            });
        }

        /// <summary>
        /// Joins the text of the save files in the order save, save1, save2 and skips any file that
        /// is missing.
        /// </summary>
        string _CreateSaveReport()
        {
            var file2 = VikingTales.Common.Dependency.Registrar.Service.LoadFile("save2");
            var file1 = VikingTales.Common.Dependency.Registrar.Service.LoadFile("save1");
            var file = VikingTales.Common.Dependency.Registrar.Service.LoadFile("save");

            var list = new List<string>();

            Action<byte[]> addReport = (bytes) =>
            {
                if (bytes != null)
                {
                    var result = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                    list.Add(result);
                }
            };

            addReport(file);
            addReport(file1);
            addReport(file2);

            // For example, with only save and save2 present the result is "A@@C"; if no file is
            // present it is an empty string.
            return string.Join("@@", list);
        }

        public void OnPause()
        {
            // The null check covers a pause that arrives before the first LoadContent has created
            // the manager.
            if (SoundManager != null)
                SoundManager.IsMuted = true;
            _isPaused = true;
        }

        public void OnResume()
        {
            // Sound stays muted while the full-version popup is shown; otherwise it follows the
            // saved music setting.
            if (SoundManager != null && !FullVersionPopup.IsShown)
                SoundManager.IsMuted = !Persistent.IsMusicEnabled;

            _isPaused = false;
        }

        public Action Finish { get; set; }

        public void SetScreenVisible(bool invisible)
        {
            // The parameter is inverted: passing true hides the active screen, and passing false
            // shows it.
            ScreenManager.ActiveScreen.Visible = !invisible;
        }

        public void BuyFullVersion(Action<bool> onDone)
        {
            Service.BuyFullVersion(result =>
            {
                // A purchase is saved at once; on failure, a non-empty message from the service is
                // shown to the user.
                if (result.Success)
                {
                    Persistent.IsBought = true;
                    Persistent.Save();
                }
                else
                {
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        Notification.Show(result.Message);
                    }
                }

                // The caller's callback always runs, on both success and failure.
                onDone(result.Success);
            });
        }

        public void RemoveBuyFullVersion()
        {
            // The local flag is cleared and saved right after the service call, whatever that call
            // results in.
            Service.RemoveFullVersionPurchase();

            Persistent.IsBought = false;
            Persistent.Save();
        }

        public Task<bool> UpdateTopScoreAsync()
        {
            // Runs UpdateTopScore on a thread-pool task, so it must not touch state that only the
            // game thread may change.
            return Task.Factory.StartNew<bool>(UpdateTopScore);
        }

        /// <summary>
        /// Reads straight from Persistent, so Persistent must be set first.
        /// </summary>
        public string UniqueKey { get { return Persistent.UniqueKey; }}

        public void TraceStart() { }
    }
}
