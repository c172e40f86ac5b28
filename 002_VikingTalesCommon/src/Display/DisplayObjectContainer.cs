/*
 * Holds a list of child display objects, sizes itself from them, draws them and passes update,
 * touch, gesture and game events down to them. Changes to the list happen under a write lock, and
 * each change publishes a fresh array in Children, so readers loop over a fixed copy. Drawing
 * works out each child's screen position by adding the offsets of its ParentChain, and multiplies
 * the child's scale by each parent's scale unless the child ignores global scale. When
 * CacheAsTexture is set, the children are first drawn once into a render target, and that texture
 * is then drawn in their place until caching ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TinyTween;
using VikingTales.Common.Common;

namespace VikingTales.Common.Display
{
  internal class DisplayObjectContainer : DisplayObject
  {
    /// <summary>
    /// Replaced by a new array on every insert or remove, never changed in place, so code that
    /// enumerates it while another thread edits the list keeps a consistent set.
    /// </summary>
    public IEnumerable<DisplayObject> Children { get; private set; }
    public bool CacheAsTexture { get; set; }
    public Texture2D Texture { get; private set; }

    /// <summary>
    /// Backing list for Children; it is only changed inside the write lock.
    /// </summary>
    readonly List<DisplayObject> _displayOjects = new List<DisplayObject>();

    readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

    /// <summary>
    /// Used when the batch is restarted after a child that draws itself, so the restored
    /// ScissorRectangle keeps clipping.
    /// </summary>
    static readonly RasterizerState _scissorTest = new RasterizerState {ScissorTestEnable = true};


    public DisplayObjectContainer()
    {
      Children = new DisplayObject[0];
    }


    public virtual void AddChild(DisplayObject displayObject, float? x = null, float? y = null)
    {
      // Passing the current count makes InsertChild append at the end.
      InsertChild(Children.Count(), displayObject, x, y);
    }


    public void InsertChild(int index, DisplayObject displayObject, float? x = null, float? y = null)
    {
      _lock.WriteLock(() =>
      {
        // A child is detached from its old container without being disposed, so it belongs to only
        // one container at a time.
        if (displayObject.Parent != null)
          displayObject.Parent.RemoveChild(displayObject, false);

        if (x != null) displayObject.X = (float)x;
        if (y != null) displayObject.Y = (float)y;

        // An index past the end is clamped, e.g. index 10 with 3 children inserts at position 3.
        _displayOjects.Insert(Math.Min(index, _displayOjects.Count), displayObject);
        displayObject.Parent = this;

        // This only ever sets the flag to true, and only when the child is inserted.
        if (IgnoreGlobalScale)
          displayObject.IgnoreGlobalScale = true;

        Children = _displayOjects.ToArray();
      });
    }


    public void AddChilds(IEnumerable<DisplayObject> children)
    {
      foreach (var child in children)
        AddChild(child);
    }


    public void RemoveChild(DisplayObject child, bool dispose = true)
    {
      _lock.WriteLock(() =>
      {
        // A child that isn't in the list leaves the list unchanged, but it is still disposed when
        // dispose is true.
        _displayOjects.Remove(child);
        if (dispose)
          child.Dispose();
        Children = _displayOjects.ToArray();
      });
    }


    public override float Width
    {
      get
      {
        if (Children.Count() == 0)
          return 0;

        // Furthest right edge of any child in local units, e.g. a child at X=10 with Width 50 and
        // Scale 2 gives 110; the setter ignores assignments.
        return Children.Max(x => x.X + x.Width * x.Scale);
      }
      set
      {
      }
    }

    public override float Height
    {
      get
      {
        if (Children.Count() == 0)
          return 0;

        return Children.Max(x => x.Y + x.Height * x.Scale);
      }
      set
      {
      }
    }

    public override float ActualHeight
    {
      get
      {
        if (Children.Count() == 0)
          return 0;

        // Unlike Height, the child's Scale is not applied here.
        return Children.Max(x => x.Y + x.ActualHeight);
      }
    }

    public override float ActualWidth
    {
      get
      {
        if (Children.Count() == 0)
          return 0;

        return Children.Max(x => x.X + x.ActualWidth);
      }
    }


    public void ClearTexture()
    {
      if (Texture != null)
        Texture.Dispose();
      Texture = null;
    }


    public override void DrawSpriteBatch(SpriteBatch spriteBatch, Color? color = null, float? scale = null,
      float? x = null, float? y = null)
    {
      // Records whether a cached texture existed on entry; used below to set clip sizes on the
      // first uncached draw after caching.
      var isTextureNull = Texture == null;

      // Clip-Width for cached stuff
      if (CacheAsTexture)
        ClipWidth = ClipHeight = 0;

      // No need to cache it anymore
      if (Texture != null && Game1.SuspendCaching)
      {
        Texture.Dispose();
        Texture = null;
      }


      // If we should cache AND we don't have a texture, create one
      if (CacheAsTexture && Texture == null)
      {
        // The cache is rendered at scale 1, and the caller's scale is restored after the batch
        // ends.
        var oldScale = scale;
        scale = 1;
        // Get the max width AND height (power of two)
        var width = (int) (Width * scale);
        var height = (int) (Height * scale);

        if (Game1.Platform == Common.Platform.iOS)
        {
          height = Helper.ToPowerOfTwo(height);
          width = Helper.ToPowerOfTwo(width);
        }

        // Stop drawing anywhere else
        StopParentChain = true;
        // Parent must be set while caching, or this throws a NullReferenceException.
        Parent.StopParentChain = true;

        var rt = new RenderTarget2D(GraphicsDevice, width, height, false,
          GraphicsDevice.PresentationParameters.BackBufferFormat,
          DepthFormat.Depth24);


        // Set the rt to our rt
        GraphicsDevice.SetRenderTarget(rt);


        // We need a special DepthStencilState here
        GraphicsDevice.DepthStencilState = DepthStencilState.Default;


        BlendState blendState = null;
        // On mobile, colours blend with One/InverseSourceAlpha and the target's alpha is replaced
        // by the source alpha; on other platforms null gives the SpriteBatch default.
        if (Game1.Platform == Common.Platform.Android || Game1.Platform == Common.Platform.iOS)
        {
          blendState = new BlendState();
          blendState.IndependentBlendEnable = true;
          blendState.AlphaSourceBlend = Blend.One;
          blendState.AlphaDestinationBlend = Blend.Zero;
          blendState.ColorSourceBlend = Blend.One;
          blendState.ColorDestinationBlend = Blend.InverseSourceAlpha;
        }

        // Clear it completly
        GraphicsDevice.Clear(Color.Transparent);

        // Use a separate SpriteBatch here, because we might change some stuff!
        using (var cacheBatch = new SpriteBatch(GraphicsDevice))
        {
          // Point-Clamp to fix shader
          cacheBatch.Begin(SpriteSortMode.Deferred, blendState, SamplerState.PointClamp);

          _lock.ReaderLock(() =>
          {
            // Visible children are drawn by Priority and then by Y, so with equal priority a lower
            // Y is drawn first and appears behind.
            foreach (var c in Children.ToArray().Where(c => c.Visible).OrderBy(c => c.Priority).ThenBy(c => c.Y).ToArray())
            {
              // Draw it in its place

              // Get the scale
              var childScale = c.Scale;
              // Offsets are in global-scaled units unless the child ignores global scale; each
              // parent in the chain then adds its offset times its ParentGlobalScale.
              var xx = c.X*GlobalScale;
              var yy = c.Y*GlobalScale;

              if (c.IgnoreGlobalScale)
              {
                xx = c.X;
                yy = c.Y;
              }
              
              var parents = c.ParentChain.ToArray();
              foreach (var parent in parents)
              {
                if (!c.IgnoreGlobalScale)
                {
                  childScale *= parent.Scale;
                }
                xx += parent.X*parent.ParentGlobalScale;
                yy += parent.Y*parent.ParentGlobalScale;
              }
              
              c.DrawSpriteBatch(cacheBatch, (c.OverlayColor ?? color)*c.GlobalAlpha, childScale, xx, yy);

            }
            // After the cache is rendered, every child's Scale is reset to 1.
            Children.ForEach(t => t.Scale = 1);
          }, "tag1");
          cacheBatch.End();
          blendState?.Dispose();
          StopParentChain = false;
          Parent.StopParentChain = false;
          scale = oldScale;
        }

        // Set to back buffer
        // (by setting it to NULL)
        GraphicsDevice.SetRenderTarget(null);

        // The render target becomes the cached texture; ClearTexture, Dispose, SuspendCaching or
        // turning caching off disposes it.
        Texture = rt;
      }

      // If we don't want to cache, dispose it
      if (Texture != null && !CacheAsTexture)
      {
        Texture.Dispose();
        Texture = null;
      }

      // Now draw the texture if we have one
      if (CacheAsTexture && Texture != null)
      {
        // x, y and scale must be non-null here, since casting a null nullable value throws.
        spriteBatch.Draw(Texture,
          new Rectangle((int) x, (int) y, (int) (Texture.Width*scale), (int) (Texture.Height*scale)),
          new Rectangle(0, 0, Texture.Width, Texture.Height), Color.White);
      }
      else
      {
        // Reads as (caching and no clip) or (a texture existed on entry and no clip); the
        // container and its children are clipped to its scaled size.
        if (CacheAsTexture && ClipWidth == 0 || !isTextureNull && ClipWidth == 0)
        {
          ClipWidth = Width*Scale;
          ClipHeight = Height*Scale;
          Children.ForEach(c =>
          {
            c.ClipWidth = Width*Scale;
            c.ClipHeight = Height*Scale;
          });
        }

        // Normal drawing
        var children = _lock.ReaderFunc(() => Children.Where(c => c.ShouldDraw && c.Visible).OrderBy(c => c.Priority).ThenBy(c => c.Y)
          .ToArray(), "tag2");
        // A null result from ReaderFunc skips drawing this frame.
        if (children == null)
          return;
        foreach (var child in children)
        {
          var parents = child.ParentChain.ToArray();

          // Get the scale
          var childScale = child.Scale;
          var xx = child.X*GlobalScale;
          var yy = child.Y*GlobalScale;

          if (child.IgnoreGlobalScale)
          {
            xx = child.X;
            yy = child.Y;
          }

          foreach (var parent in parents)
          {
            if (!child.IgnoreGlobalScale)
            {
              childScale *= parent.Scale;
            }
            xx += parent.X*parent.ParentGlobalScale;
            yy += parent.Y*parent.ParentGlobalScale;
          }

          // A clipped child, or one whose pixel-art mode differs, can't share the batch: the batch
          // ends, the child draws itself, the scissor rectangle is restored and the batch restarts
          // with NonPremultiplied blending, PointWrap for pixel art, and scissor testing.
          if ((child.ClipHeight > 0 || child.ClipWidth > 0) || child.IsPixelArt != IsPixelArt)
          {
            var cr = spriteBatch.GraphicsDevice.ScissorRectangle;
            spriteBatch.End();
            child.Draw((child.OverlayColor ?? color)*Alpha, childScale, xx, yy);
            GraphicsDevice.ScissorRectangle = cr;

            if (IsPixelArt)
              spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointWrap,
                rasterizerState: _scissorTest);
            else
              spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied,
                rasterizerState: _scissorTest);
          }
          else
            child.DrawSpriteBatch(spriteBatch, (child.OverlayColor ?? color)*child.GlobalAlpha, childScale, xx, yy);
        }
      }
    }


    public override void Update(GameTime gameTime)
    {
      base.Update(gameTime);

      // A cached container doesn't update its children.
      if (CacheAsTexture) return;

      var children = _lock
        .ReaderFunc(
          () => Children.Where(x => !x.SuspendUpdateDragging || Game1.IsDesktop).ToArray(), "tag4");

      if (children == null)
        return;

      foreach (var child in children)
        child.Update(gameTime);
    }


    public override void OnGesture(TouchGestureArgs args)
    {
      // Reverse and then a stable sort by descending Priority offers the highest priority first,
      // and the most recently added within each priority; only children whose clip rectangle
      // contains the point are asked, and the first that handles the event ends the search.
      foreach (var child in Children.Where(x => x.Visible).Reverse().OrderByDescending(x => x.Priority).ToArray())
      {
        if (child.IsInClipRect(args.Gesture.Position.X, args.Gesture.Position.Y))
        {
          child.OnGesture(args);
          if (args.IsHandled)
            return;
        }
      }

      base.OnGesture(args);
    }


    public override void OnTouch(TouchGestureArgs state)
    {
      foreach (var child in Children.Where(x => x.Visible).Reverse().OrderByDescending(x => x.Priority).ToArray())
      {
        if (child.IsInClipRect(state.Touch.Position.X, state.Touch.Position.Y))
        {
          child.OnTouch(state);
          if (state.IsHandled)
            return;
        }
      }

      base.OnTouch(state);
    }


    public override void OnGameEvent(GameEvent gameEvent)
    {
      // Every child receives the event, visible or not, over a copy of the list.
      foreach (var child in Children.ToArray())
        child.OnGameEvent(gameEvent);
    }


    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
      // Children are disposed but stay in the list.
      foreach (var c in Children)
        c.Dispose();

      if (Texture != null)
        Texture.Dispose();
      Texture = null;
    }


    public void Clear(bool disposing = true)
    {
      _lock.WriteLock(() =>
      {
        // Loops over a copy, so removing children doesn't disturb the loop.
        foreach (var child in Children.ToArray())
          RemoveChild(child, disposing);
      });
    }


    public override void UpdateOnCultureChange()
    {
      Children.ForEach(x => x.UpdateOnCultureChange());
    }
  }
}
