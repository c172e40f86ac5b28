/*
 * Spawns a burst of small coloured squares. Each one appears after a random delay, moves in a
 * straight line at a random angle and speed, cycles through a fixed colour list, and disappears
 * after a set lifetime. Start adds the particles as children and stores a callback, and the
 * container's Update checks every frame whether all of them are done before running it once.
 * ParticleSettings holds the ranges for one burst and has two presets.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VikingTales.Common.Display
{
    /// <summary>
    /// Container of spark particles. Once every particle has lived out its time, the callback from
    /// Start runs, once.
    /// </summary>
    class ParticleFactoryDisplayObject : DisplayObjectContainer
    {
        /// <summary>
        /// The colour cycle shared by all particles, built once from hex strings in the static
        /// constructor. A particle blends from each entry into the next and wraps around at the
        /// end.
        /// </summary>
        public static Color[] Colors;

        static ParticleFactoryDisplayObject()
        {
            string[] colors = {"feedbf", "fed875", "a64100", "00dcdcdc"};
            Colors = colors.Select(x=>x.ToColor()).ToArray();
        }

        private readonly Texture2D _texture;
        private readonly Random _random;

        private Action _onDone;

        /// <summary>
        /// Particles are drawn with one white pixel, tinted by their colour.
        /// </summary>
        public ParticleFactoryDisplayObject()
        {
            _texture = new Texture2D(Game1.Instance.GraphicsDevice, 1, 1);
            _texture.SetData(new[] { Color.White });
        }

        public void Start(ParticleSettings particleSettings, Action onDone = null)
        {
            // A later Start replaces the pending callback, and particles left from earlier calls
            // stay as children and still count toward the All check.
            _onDone = onDone;
            for (int i = 0; i < particleSettings.Count; i++)
            {
                AddChild(Particle.Create(_texture, particleSettings));
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (_onDone != null)
            {
                // The callback runs once, when every particle has lived out its time. With no
                // children, All is true and it runs at once.
                if (Children.OfType<Particle>().All(x => x.IsDone))
                {
                    var onDone = _onDone;
                    _onDone = null;
                    onDone();
                }
            }
        }

        class Particle : DisplayObject
        {
            private readonly Texture2D _texture;
            private Vector2 _endPos;
            public Color Color { get; set; }
            public Vector2 Velocity { get; set; }
            public bool IsDone { get; private set; }

            private static readonly Random _random = new Random();
            private TimeSpan _startTime;
            private int _waitMS;

            private ParticleSettings _particleSettings;

            public Particle(Texture2D texture)
            {
                _texture = texture;
                Color = Color.Red;
            }

            public override void DrawSpriteBatch(SpriteBatch spriteBatch, Color? color = null, float? scale = null,
                float? x = null, float? y = null)
            {
                var dx = (int)(x??0);
                var dy = (int)(y ?? 0);
                // Each particle is drawn as a square GlobalScale pixels wide at the given offset,
                // using the one-pixel texture tinted by Color.
                var target = new Rectangle(dx, dy, (int)GlobalScale, (int)GlobalScale);
                spriteBatch.Draw(_texture, target, Color);
            }

            public static Particle Create(Texture2D texture, ParticleSettings particleSettings)
            {
                var particle = new Particle(texture);
                particle._particleSettings = particleSettings;
                // Speed is set so the particle covers its random distance in exactly LifeTime ms.
                // With distance 30 and LifeTime 400 the speed is 0.075 units per ms, split into x
                // and y by the random angle.
                var angle = _random.NextDouble() * Math.PI * 2;
                var distance = _random.FromInterval(particleSettings.DistanceMin, particleSettings.DistanceMax);
                var velocity = distance/particleSettings.LifeTime;
                particle.Velocity = new Vector2((float)Math.Cos(angle)*velocity, (float)Math.Sin(angle)*velocity);

                var pos = new Vector2(_random.FromInterval(particleSettings.StartIntervalX.X, particleSettings.StartIntervalX.Y), _random.FromInterval(particleSettings.StartIntervalY.X, particleSettings.StartIntervalY.Y));
                particle.X = pos.X;
                particle.Y = pos.Y;
                particle._endPos = pos + particle.Velocity*particleSettings.LifeTime;
                // The spawn delay in ms is picked between MinSpawnTime and MaxSpawnTime; for
                // Meteor it falls between 0 and 250.
                particle._waitMS = (int)_random.FromInterval(particleSettings.MinSpawnTime, particleSettings.MaxSpawnTime);

                // The particle stays hidden until its delay has passed, so a newly created
                // particle draws nothing.
                particle.Visible = false;
                return particle;
            }

            public override void Update(GameTime gameTime)
            {
                base.Update(gameTime);
                // The first Update records the game time as the start, so the delay and lifetime
                // count from the particle's first update, not from Create.
                if (_startTime == TimeSpan.Zero) _startTime = gameTime.TotalGameTime;

                var totalTime = (gameTime.TotalGameTime - _startTime).TotalMilliseconds;

                if (totalTime < _waitMS)
                    return;

                Visible = true;

                // Lifetime is counted after the delay. With a 250 ms wait and a LifeTime of 400,
                // the particle is visible from 250 ms and done after 650 ms.
                if (totalTime > _particleSettings.LifeTime + _waitMS)
                {
                    Visible = false;
                    IsDone = true;
                    return;
                }

                var pos = new Vector2(X, Y);
                // Position moves by velocity times this frame's milliseconds, so the distance
                // travelled does not depend on the frame rate.
                pos += Velocity * (float) gameTime.ElapsedGameTime.TotalMilliseconds;
                X = pos.X;
                Y = pos.Y;

                // ci advances every ColorInterval ms and wraps over Colors, and cs is the
                // milliseconds into that step, so the colour blends towards the next one. With 100,
                // at 250 ms ci is 2 and cs is 50.
                var ci = (int) (totalTime/_particleSettings.ColorInterval);
                var cs = (float) (totalTime%_particleSettings.ColorInterval);
                var c0 = Colors[(ci)%Colors.Length];
                var c1 = Colors[(ci+1)%Colors.Length];
                Color = Color.Lerp(c0, c1, cs / _particleSettings.ColorInterval);
            }

            
        }
    }

    /// <summary>
    /// All times are in milliseconds. Each start interval holds its minimum in X and its maximum in
    /// Y, and every particle's start coordinates are picked from these ranges.
    /// </summary>
    struct ParticleSettings
    {
        public int Count { get; set; }
        public int MinSpawnTime { get; set; }
        public int MaxSpawnTime { get; set; }
        public int LifeTime { get; set; }
        public int DistanceMin { get; set; }
        public int DistanceMax { get; set; }
        public int ColorInterval { get; set; }
        public Vector2 StartIntervalX { get; set; }
        public Vector2 StartIntervalY { get; set; }

        public static ParticleSettings Meteor
        {
            get
            {
                return new ParticleSettings
                {
                    Count = 35,
                    MinSpawnTime = 0,
                    MaxSpawnTime = 250,
                    LifeTime = 400,
                    DistanceMin = 3,
                    DistanceMax = 30,
                    ColorInterval = 100,
                    StartIntervalX = new Vector2(-9, 9),
                    StartIntervalY = new Vector2(-15, 17),
                };
            }
        }

        /// <summary>
        /// Bomb starts every particle at the origin and uses more particles than Meteor, flying
        /// farther, with a shorter spawn spread.
        /// </summary>
        public static ParticleSettings Bomb
        {
            get
            {
                return new ParticleSettings
                {
                    Count = 90,
                    MinSpawnTime = 0,
                    MaxSpawnTime = 150,
                    LifeTime = 400,
                    DistanceMin = 15,
                    DistanceMax = 40,
                    ColorInterval = 100,
                    StartIntervalX = new Vector2(0, 0),
                    StartIntervalY = new Vector2(0, 0),
                };
            }
        }
    }
}
