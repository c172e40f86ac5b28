/*
 * Builds a SpriteSheet from an image and a semicolon-separated data file with the same base name
 * under the content root. The image bytes come from the registered service and are decoded with
 * the graphics device taken from the content manager's services. The resulting texture is stored
 * in Texture and shared by every frame. Each data row then becomes a SpriteFrame stored under its
 * sprite name.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Texture2D = Microsoft.Xna.Framework.Graphics.Texture2D;
using VikingTales.Common.Dependency;

namespace TexturePackerLoader
{
  ///<summary>
  /// Loads a SpriteSheet
  ///</summary>
  public class SpriteSheetLoader
  {
    private readonly ContentManager contentManager;

    public Texture2D Texture { get; private set; }

    public SpriteSheetLoader(ContentManager contentManager)
    {
      this.contentManager = contentManager;
    }

    /// <summary>
    /// Reads "name.png" and its data file "name.txt" under the content root. Each data row is
    /// "sprite name;rotated;x;y;width;height;original width;original height;pivot x;pivot y".
    /// </summary>
    public SpriteSheet Load(string name)
    {
      var path = Path.Combine(contentManager.RootDirectory, name);
      var graphics = (IGraphicsDeviceService)contentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
      using (var stream = new MemoryStream(Registrar.Service.LoadContentFile(path + ".png")))
      {
        // Each call to Load replaces the texture kept from the previous call.
        Texture = Texture2D.FromStream(graphics.GraphicsDevice, stream);
      }

      var sheet = new SpriteSheet();
      foreach (var row in ReadDataFile(path + ".txt").Where(IsDataRow))
      {
        var cells = row.Split(';');
        // The cells after the name are parsed as invariant-culture floats, so a decimal point is
        // expected in any locale. n[0] is the rotated flag, n[1] to n[4] the source rectangle,
        // n[5] and n[6] the original size, and n[7] and n[8] the pivot.
        var n = cells.Skip(1).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
        sheet.Add(cells[0], new SpriteFrame(Texture,
          new Rectangle((int)n[1], (int)n[2], (int)n[3], (int)n[4]),
          new Vector2(n[5], n[6]), new Vector2(n[7], n[8]), n[0] == 1));
      }
      return sheet;
    }

    private string[] ReadDataFile(string dataFile)
    {
      return Registrar.Service.ReadAllLines(dataFile);
    }

    private static bool IsDataRow(string row)
    {
      // Empty lines and lines starting with # are skipped.
      return !string.IsNullOrEmpty(row) && !row.StartsWith("#");
    }
  }
}
