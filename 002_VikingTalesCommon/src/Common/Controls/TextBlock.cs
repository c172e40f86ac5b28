/*
 * Draws text as coloured chunks in a bitmap font, laid out line by line and aligned horizontally
 * and vertically within its box. Setting Text to a new value marks it for reparsing and drops any
 * cached texture. On each draw, TextFunc, when set, supplies the text afresh. The text is parsed
 * into chunks and grouped into lines at chunks that end with a newline. When caching is on both
 * globally and per instance, the lines are rendered once into a render target kept as Texture and
 * then drawn as one image until the text, alpha or scale changes; otherwise the chunks are drawn
 * straight into the caller's sprite batch on every draw.
 */
namespace VikingTales.Common.Common.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Display;
    using VikingTales.Common.Display;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>
    /// Warning - do not put high volumes into this - will eat unmanaged resources like there's no tomorrow
    /// </summary>
    internal partial class TextBlock : DisplayObject
    {
        /// <summary>
        /// The constructor's width, or, when that was 0, the first measured line's width after
        /// drawing.
        /// </summary>
        public override float Width => _width;

        public override float Height
        {
            get
            {
                // An explicit height from the constructor or setter wins over the measured
                // _height.
                return _setHeight ?? _height;
            }
            set
            {
                base.Height = value;
                _setHeight = value;
            }
        }

        protected float _width;
        /// <summary>
        /// Rebuilt in unscaled units as the sum of measured line heights each time chunks are
        /// drawn.
        /// </summary>
        protected float _height;
        private bool _shouldReparse;
        /// <summary>
        /// The flat parse result; _chunksLines below groups it by line.
        /// </summary>
        private IEnumerable<TextChunk> _chunks;
        private List<List<TextChunk>> _chunksLines;
        private string _text;
        private RectangleShape _borderRect;
        private float? _setHeight;
        /// <summary>
        /// Alpha and scale baked into the cached texture; a change to either forces a re-render.
        /// </summary>
        private float _prevAlpha;
        private float _prevScale;

        public string Text
        {
            get { return _text; }
            set
            {
                // Assigning an identical string does nothing, so a TextFunc that returns unchanged
                // text keeps the cache.
                if (_text != value)
                {
                    _text = value;
                    _shouldReparse = true;

                    ClearTexture();
                }
            }
        }
        public Func<string> TextFunc { get; set; }

        public Color? BorderColor { get; set; }

        public Color TextColor { get; set; }

        public TextHAlignment TextHAlignment { get; set; }

        public TextVAlignment TextVAlignment { get; set; }

        public BitmapFont Font { get; set; }

        public float FontSize { get; set; }

        public float LineSpacing { get; set; }

        public Texture2D Texture { get; private set; }

        public static bool EnableCachingGlobal { get; set; }

        public bool EnableCaching { get; set; }

        private bool ActualEnableCaching
        {
            get
            {
                // Caching needs both the static switch, which the static constructor turns on, and
                // the per-instance flag.
                return EnableCachingGlobal && EnableCaching;
            }
        }

        public float TextWidth { get; private set; }

        static TextBlock()
        {
            EnableCachingGlobal = true;
        }

        /// <summary>
        /// Counted down by the first two draws, each of which discards any texture so it is
        /// rendered again.
        /// </summary>
        int _count = 2;
        public TextBlock(float width = 0)
        {
            EnableCaching = true;

            _width = width;

            // The font defaults to the game-wide bitmap font.
            Font = Game1.BitFont;
        }

        public TextBlock(float width, float height, TextVAlignment textVAlignment = TextVAlignment.Center) : this(width)
        {
            TextVAlignment = textVAlignment;
            _setHeight = height;
        }

        public void ClearTexture()
        {
            // Disposes the render target behind Texture; the next caching draw builds a new one.
            if (Texture != null)
            {
                Texture.Dispose();
                Texture = null;
            }
        }

        public override void DrawSpriteBatch(SpriteBatch spriteBatch, Color? color = null, float? scale = null, float? x = null, float? y = null)
        {
            // Nothing is drawn without a font or without any source of text.
            if (Font == null || (string.IsNullOrEmpty(Text) && TextFunc == null))
            {
                return;
            }

            if (FontSize == 0)
            {
                // A zero FontSize falls back to the font's base size, which makes sizeScale 1
                // below.
                FontSize = Font.SizeBase;
            }

            // The text goes through its setter, so only a changed result triggers reparsing and
            // drops the texture.
            Text = TextFunc != null ? TextFunc() : Text;

            if (string.IsNullOrEmpty(Text))
            {
                return;
            }

            if (_prevAlpha != GlobalAlpha)
            {
                ClearTexture();
                _prevAlpha = GlobalAlpha;
            }

            if (_prevScale != GlobalScale)
            {
                ClearTexture();
                _prevScale = GlobalScale;
            }

            if (_shouldReparse)
            {
                // Each chunk flagged EndsWithNewLine closes the current line, and any trailing
                // chunks form a last line: chunks A, B(newline), C give lines [A, B] and [C]. An
                // empty parse leaves _chunksLines unchanged.
                _chunks = _ParseTextToChunks(Text);

                if (_chunks != null && _chunks.Count() > 0)
                {
                    _chunksLines = new List<List<TextChunk>>();

                    var chunkLine = new List<TextChunk>();
                    foreach (var chunk in _chunks)
                    {
                        chunkLine.Add(chunk);
                        if (chunk.EndsWithNewLine)
                        {
                            _chunksLines.Add(chunkLine);
                            chunkLine = new List<TextChunk>();
                        }
                    }
                    if (chunkLine.Count > 0)
                    {
                        _chunksLines.Add(chunkLine);
                    }
                }

                _shouldReparse = false;
            }

            if (_count > 0)
            {
                ClearTexture();
                _count--;
            }

            var recreate = false;
            RenderTarget2D renderTarget = null;

            var originalSpriteBatch = spriteBatch;
            var origPos = new Vector2(x ?? 0, y ?? 0);
            var origScissorRectangle = GraphicsDevice.ScissorRectangle;

            // Redirects drawing to a new render target at origin 0,0, sized to the scaled box.
            if (Texture == null && ActualEnableCaching)
            {
                recreate = true;

                x = 0;
                y = 0;

                StopParentChain = true;

                var width = (int)(Width * GlobalScale);
                // Uses the larger of the explicit height and the last measured height.
                var height = (int)(Math.Max(Height * GlobalScale, _height * GlobalScale));

                // A zero width falls back to 256 pixels, and a zero height to one font line
                // spacing per text line.
                if (width == 0)
                {
                    width = 256;
                }

                if (height == 0)
                {
                    height = (int)(_chunksLines.Count * Font.LineSpacing * GlobalScale);
                }

                // On iOS both sides are rounded with Helper.ToPowerOfTwo; elsewhere the height
                // gets 5 extra pixels.
                if (Game1.Platform == Platform.iOS)
                {
                    height = Helper.ToPowerOfTwo(height);
                    width = Helper.ToPowerOfTwo(width);
                }
                else
                {
                    height += 5;
                }

                renderTarget = new RenderTarget2D(GraphicsDevice, width,
                    height, false, GraphicsDevice.PresentationParameters.BackBufferFormat, DepthFormat.Depth24);

                // set the render target as our back buffer, so that everything renders to it instead of the screen
                GraphicsDevice.SetRenderTarget(renderTarget);
                GraphicsDevice.DepthStencilState = DepthStencilState.Default;

                // draw everything
                GraphicsDevice.Clear(Color.Transparent);

                // A separate batch draws into the target, leaving the caller's batch untouched
                // until it is restored below.
                spriteBatch = new SpriteBatch(GraphicsDevice);
                spriteBatch.Begin(samplerState: SamplerState.PointClamp);
            }

            // Runs whenever there is no texture: while caching builds a new one, or on every draw
            // when caching is off.
            if (_chunks != null && _chunks.Count() > 0 && Texture == null)
            {
                float lineY = 0;
                int lineNum = 1;
                _height = 0;
                TextWidth = 0;
                foreach (var lineChunks in _chunksLines)
                {
                    var lineString = string.Join(string.Empty, lineChunks.Select(l => l.Text));

                    var drawnLineX = x.Value;
                    var drawnLineY = y.Value + lineY;
                    var measuredLineSize = Font.MeasureString(lineString, FontSize * GlobalScale);
                    // Each line adds at least 10 units; dividing by GlobalScale keeps _height
                    // unscaled.
                    _height += (Math.Max(10, measuredLineSize.Y)) / GlobalScale;

                    // Only the first measured line sets an unspecified width, since _width is
                    // nonzero afterwards; TextWidth tracks the widest line.
                    if (_width == 0)
                    {
                        _width = Math.Max(_width, measuredLineSize.X / GlobalScale);                    
                    }
                    TextWidth = Math.Max(TextWidth, measuredLineSize.X / GlobalScale);
                    var sizeScale = FontSize / Font.SizeBase;
                    if (TextHAlignment == TextHAlignment.Center)
                    {
                        // Box width 200 at scale 1 with a 120-wide line gives x + 40.
                        drawnLineX = x.Value + (Width * GlobalScale - measuredLineSize.X) / 2;
                    }
                    else if (TextHAlignment == TextHAlignment.Right)
                    {
                        drawnLineX = x.Value + (Width * GlobalScale) - measuredLineSize.X;
                    }

                    if (TextVAlignment == TextVAlignment.Center)
                    {
                        drawnLineY = y.Value + (Height * GlobalScale - measuredLineSize.Y) / 2f * lineNum /
                               _chunksLines.Count + (lineNum - 1) * Font.LineSpacing / 2 * GlobalScale * sizeScale;
                    }
                    else if (TextVAlignment == TextVAlignment.Bottom)
                    {
                        // Places each line against the bottom edge using only its own height.
                        drawnLineY = y.Value + (Height * GlobalScale) - measuredLineSize.Y ;
                    }

                    foreach (var chunk in lineChunks)
                    {
                        var measuredChunkSize = Font.MeasureString(chunk.Text, FontSize * GlobalScale);

                        var textColor = chunk.Color;
                        if (color != null && color != Color.White)
                        {
                            // A non-white tint scales every component of the chunk colour by the
                            // tint's red value alone; red 128 roughly halves them.
                            textColor = textColor * (color.Value.R / 255f);
                        }

                        // Alpha is applied at draw time, which is why a changed GlobalAlpha
                        // invalidates the cache.
                        Font.Draw(spriteBatch, chunk.Text, new Vector2(drawnLineX, drawnLineY), textColor * GlobalAlpha, FontSize * GlobalScale);

                        drawnLineX += measuredChunkSize.X;
                    }

                    // Advances the top-aligned position by the line's measured height plus
                    // LineSpacing times the caller's scale.
                    lineY += measuredLineSize.Y + LineSpacing * scale.Value;
                    lineNum++;
                }
            }

            if (BorderColor != null && Width > 0)
            {
                if (_borderRect == null)
                {
                    // Created once, with the size at that moment.
                    _borderRect = new RectangleShape(Width, Height, BorderColor.Value);
                }

                _borderRect.DrawSpriteBatch(spriteBatch, null, scale.Value, x.Value, y.Value);

            }

            if (recreate)
            {
                // unset the rendertarget
                Texture = renderTarget;

                spriteBatch.End();

                spriteBatch.Dispose();

                StopParentChain = false;

                GraphicsDevice.SetRenderTarget(null);
                spriteBatch = originalSpriteBatch;
                x = origPos.X;
                y = origPos.Y;

                GraphicsDevice.ScissorRectangle = origScissorRectangle;
            }
        
            if(Texture != null)
            {
                // Drawn at its pixel size without further scaling, since GlobalScale was applied
                // while rendering it.
                spriteBatch.Draw(Texture, destinationRectangle: new Rectangle((int)x.Value, (int)y.Value, Texture.Width, Texture.Height), sourceRectangle: new Rectangle(0, 0, Texture.Width, Texture.Height), color: Color.White);
            }
        }

        /// <summary>
        /// One run of text in a single colour, flagged when a line break follows it.
        /// </summary>
        private class TextChunk
        {
            public Color Color { get; set; }

            public string Text { get; set; }

            public bool EndsWithNewLine { get; set; }
        }
    }
}
